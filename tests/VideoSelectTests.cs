/*
 * Drives the splash and video browser scenes through the App helpers. Storage stages files, Open
 * loads a scene with a script of clicks, gazes, keys and waits, and Run continues that script.
 * Host records errors, quitting and opened URLs. The tests cover paging, thumbnails and titles,
 * layout choice, rating and quit answers, and the PlayerPrefs each choice leaves.
 */
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static App;

public class VideoSelectTests {
	[Fact]
	public void SplashCountsTheLoadThenOkOpensVideoSelect() {
		Storage();
		Open("Splash", "click OK", "wait 0.05");
		// Clicking OK while loading does not leave the splash; exactly one NullReferenceException
		// is expected in Host.errors, along with the progress text at 30 %.
		Assert.IsType<System.NullReferenceException>(Assert.Single(Host.errors));
		Assert.Equal("Loading...(30 % )", Text("OK", 0));
		Run("wait 0.2");
		Assert.Equal("OK", Text("OK", 0));
		Run("click OK");
		Assert.Equal("VideoSelect", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuitsTheSplash() {
		Open("Splash", "key escape");
		Assert.True(Host.stopped);
	}

	[Fact]
	public void BrowserShowsTheLoadingIconThenEachThumbnail() {
		Storage(Videos(13).Concat(new[] { "Movies/clip_00.png=still.png" }).ToArray());
		Open("VideoSelect", "wait 0.02");
		// Thumbnails show the loading icon first; after 0.2 s the video with a matching png shows
		// the 40x30 still and the others show the no-preview icon.
		Assert.Equal("icon_loading", Texture("Video0"));
		Run("wait 0.2");
		Assert.Equal("40x30", Texture("Video0"));
		Assert.Equal("icon_no_preview", Texture("Video1"));
		Assert.Equal("clip_01.mp4", Text("Video1", 0));
		// The page counter is three text pieces: 1, / and 3.
		Assert.Equal("1/3", Text("Pages", 0) + Text("Pages", 1) + Text("Pages", 2));
		Assert.False(Shown("Prev"));
		Assert.True(Shown("Next"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TitlesLongerThanFourteenCharactersAreCut() {
		Storage("abcdefghij.mp4=clip.mp4", "abcdefghijk.mp4=clip.mp4");
		Open("VideoSelect", "wait 0.02");
		Assert.Equal("abcdefghij.mp4", Text("Video0", 0));
		// The 15-character name passes 14, so its first 12 characters are kept and three dots are
		// added.
		Assert.Equal("abcdefghijk....", Text("Video1", 0));
	}

	[Fact]
	public void WithNoVideosTheArrowsHideAndTheCounterReadsZero() {
		Storage();
		Open("VideoSelect", "wait 0.1");
		Assert.False(Shown("Prev") || Shown("Next"));
		// No Video entries appear in the show output when the list is empty.
		Assert.DoesNotContain("  Video", Run("show"));
		Assert.Equal("0", Text("Pages", 0));
		Assert.Equal("0", Text("Pages", 2));
	}

	[Fact]
	public void PagesTurnByClickGazeAndArrowKeys() {
		Storage(Videos(13).Concat(new[] { "Movies/clip_07.png=still.png" }).ToArray());
		Open("VideoSelect", "wait 0.1", "click Next");
		Assert.Equal("2", Text("Pages", 0));
		Assert.True(Shown("Prev"));
		Run("key right");
		Assert.Equal("3", Text("Pages", 0));
		Assert.False(Shown("Next"));
		// Page 3 holds only clip_12, so only Video0 is shown and Next is hidden.
		Assert.True(Shown("Video0"));
		Assert.False(Shown("Video1"));
		Run("key left", "click Prev");
		Assert.Equal("1", Text("Pages", 0));
		Assert.False(Shown("Prev"));
		Run("gaze Next in");
		Assert.Equal("icon_arrow_r_f", Texture("Next"));
		Run("gaze Next out", "gaze Video2 in");
		Assert.Equal("icon_arrow_r", Texture("Next"));
		// Gazing at a video turns on its child 1, and gazing at Next swaps in the focused arrow
		// icon.
		Assert.True(Find("Video2").transform.GetChild(1).gameObject.activeSelf);
		Run("wait 0.2", "click Next");
		Thread.Sleep(200); // the page-2 load has clip_07's still queued for the main thread
		Run("click Prev");
		// Right after returning to page 1, Video1 shows the loading icon again.
		Assert.Equal("icon_loading", Texture("Video1"));
	}

	[Fact]
	public void ResumingReadsTheListAgainFromPageOne() {
		Storage(Videos(7));
		Open("VideoSelect", "wait 0.1", "click Next", "pause");
		Storage(Videos(13));
		// On resume the list is read again, now 13 videos, and paging restarts at page 1 of 3.
		Run("resume", "wait 0.1");
		Assert.Equal("1", Text("Pages", 0));
		Assert.Equal("3", Text("Pages", 2));
		Assert.True(Shown("Next"));
	}

	[Fact]
	public void ChoosingAVideoAsksForTheLayoutThenPlays() {
		string root = Storage(Videos(8));
		Open("VideoSelect", "wait 0.1", "click Next", "click Video1");
		// On page 2, Video1 is index 6 + 1 = 7, so clip_07's full path and page 2 are stored; 3DTB
		// is then stored as 2 in Set2D3D.
		Assert.Equal(root + "/Movies/clip_07.mp4", PlayerPrefs.GetString("videoPath"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentPage"));
		Assert.False(Shown("Canvas"));
		Assert.True(Shown("Message2D3D"));
		Run("click 3DTB");
		Assert.Equal(2, PlayerPrefs.GetInt("Set2D3D"));
		Assert.Equal("CinemaPlay", Application.loadedLevelName);
	}

	[Fact]
	public void ARememberedLayoutPlaysAtOnce() {
		Storage(Videos(2));
		// With Remember set, picking a video skips the layout question.
		Open("VideoSelect", "wait 0.1", "click Remember");
		Assert.Equal(1, PlayerPrefs.GetInt("2d3dToggleSetting"));
		Run("click Video0");
		Assert.Equal("CinemaPlay", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Sure", 1, true)]
	[InlineData("Later", 0, false)]
	[InlineData("NoThanks", 1, false)]
	public void RatingAnswersAreStoredAndQuit(string button, int showRating, bool store) {
		Storage();
		Open("VideoSelect", "wait 0.02", "click " + button);
		Assert.Equal(showRating, PlayerPrefs.GetInt("ShowRating"));
		Assert.True(Host.stopped);
		Assert.Equal(store, Host.lastUrl != null && Host.lastUrl.StartsWith("market://details?id="));
	}

	[Fact]
	public void QuitAppQuitsAndResetsTheSessionPrefs() {
		Storage(Videos(1));
		Open("VideoSelect", "wait 0.1", "click Remember", "click QuitApp");
		Assert.True(Host.stopped);
		// QuitApp resets the remembered layout flag to 0 and the page to 1.
		Assert.Equal(0, PlayerPrefs.GetInt("2d3dToggleSetting"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentPage"));
	}

	[Fact]
	public void OnlyOneDontDestroySurvivesAReload() {
		Storage(Videos(1));
		Open("VideoSelect", "wait 0.1", "click Video0", "click 2D", "wait 0.1", "click Stop", "wait 0.1");
		Assert.Equal("VideoSelect", Application.loadedLevelName);
		// After leaving the player and re-entering VideoSelect, the show output lists DontDestroy
		// exactly once.
		Assert.Single(Run("show").Split('\n'), l => l == "DontDestroy");
	}

	[Fact]
	public void FlashScreenFixSwitchesDistortionOnFrameFive() {
		Storage();
		Open("VideoSelect", "wait 0.08");
		// Distortion is still Native at 0.08 s and is Unity by 0.1 s, after which the
		// FlashScreenFix object is gone.
		Assert.Equal(Cardboard.DistortionCorrectionMethod.Native, Cardboard.SDK.DistortionCorrection);
		Run("wait 0.02");
		Assert.Equal(Cardboard.DistortionCorrectionMethod.Unity, Cardboard.SDK.DistortionCorrection);
		Assert.Null(Find("FlashScreenFix"));
	}
}
