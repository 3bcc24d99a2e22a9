using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// Exercise browser, downloads, favourites, player and help
public class ExerciseTests : SceneTest
{
	static int[] Group2 = { 201, 202, 203, 204, 205, 206, 207, 208, 209, 210, 211, 212, 213, 216 };

	void Serve(params int[] iVideos)
	{
		foreach (int iEx in iVideos)
		{
			string sFile = Path.Combine(sVideos, "2", "h265", "1", "music", iEx + ".mp4");	// language, codec, quality, music
			Directory.CreateDirectory(Path.GetDirectoryName(sFile));
			File.WriteAllText(sFile, "video " + iEx);
		}
	}

	[Fact]
	public void GroupShowsItsExercisesDownloadMarksAndTheDownloadAllSlotLast()
	{
		OpenTab(3);
		File.WriteAllText(Video(202), "video");
		exloader ex = Get<exloader>();
		ex.LoadImages(2);
		for (int i = 0; i < Group2.Length; i++)
		{
			Assert.Equal("Exercise " + Group2[i], Ui<Text>("ExLabel" + (i + 1)).text);
			Assert.Equal(202 != Group2[i], Shown("imgDownload" + (i + 1)));
		}
		Assert.Equal("Exercise 1999", Ui<Text>("ExLabel15").text);
		Assert.True(Shown("exButton15"));
		Assert.False(Shown("exButton16"));
		Assert.Equal(216, ex.GetExNumber(2, 14));
		Assert.Equal(1999, ex.GetExNumber(2, 15));
		Assert.Equal(0, globals.GetExNumberSub(2, 16));

		ex.hoverButtonsOn(3);
		Assert.Equal(203, globals.iSelectedVideo);
		Assert.True(Shown("exButton3Play"));
		ex.ExPointerExit();
		Assert.False(Shown("exButton3Play"));
		Assert.Equal(2, PlayerPrefs.GetInt("LastGroup"));
		Assert.Equal(3, PlayerPrefs.GetInt("LastEx"));
	}

	[Fact]
	public void ClickDownloadsTheGroupsMissingVideosOneAfterAnother()
	{
		StartServer();
		Serve(Group2);
		OpenTab(3);
		exloader ex = Get<exloader>();
		ex.LoadImages(2);
		ex.exClick(1);
		Assert.Equal(201, globals.iSelectedVideo);
		Assert.True(Scene.Objects["exButton1"].GetComponent<downloadIconHandler>().QueryDownload());
		Frames(30);
		Assert.All(Group2, iEx => Assert.Equal("video " + iEx, File.ReadAllText(Video(iEx))));
		Assert.False(globals.bDownloadAll);
		Assert.False(Scene.Objects["exButton1"].GetComponent<downloadIconHandler>().QueryDownload());
		Assert.DoesNotContain(Enumerable.Range(1, 14), i => Shown("imgDownload" + i));
		Assert.False(Shown("exButton15"));	// nothing left to download
	}

	[Fact]
	public void FailedDownloadStopsTheRun()
	{
		StartServer();
		Serve(201, 203);
		OpenTab(3);
		Get<exloader>().LoadImages(2);
		Get<exloader>().exClick(15);
		Frames(30);
		Assert.True(File.Exists(Video(201)));
		Assert.False(File.Exists(Video(202)));
		Assert.False(File.Exists(Video(203)));
		Assert.Equal(2, globals.iDownloadStatus);
		Assert.False(globals.bDownloadAll);
	}

	[Fact]
	public void FavouritesAreAddedOnceShownListedAndSaved()
	{
		OpenTab(3);
		exloader ex = Get<exloader>();
		ex.LoadImages(3);
		ex.favAddClick(1);
		ex.favAddClick(1);
		ex.favAddClick(4);
		ex.LoadImages(5);
		ex.favAddClick(2);
		Assert.Equal(new[] { 301, 304, 502 }, globals.iFavourites.Take(globals.iFavCount));
		Frames(0.2f);
		Assert.Equal(new[] { "Exercise 301", "Exercise 304", "Exercise 502" }, ListedFavourites());
		Assert.Equal("301,304,502", PlayerPrefs.GetString("favourites"));

		ex.ShowFavourites(false);
		Assert.Equal("Exercise 304", Ui<Text>("ExLabel2").text);
		Assert.False(Shown("exButton4"));
		ex.exClick(3);
		Assert.Equal(502, globals.iSelectedVideo);

		Get<MenuHandler>().select(2);
		Frames(0.2f);
		Assert.True(Ui<Toggle>("std_tglRandomFav").interactable);
	}

	[Fact]
	public void RemovingAFavouriteUpdatesTheViewAndTheList()
	{
		OpenTab(3);
		exloader ex = Get<exloader>();
		ex.LoadImages(3);
		ex.favAddClick(1);
		ex.favAddClick(2);
		ex.ShowFavourites(false);
		ex.favRemoveClick(1);
		Assert.Equal("Exercise 302", Ui<Text>("ExLabel1").text);
		Assert.False(Shown("exButton2"));
		Frames(0.2f);
		Assert.Equal(new[] { "Exercise 302" }, ListedFavourites());
		Assert.Equal("302", PlayerPrefs.GetString("favourites"));

		Get<MenuHandler>().select(2);
		Frames(0.2f);
		Assert.False(Ui<Toggle>("std_tglRandomFav").interactable);
	}

	static string[] ListedFavourites()
	{
		Transform list = Scene.Objects["Parent"].transform;
		return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetChild(0).GetComponent<TextMeshProUGUI>().text).ToArray();
	}

	[Fact]
	public void PlayerPlaysTheSelectedVideoWithVolumeAndMuteAndStopsOnLeaving()
	{
		OpenTab(3);
		File.WriteAllText(Video(101), "video");
		Get<exloader>().LoadImages(1);
		Get<exloader>().hoverButtonsOn(1);
		Get<MenuHandler>().select(7);
		Frames(0.3f);
		VideoPlayer vp = Ui<VideoPlayer>("vpExercise");
		Assert.True(globals.bVideoPrepared);
		Assert.True(vp.isPlaying);

		Ui<Slider>("AudioSlider").value = 0.4f;
		Get<volume>().SetVolumeBySlider();
		Assert.Equal(0.4f, Ui<AudioSource>("aSourceSpeak").volume);
		Assert.Equal(0.4f, Ui<AudioSource>("aSourceMusic").volume);
		Ui<Toggle>("tglMute").isOn = true;
		Get<volume>().MuteClick();
		Frames(0.1f);
		Assert.Equal(0, Ui<AudioSource>("aSourceSpeak").volume);
		Assert.Equal(0, Ui<AudioSource>("aSourceMusic").volume);

		Get<MenuHandler>().select(3);
		Frames(0.2f);
		Assert.False(globals.bVideoPrepared);
		Assert.False(vp.isPlaying);

		Load();	// the next start plays at the saved volume
		globals.bLicOk = true;
		Frames(1);
		Get<MenuHandler>().select(7);
		Frames(0.3f);
		Assert.True(globals.bVideoPrepared);
		Assert.Equal(0.4f, Ui<Slider>("AudioSliderBig").value);
		Assert.Equal(0.4f, Ui<AudioSource>("aSourceMusic").volume);
	}

	[Fact]
	public void VolumeWaitsForAPreparedVideo()
	{
		OpenTab(3);
		Get<exloader>().hoverButtonsOn(1);	// not downloaded
		Get<MenuHandler>().select(7);
		Frames(0.3f);
		Assert.False(globals.bVideoPrepared);
		Ui<Slider>("AudioSlider").value = 0.4f;
		Get<volume>().SetVolumeBySlider();
		Assert.Equal(1, Ui<AudioSource>("aSourceSpeak").volume);
	}

	[Fact]
	public void HelpOpensWithItsPlayerStopped()
	{
		OpenTab(3);
		VideoPlayer vp = Ui<VideoPlayer>("vpHelp");
		vp.url = Video(101);
		File.WriteAllText(vp.url, "video");
		vp.Prepare();
		vp.Play();
		Get<MenuHandler>().select(6);
		Frames(0.2f);
		Assert.True(Shown("lrHelp"));
		Assert.False(vp.isPlaying);
	}
}
