using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Language, licence key, settings, change of e-mail; the rules they rest on
public class SettingsTests : SceneTest
{
	static string[] Flags = { "FlagFi", "FlagFiSv", "FlagSe", "FlagEn", "FlagDk", "FlagRu", "FlagNo", "FlagEe", "FlagPl", "FlagDe", "FlagEs", "FlagZh", "FlagJa", "FlagNl", "FlagFr" };

	[Fact]
	public void ChosenLanguageGivesItsTextsItsFlagAndIsSaved()
	{
		Load();
		Frames(1);
		Get<settings>().SelectLanguage(1);
		Frames(0.2f);
		Assert.Equal(new[] { "lrRegister" }, Scene.OpenScreens());
		Assert.Equal("Syötä sähköpostiosoitteesi aktivoidaksesi ohjelman", Ui<Text>("txtInstructions").text);
		Assert.Equal("KÄYNNISTÄ VIDEO", Ui<Text>("exButtonPlayLabel1").text);
		Assert.Equal("Exercise 101", Ui<Text>("ExLabel1").text);	// no Finnish name yet: English
		Assert.Equal(new[] { "FlagFi" }, Flags.Where(Shown));

		File.WriteAllText(Video(101), "video");
		Get<settings>().SelectLanguage2(7);
		Frames(0.2f);
		Assert.False(File.Exists(Video(101)));
		Assert.Equal("Start video", parser.Txt("_START_VIDEO"));	// no Swedish file yet: English
		Assert.Equal(new[] { "FlagSe" }, Flags.Where(Shown));
		Assert.Equal(7, PlayerPrefs.GetInt("language"));
	}

	[Fact]
	public void LicenceKeyRuleRefusesWrongLengthAndWrongCheck()
	{
		Assert.Equal(default(DateTime), globals.LicenceValidate(""));
		Assert.Equal(default(DateTime), globals.LicenceValidate("ABCDEFGHIJKLMNOPQRST2000012345X"));
		Assert.Equal(default(DateTime), globals.LicenceValidate("ABCDEFGHIJKLMNOPQRST2000012345"));
	}

	[Fact]
	public void WrongKeysAreRefusedWithTheirMessage()
	{
		LoadSaved(false);
		Frames(1);
		Get<settings>().SelectLanguage(2);
		Frames(0.2f);
		register reg = Get<register>();
		foreach (string sKey in new[] { "abc", "ABCDEFGHIJKLMNOPQRST2000012345" })
		{
			Ui<InputField>("inputLicCode").text = sKey;
			reg.ConfirmLicense();
			Assert.Equal("Invalid licence key", Ui<Text>("txtInstructions").text);
			Assert.Equal("", globals.sSettingsLicCode);
		}

		Ui<TMP_InputField>("txtLicKey").text = "ABCDEFGHIJKLMNOPQRST2000012345";
		Get<license>().Validate();
		Ui<TMP_InputField>("txtLicKeySettings").text = "abc";
		Get<license>().ValidateSettings();
		Assert.Equal(default(DateTime), globals.dtLicenceValid);
	}

	[Fact]
	public void SettingsLicenceFieldRefusesABadKeyAndTakesTheHrModeCodes()
	{
		OpenTab(2);
		Assert.False(Ui<TMP_InputField>("std_txtLic").interactable);
		settings set = Get<settings>();
		Ui<TMP_InputField>("std_txtLic").text = "ABCDEFGHIJKLMNOPQRST2000012345";
		set.LicValidate();
		Assert.Equal("Invalid licence key", Ui<TextMeshProUGUI>("std_txtLicValid").text);
		foreach (var (sCode, iMode) in new[] { ("BBA1189A89CA428DF7CE353DB8D79C", 1), ("BBA1189A89CA428DF7CE353DB8D79E", 2), ("BBA1189A89CA428DF7CE353DB8D79D", 0) })
		{
			Ui<TMP_InputField>("std_txtLic").text = sCode;
			set.LicValidate();
			Assert.Equal(iMode, globals.iHrMode);
			Assert.Equal(iMode, PlayerPrefs.GetInt("mode_hr"));
		}
	}

	[Fact]
	public void SettingsShowSavedValuesAndAChangeIsSavedAndReadBack()
	{
		OpenTab(2);
		Assert.True(Ui<Toggle>("std_tglTiming60").isOn);
		Assert.True(Ui<Toggle>("std_tglRandomGroup16").isOn);
		Assert.Equal("09.00", Ui<TMP_InputField>("std_txtTimingOwn1").text);

		Ui<Toggle>("std_tglTiming30").isOn = true;	// a click: the new choice alone is switched on
		Ui<Toggle>("std_tglRandomGroup16").isOn = false;
		Ui<TMP_InputField>("std_txtTimingOwn1").text = "07.30";
		Ui<TMP_InputField>("std_txtTimingOwn2").text = "25.00";
		Ui<Toggle>("std_tglRandomGroups").isOn = false;	// no random mode: sitting alone is kept, change after change
		Ui<Toggle>("std_tglRandomSitting").isOn = true;
		Get<settings>().SettingsChange();
		Get<settings>().SettingsChange();
		Assert.Equal(Constants.RANDOM_SITTING, globals.iRandomSettings);
		Assert.Equal(30, globals.iSettingsTiming);
		Assert.False(Ui<Toggle>("std_tglTiming60").isOn);
		Assert.Equal("10.00", globals.sSettingsOwnTime2);	// a bad time is not taken
		Frames(0.2f);

		Load();
		Assert.Equal(30, globals.iSettingsTiming);
		Assert.Equal(0x7FFF, globals.iSettingsRandomGroups);
		Frames(1);
		Get<MenuHandler>().select(2);
		Frames(0.2f);
		Assert.True(Ui<Toggle>("std_tglTiming30").isOn);
		Assert.False(Ui<Toggle>("std_tglTiming60").isOn);
		Assert.Equal("07.30", Ui<TMP_InputField>("std_txtTimingOwn1").text);
	}

	[Fact]
	public void BadTimeTurnsItsFieldRed()
	{
		OpenTab(2);
		Ui<Text>("txtTime").text = "12.5";
		Frames(0.1f);
		Assert.Equal(248f / 255, Ui<InputField>("ifTextField").colors.normalColor.r, 3);
		Assert.Equal(80f / 255, Ui<InputField>("ifTextField").colors.normalColor.g, 3);
		Ui<Text>("txtTime").text = "12:50";
		Frames(0.1f);
		Assert.Equal(1, Ui<InputField>("ifTextField").colors.normalColor.g, 3);
	}

	[Fact]
	public void TimeCheckTakesHoursAndTwoDigitMinutesOnly()
	{
		validator v = new GameObject("v").AddComponent<validator>();
		Assert.True(v.TimeValidate("7.05"));
		Assert.True(v.TimeValidate("23:59"));
		Assert.False(v.TimeValidate("24.00"));
		Assert.False(v.TimeValidate("12.60"));
		Assert.False(v.TimeValidate("12.5"));
		Assert.False(v.TimeValidate("1200"));
		Assert.False(v.TimeValidate("ab.cd"));
	}

	[Fact]
	public void LastTickedOwnTimeCannotBeUnticked()
	{
		OpenTab(2);
		Toggle own1 = Ui<Toggle>("std_tglTimingOwn1"), own2 = Ui<Toggle>("std_tglTimingOwn2");
		Assert.True(own1.isOn && !own2.isOn);
		Assert.False(own1.interactable);	// the last one ticked: the user cannot untick it
		own2.isOn = true;
		Frames(0.1f);
		Assert.True(own1.interactable);
		own1.isOn = false;
		Get<settings>().SettingsChange();
		Frames(0.1f);
		Assert.False(own2.interactable);
		Assert.Equal(2, PlayerPrefs.GetInt("owntimes"));
	}

	[Fact]
	public void QualityAndMusicChangesDropDownloadedVideosAndThePoolIsRebuilt()
	{
		OpenTab(2);
		File.WriteAllText(Video(101), "video");
		Ui<Toggle>("std_tglQualityLow").isOn = true;
		Get<settings>().SettingsChange();
		Assert.Equal(3, globals.iQuality);
		Assert.False(File.Exists(Video(101)));

		File.WriteAllText(Video(101), "video");
		Ui<Toggle>("std_tglMusicOff").isOn = true;
		foreach (int i in Enumerable.Range(2, 15))
		{
			Ui<Toggle>("std_tglRandomGroup" + i).isOn = false;
		}
		Get<settings>().SettingsChange();
		Assert.False(globals.bMusic);
		Assert.False(File.Exists(Video(101)));
		Assert.Equal(Enumerable.Range(101, 12), globals.iRandomPool);
	}

	[Fact]
	public void RandomPoolDrawsFromTheFavouritesWhenChosen()
	{
		LoadSaved();
		Frames(1);
		globals.iFavourites[0] = 305;
		globals.iFavourites[1] = 1604;
		globals.iFavCount = 2;
		globals.iRandomSettings = Constants.RANDOM_FAVOURITES;
		globals.initRandomPool();
		Assert.Equal(new[] { 305, 1604 }, globals.iRandomPool);
	}

	[Fact]
	public void ChangeEmailClearsTheAddressAndOpensRegistration()
	{
		LoadSaved();
		Frames(1);
		PlayerPrefs.SetString("email", "user@firm.fi");
		Get<MenuHandler>().select(2);
		Frames(0.2f);
		Assert.Equal("user@firm.fi", Ui<TextMeshProUGUI>("std_txtEmail").text);
		Get<settings>().changeEmail();
		Frames(0.2f);
		Assert.Equal("", Ui<TextMeshProUGUI>("std_txtEmail").text);
		Assert.Equal(new[] { "lrRegister" }, Scene.OpenScreens());
		Assert.True(Shown("goInputEmail"));
	}
}
