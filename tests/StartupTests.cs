using System.Linq;
using TMPro;
using Unity.Services.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start-up, menu navigation, message box, paste, screen helpers, services
public class StartupTests : SceneTest
{
	[Fact]
	public void FirstRunShowsOnlyTheLanguageScreen()
	{
		Load();
		Frames(1);
		Assert.Equal(new[] { "lrLanguage" }, Scene.OpenScreens());
		Assert.DoesNotContain(Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void LaterStartWithLicenceOpensTimingAndWithoutOneTheRegistrationPath()
	{
		LoadSaved();
		Frames(1);
		Assert.Equal(4, globals.iProgramState);
		Assert.Equal(new[] { "MenuMain", "lrTiming" }, Scene.OpenScreens());
		Assert.True(Ui<Toggle>("tglTiming").isOn);

		LoadSaved(false);
		Frames(1);
		Get<settings>().SelectLanguage(2);
		Frames(0.2f);
		Assert.Equal(new[] { "lrRegister" }, Scene.OpenScreens());
	}

	[Fact]
	public void DeletedAccountShowsItsNotice()
	{
		PlayerPrefs.SetInt("AccountDeleted", 1);
		PlayerPrefs.Save();
		Load();
		Frames(1);
		Assert.Equal(12, globals.iProgramState);
		Assert.True(Shown("goAccountDeleted"));
	}

	[Fact]
	public void EachStateShowsItsScreenAndHidesTheOneLeft()
	{
		LoadSaved();
		Frames(1);
		MenuHandler menu = Get<MenuHandler>();
		var tabs = new[] { (2, "lrSettings", "tglSettings"), (3, "lrPrograms", "tglPrograms"), (5, "lrStatistics", "tglStatistics"), (6, "lrHelp", "tglHelp"), (4, "lrTiming", "tglTiming") };
		foreach (var (iState, sScreen, sToggle) in tabs)
		{
			menu.select(iState);
			Frames(0.1f);
			Assert.Equal(new[] { "MenuMain", sScreen }, Scene.OpenScreens());
			Assert.Equal(new[] { sToggle }, tabs.Select(t => t.Item3).Where(s => Ui<Toggle>(s).isOn));	// the toggle of the state left is off
		}
		menu.select(7);
		Frames(0.3f);
		Assert.Equal(new[] { "MenuPlayer", "lrPlayer" }, Scene.OpenScreens());

		Ui<Toggle>("tglHelp").isOn = true;
		menu.HelpSelect();
		Assert.True(globals.bHelp);
		menu.HelpDeSelect();
		Assert.False(globals.bHelp || Ui<Toggle>("tglHelp").isOn);
	}

	[Fact]
	public void BuyTabOpensTheContinueAddressForPersonalLicences()
	{
		OpenTab(9);
		Assert.True(Shown("lrBuy"));
		Assert.Contains("Application.OpenURL: https://admin.example/continue", Log);
	}

	[Fact]
	public void QuittingShowsTheExitingNotice()
	{
		LoadSaved();
		Frames(1);
		Application.Quit();
		Assert.True(Engine.quit);
		Engine.Frame(0.1f);
		Assert.True(Shown("goExiting"));
	}

	[Fact]
	public void ExitCounterQuitsWhenItRunsOutAndAStateChangeSetsItBack()
	{
		LoadSaved();
		Frames(1);
		MenuHandler menu = Get<MenuHandler>();
		menu.StartCoroutine(menu.StartExitCounter(5));
		Frames(3);
		menu.select(3);
		Frames(5);
		Assert.False(Engine.quit);
		Frames(600, 1);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DebugmodeSwitchesStateAfterItsDelay()
	{
		LoadSaved();
		Frames(1);
		MenuHandler menu = Get<MenuHandler>();
		menu.StartCoroutine(menu.Debugmode(5));
		Frames(2);
		Assert.Equal(4, globals.iProgramState);
		Frames(1.5f);
		Assert.Equal(5, globals.iProgramState);
		Assert.True(Shown("lrStatistics"));
	}

	[Fact]
	public void MessageBoxShowsThenHidesAfterTwoSeconds()
	{
		Load();
		Frames(1);
		globals.sMessageBoxMessage = "Hello";
		Frames(0.1f);
		Assert.True(Shown("goMsgBox"));
		Assert.Equal("Hello", Ui<TextMeshProUGUI>("txtMessage").text);
		Frames(2.2f);
		Assert.False(Shown("goMsgBox"));
	}

	[Fact]
	public void RightClickPastesOnlyWhileThePointerIsOver()
	{
		Load();
		Frames(1);
		GUIUtility.systemCopyBuffer = "user@firm.fi";
		Get<mouse_paste>().OnEnter();
		Engine.MouseButtonDown(1);
		Frames(0.1f);
		Assert.Equal("user@firm.fi", Ui<InputField>("txtField").text);

		Get<mouse_paste>().OnLeave();
		GUIUtility.systemCopyBuffer = "other";
		Engine.MouseButtonDown(1);
		Frames(0.1f);
		Assert.Equal("user@firm.fi", Ui<InputField>("txtField").text);
	}

	[Fact]
	public void ScreenHelpersFollowTheScreenTheSliderAndThePlayer()
	{
		LoadSaved();
		Ui<Slider>("sliderDesktop").value = 90;
		Frames(1);
		Assert.Equal(new Vector2(0, 0), Ui<RectTransform>("panel").anchorMin);
		Assert.Equal(new Vector2(1, 1), Ui<RectTransform>("panel").anchorMax);
		Assert.Equal(768f / 1080, Scene.Objects["goModel"].transform.localScale.x, 4);
		Assert.Equal(90, Scene.Objects["goModel"].transform.eulerAngles.y);
		Assert.Equal(25, Application.targetFrameRate);
		Get<MenuHandler>().select(7);
		Frames(0.2f);
		Assert.Equal(-1, Application.targetFrameRate);
	}

	[Fact]
	public void ServicesStartWithTheirEnvironmentAndAFailureIsLogged()
	{
		Load();
		Frames(0.1f);
		Assert.Equal(ServicesInitializationState.Initialized, UnityServices.State);
		Assert.Contains(Log, l => l.Contains("environment: production"));

		Load();
		Get<GamingServices>().environment = "";
		Frames(0.1f);
		Assert.NotEqual(ServicesInitializationState.Initialized, UnityServices.State);
		Assert.Contains(Log, l => l.StartsWith("Error: ") && l.Contains("ArgumentException"));
	}
}
