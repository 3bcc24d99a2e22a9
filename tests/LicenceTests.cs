using System;
using System.IO;
using System.Net;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Registration, licence refresh, account deletion, subscription, update check, statistics upload
public class LicenceTests : SceneTest
{
	void Registration()
	{
		Load();
		Frames(1);
		Get<settings>().SelectLanguage(2);
		Frames(0.2f);
	}

	[Fact]
	public void EmailAndPinGoToTheActivationServerWhichRefuses()
	{
		StartServer();
		Registration();
		register reg = Get<register>();
		Ui<InputField>("inputEmail").text = "user@firm";
		reg.EmailCheck();
		Assert.False(Shown("goButtonEmailConfirm"));
		Ui<InputField>("inputEmail").text = " user@firm.fi ";
		reg.EmailCheck();
		Assert.True(Shown("goButtonEmailConfirm"));

		reg.ConfirmEmail();
		Frames(0.3f);
		Assert.Equal("The e-mail address has not been linked to the licence", Ui<Text>("txtInstructions").text);
		Assert.True(Shown("goInputPin"));

		Ui<InputField>("inputPin").text = "12";
		reg.CheckPinLen();
		Assert.Equal("Enter the personal activation code sent to you by e-mail", Ui<Text>("txtInstructions").text);
		Ui<InputField>("inputEmail").text = "bob@example.org";	// a second address: its answer shows too
		reg.ConfirmEmail();
		Frames(0.3f);
		Assert.Equal("The e-mail address has not been linked to the licence", Ui<Text>("txtInstructions").text);
		Ui<InputField>("inputPin").text = "1234";
		reg.CheckPinLen();
		Frames(0.3f);
		Assert.Equal("Incorrect activation code", Ui<Text>("txtInstructions").text);
		Assert.Equal("", globals.sSettingsLicCode);
		Assert.True(Ui<Button>("btnPinConfirm").interactable);
	}

	[Fact]
	public void NoServerShowsTheNetworkMessage()
	{
		Registration();
		Ui<InputField>("inputEmail").text = "user@firm.fi";
		Get<register>().ConfirmEmail();
		Frames(0.3f);
		Assert.Equal("Failed to connect to the server. Check your network connection and try again later.", Ui<Text>("txtInstructions").text);
		Frames(2);
		Assert.True(Ui<Button>("btnEmailConfirm").interactable);
	}

	[Fact]
	public void SavedLicenceIsRefreshedAndTheRefusalLeavesTheProgramUnlicensed()
	{
		StartServer();
		Load();
		Frames(0.5f);
		globals.sSettingsLicCode = "ABCDEFGHIJKLMNOPQRST2000012345";
		globals.bSettingsNeedSave = true;
		Frames(0.2f);
		Load();
		Frames(1);
		Assert.Contains("Error unknown lic", Log);
		Assert.False(globals.bLicOk);
		Assert.DoesNotContain(Log, l => l.StartsWith("Error:"));
		Assert.Equal(new[] { "lrLanguage" }, Scene.OpenScreens());
	}

	[Fact]
	public void PackageLicenceMakesACompanyStandaloneStart()
	{
		string sPkg = Application.dataPath + "/pkglic.txt";
		File.WriteAllText(sPkg, "ABCDEFGHIJKLMNOPQRST2000012345");
		try
		{
			LoadSaved(false);
			Frames(40);
		}
		finally
		{
			File.Delete(sPkg);
		}
		Assert.True(globals.bStandalone);
		Assert.False(globals.bPersonalLicencing);
		Assert.Equal("company", PlayerPrefs.GetString("lictype"));
		Assert.Equal(new[] { "lrRegister" }, Scene.OpenScreens());
		Assert.True(Shown("goInputLicense"));
		Assert.True(Ui<TMP_InputField>("std_txtLic").interactable);
		Assert.DoesNotContain(Log, l => l.Contains("updates.example"));
	}

	[Fact]
	public void DeleteAccountAsksThenRemovesEverythingAndQuits()
	{
		StartServer();
		LoadSaved();
		Frames(1);
		PlayerPrefs.SetString("email", "user+1@firm.fi");
		File.WriteAllText(Video(101), "video");
		Get<MenuHandler>().select(2);
		Frames(0.2f);
		settings set = Get<settings>();
		set.DeleteAccountAsk();
		Assert.True(Shown("std_goDeleteAccount"));
		set.DeleteAccountCancel();
		Assert.False(Shown("std_goDeleteAccount"));

		string sServer = Environment.GetEnvironmentVariable("UNITY_WEB_REDIRECT");
		int iPort = FreePort();
		HttpListener accounts = new HttpListener();	// an account server that answers with an error text
		accounts.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
		accounts.Start();
		accounts.BeginGetContext(r => { using (HttpListenerResponse res = accounts.EndGetContext(r).Response) res.OutputStream.Write(Encoding.UTF8.GetBytes("Unknown account")); }, null);
		Environment.SetEnvironmentVariable("UNITY_WEB_REDIRECT", "http://127.0.0.1:" + iPort);
		set.DeleteAccountAsk();
		set.DeleteAccount();
		Frames(0.2f);
		accounts.Stop();
		Assert.Equal("Unknown account", Ui<TextMeshProUGUI>("txtDeleteAccountError").text);
		Assert.True(File.Exists(Video(101)));
		Assert.False(Engine.quit);
		Environment.SetEnvironmentVariable("UNITY_WEB_REDIRECT", sServer);

		set.DeleteAccountAsk();
		set.DeleteAccount();
		Frames(0.2f);
		Assert.False(Shown("std_goDeleteAccount"));
		Assert.Empty(Directory.GetFiles(sData));
		Assert.Equal("", PlayerPrefs.GetString("email"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void StoreAnswersUnpaidSoAPurchaseFails()
	{
		Registration();
		Assert.Contains("isSubscribed: False", Log);
		Get<iap>().Subscribe();
		Frames(0.2f);
		Assert.Equal("The purchase failed", Ui<TextMeshProUGUI>("txtMessage").text);
		Assert.True(Shown("goMsgBox"));
		Assert.False(globals.bLicOk);
	}

	[Fact]
	public void PaidStoreLicensesTheUser()
	{
		LoadSaved(false);
		FakeStore.paid = true;	// the test's own call
		Frames(1);
		Assert.True(globals.bValidSubscription);
		Assert.True(globals.bLicOk);
		Assert.Equal(new[] { "MenuMain", "lrTiming" }, Scene.OpenScreens());

		Get<MenuHandler>().select(3);
		globals.bLicOk = false;
		Get<iap>().Subscribe();
		Frames(0.2f);
		Assert.True(globals.bLicOk);
		Assert.Equal(4, globals.iProgramState);
	}

	[Fact]
	public void UpdateCheckShowsTheIconWhoseClickOpensTheDownloadAddress()
	{
		StartServer("3.7");
		Load();
		Frames(29);
		Assert.False(Shown("goUpdateIcon"));
		Frames(2);
		Assert.True(Shown("goUpdateIcon"));
		Get<upgrade>().updateClick();
		Assert.Contains("Application.OpenURL: https://updates.example/download", Log);
	}

	[Fact]
	public void NoUpdateIconWhenTheVersionIsTheLatest()
	{
		StartServer("3.6");
		Load();
		Frames(31);
		Assert.Contains("latest", Log);
		Assert.False(Shown("goUpdateIcon"));
		Get<upgrade>().updateClick();
		Assert.DoesNotContain(Log, l => l.StartsWith("Application.OpenURL"));
	}

	void CompanyStart()
	{
		StartServer();
		Load();
		Frames(0.5f);
		PlayerPrefs.SetString("lictype", "company");
		globals.bSettingsNeedSave = true;
		Frames(0.2f);
		File.WriteAllText(Path.Combine(sData, "user2.db"), "statistics");
		Load();
		globals.bLicOk = true;	// behind the licence check
	}

	[Fact]
	public void CompanyStatisticsAreUploadedAndTheTimeKept()
	{
		CompanyStart();
		Frames(51);
		Assert.Equal("statistics", File.ReadAllText(Path.Combine(sUploads, "user2.db")));
		Assert.True(Math.Abs(globals.GetEpoch() - PlayerPrefs.GetInt("ReportUpload")) < 60);
	}

	[Fact]
	public void NoSecondUploadWithinTwelveHours()
	{
		CompanyStart();
		PlayerPrefs.SetInt("ReportUpload", globals.GetEpoch() - 11 * 3600);
		Frames(3700, 1);
		Assert.False(File.Exists(Path.Combine(sUploads, "user2.db")));
	}
}
