/*
 * Drives the cinema player scenes end to end through the App helpers. Each test stages files with
 * Storage and opens the browser scene with Open. It then feeds scripted clicks, gazes, keys, head
 * turns and waits to Run. Finally it checks scene names, UI text, textures, PlayerPrefs and the
 * Cardboard stereo scale. Play is the shared entry that picks the first video and a layout, so
 * most tests start in CinemaPlay near time zero. Tests that set static ElrevanDefines flags reset
 * them in finally, because those flags outlive a single test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static App;

public class PlayerTests {
	/// <summary>From the browser, as the user gets there: the 125.5 s clip chosen in the given layout.</summary>
	static void Play(string layout = "2D") {
		Storage("Movies/clip.mp4=clip.mp4");
		Open("VideoSelect", "wait 0.1", "click Video0", "click " + layout, "wait 0.05");
	}

	/// <summary>
	/// Reads the stereo screen scale that the quality toggles, debug keys and auto quality change;
	/// stepped float values such as 0.62 are compared to three decimals.
	/// </summary>
	static float Scale { get { return Cardboard.SDK.StereoScreenScale; } }

	[Fact]
	public void PlaybackShowsTheHintAndTheBarTracksTheVideo() {
		Play();
		Assert.Equal("CinemaPlay", Application.loadedLevelName);
		Assert.Equal("Look Down to Wake Up ContrlBar", Text("MessageBar", 0));
		Assert.Equal(3, PlayerPrefs.GetInt("Setting_Qulity"));
		// The hint is gone after 3.1 s, and the bare click then wakes the bar with the name,
		// duration and timer.
		Run("wait 3.1");
		Assert.False(Shown("MessageBar"));
		Run("click", "wait 2.5");
		Assert.Equal("clip.mp4", Text("VideoName"));
		Assert.Equal("02:05", Text("VideoDuration"));
		Assert.Equal("00:05", Text("Videotimer"));
		// The expected slider value is 5 of 125 seconds, 0.04, matched to three decimals.
		Assert.Equal(5f / 125, Find("Slider").GetComponent<Slider>().value, 3);
		// While Stop is gazed, the bar is still up after 5 s, unlike the hide after 3.1 s while
		// the screen is gazed.
		Run("gaze Stop in", "wait 5");
		Assert.True(Shown("Bar"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBarHidesAfterThreeSecondsWhileTheScreenIsGazed() {
		Play();
		// Clicking Stop returns to the browser, and Play re-enters; gazing away from the screen
		// and back shows the bar, which is hidden 3.1 s later.
		Run("gaze Screen in", "click Stop");
		Assert.Equal("VideoSelect", Application.loadedLevelName);
		Play();
		Run("gaze Screen out", "gaze Screen in");
		Assert.True(Shown("Bar"));
		Run("wait 3.1");
		Assert.False(Shown("Bar"));
	}

	[Fact]
	public void PlayPauseStopsTheClockAndSwapsItsIcon() {
		Play();
		Run("click", "gaze PlayPause in");
		Assert.Equal("icon_pause_f", Texture("PlayPause"));
		// Pausing swaps to the focused play icon, and the timer stays at 00:00 because the clip
		// was paused before a whole second passed; resuming gives 00:01 after 1.1 s.
		Run("click PlayPause", "wait 2");
		Assert.Equal("icon_play_f", Texture("PlayPause"));
		Run("gaze PlayPause out", "gaze Stop in");
		Assert.Equal("icon_play", Texture("PlayPause"));
		Assert.True(Find("Stop").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("00:00", Text("Videotimer"));
		Run("click PlayPause", "wait 1.1");
		Assert.Equal("00:01", Text("Videotimer"));
	}

	[Fact]
	public void EscapeAndTheEndOfTheVideoReturnToTheBrowser() {
		Play();
		Run("key escape", "wait 0.05");
		Assert.Equal("VideoSelect", Application.loadedLevelName);
		// A 126 s wait outlasts the 125.5 s clip, so reaching its end returns to VideoSelect just
		// as Escape does.
		Run("click Video0", "click 2D", "wait 126");
		Assert.Equal("VideoSelect", Application.loadedLevelName);
	}

	[Fact]
	public void GazingAlongTheSliderPreviewsAndClickSeeks() {
		Play();
		// Gazing at the slider's midpoint previews 01:02, about half of 02:05; clicking there
		// seeks, and after gaze out the clip plays on to 01:04.
		Run("click", "gaze Slider in 0.5", "wait 0.3");
		Assert.Equal("01:02", Text("Videotimer"));
		Run("click PlayPause", "click Slider", "wait 1.1");
		Assert.Equal("icon_pause_f", Texture("PlayPause"));
		Run("gaze Slider out", "wait 1.1");
		Assert.Equal("01:04", Text("Videotimer"));
	}

	[Fact]
	public void VolumeStepsClampAndMuteRestores() {
		Play();
		Run("click");
		Image fill = Find("VolValue").GetComponent<Image>();
		Assert.Equal(1f, fill.fillAmount);
		// Volume starts full and VolUp stays clamped at 1; with steps of 0.05, three VolDowns give
		// 1 - 0.15 = 0.85, which is also stored in SetVolume.
		Run("click VolUp", "click VolDown", "click VolDown", "click VolDown");
		Assert.Equal(0.85f, fill.fillAmount, 3);
		Assert.Equal(0.85f, PlayerPrefs.GetFloat("SetVolume"), 3);
		Run("click Mute");
		Assert.Equal(0f, fill.fillAmount);
		Assert.Equal("icon_mute_small", Find("VolIcon").GetComponent<Image>().sprite.name);
		// Unmuting restores the level held before mute.
		Run("click Mute");
		Assert.Equal(0.85f, fill.fillAmount, 3);
		// From 0.85, 17 steps of 0.05 reach 0, so the eighteenth shows the floor holds and the
		// mute icon returns.
		Run(Enumerable.Repeat("click VolDown", 18).ToArray());
		Assert.Equal(0f, fill.fillAmount);
		Assert.Equal("icon_mute_small", Find("VolIcon").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheLayoutButtonCyclesScreensAndEyeMasksAndWrapsPastTopAndBottom() {
		Play("3DLR");
		Assert.True(Shown("Screen3DLR") && !Shown("Screen2D") && !Shown("Screen3DTB"));
		// In 3DLR each eye's toggle mask is the other eye's screen layer: RightScreen for the left
		// eye, LeftScreen for the right.
		Assert.Equal(LayerMask.GetMask("RightScreen"), (int)Find("LeftEye").GetComponent<CardboardEye>().toggleCullingMask);
		Assert.Equal(LayerMask.GetMask("LeftScreen"), (int)Find("RightEye").GetComponent<CardboardEye>().toggleCullingMask);
		// The layout button goes from 3DLR to 3DTB, then to 2D, then wraps back to 3DLR; in 2D the
		// mask is 0 and ELREVAN_3D is false.
		Run("click", "click 2D3D");
		Assert.True(Shown("Screen3DTB") && !Shown("Screen3DLR"));
		Assert.Equal("icon_top_and_bottom", Find("2D3D").GetComponent<Image>().sprite.name);
		Run("click 2D3D");
		Assert.True(Shown("Screen2D") && !Shown("Screen3DTB"));
		Assert.Equal(0, (int)Find("LeftEye").GetComponent<CardboardEye>().toggleCullingMask);
		Assert.False(ElrevanDefines.ELREVAN_3D);
		Run("click 2D3D");
		Assert.True(Shown("Screen3DLR"));
		Assert.True(ElrevanDefines.ELREVAN_3D);
	}

	[Fact]
	public void DebugKeysSwitchLayoutAndQuality() {
		Play();
		ElrevanDefines.ELREVAN_DEBUG = true;
		try {
			// With the debug flag on, keys 4, 2 and 6 pick 3DTB, 2D and 3DLR; finally clears the
			// static flag so other tests are unaffected.
			Run("key 4");
			Assert.True(Shown("Screen3DTB"));
			Run("key 2");
			Assert.True(Shown("Screen2D"));
			Run("key 6");
			Assert.Equal(LayerMask.GetMask("RightScreen"), (int)Find("LeftEye").GetComponent<CardboardEye>().toggleCullingMask);
			// The results fit ',', '.' and '/' picking 0.6, 0.8 and 1, with '=' adding 0.01 up to
			// 1 and '-' taking 0.01 off: 0.6 + 0.02 = 0.62, and 1 - 0.01 = 0.99, which also
			// appears as a label.
			Run("key ,", "key =", "key =");
			Assert.Equal(0.62f, Scale, 3);
			Run("key .");
			Assert.Equal(0.8f, Scale, 3);
			Run("key /", "key =");
			Assert.Equal(1f, Scale);
			Run("key -");
			Assert.Equal(0.99f, Scale, 3);
			Assert.Contains("0.99", Host.labels);
		} finally {
			ElrevanDefines.ELREVAN_DEBUG = false;
		}
	}

	[Fact]
	public void QualityLevelsApplyAndTheSettingPanelShowsTheStoredOne() {
		Storage("Movies/still.mp4=still.png");
		// A first trip with a still image as the movie shows Quality3 checked before anything is
		// changed.
		Open("VideoSelect", "wait 0.1", "click Video0", "click 2D", "wait 0.05", "click", "click Setup");
		Assert.True(Find("Quality3").GetComponent<Toggle>().isOn);
		Play();
		Run("click", "click Setup");
		Assert.True(Shown("SettingPanel"));
		Assert.True(Find("Quality3").GetComponent<Toggle>().isOn);
		// Quality4 unchecks Quality3, sets the scale to 0.6 and stores 4; Quality2 then brings the
		// scale back to 1.
		Run("click Quality4");
		Assert.False(Find("Quality3").GetComponent<Toggle>().isOn);
		Assert.Equal(0.6f, Scale, 3);
		Assert.Equal(4, PlayerPrefs.GetInt("Setting_Qulity"));
		Run("click Quality2", "click SettingExit");
		Assert.Equal(1f, Scale);
		Assert.False(Shown("SettingPanel"));
	}

	[Fact]
	public void AutoQualityFollowsTheFrameRateAndStopsAtTheFloor() {
		Play();
		// Under Quality5 the scale drops below 0.95 after the first wait and rises after the
		// second. It then settles at 0.6 and stays there, so 0.6 is the floor.
		Run("click Quality5", "wait 3 20");
		float lowered = Scale;
		Assert.True(lowered < 0.95f);
		Run("wait 2 60");
		Assert.True(Scale > lowered);
		Run("wait 30 20");
		Assert.Equal(0.6f, Scale, 3);
		Run("wait 2 60");
		Assert.Equal(0.6f, Scale, 3);
	}

	[Fact]
	public void LockFreezesTheHeadAndHidesTheBar() {
		Play();
		// Lock turns off rotation and position tracking and hides the bar; a later head turn
		// leaves pitch at 0 until unlocking lets the 10 through.
		Run("head 20 30", "click", "click Lock");
		CardboardHead head = Find("Head").GetComponent<CardboardHead>();
		Assert.False(head.trackRotation || head.trackPosition);
		Assert.False(Shown("Bar"));
		Run("head 10 20");
		Assert.Equal(0f, head.transform.localEulerAngles.x);
		Run("click", "click Lock", "head 10 20");
		Assert.True(head.trackRotation && head.trackPosition);
		Assert.Equal(10f, head.transform.localEulerAngles.x);
	}

	[Fact]
	public void ViewSwitchesBetweenCinemaAndNonoAndResumesAtTheSavedSecond() {
		Play();
		// The 10 s position and the 0.95 volume, one step below full, carry across to NonoPlay.
		Run("click", "click VolDown", "wait 10", "click View");
		Assert.Equal("NonoPlay", Application.loadedLevelName);
		Run("wait 0.05", "click");
		Assert.Equal("00:10", Text("Videotimer"));
		Assert.Equal(0.95f, Find("VolValue").GetComponent<Image>().fillAmount, 3);
		Run("click View");
		Assert.Equal("CinemaPlay", Application.loadedLevelName);
	}

	[Fact]
	public void TheFreeVersionPanelShowsOnlyInTheFreeBuildOnceTheTimeIsOut() {
		Play();
		// After 901 s paused, the panel stays hidden until the free flag is set, and then shows
		// within the next 0.05 s wait.
		Run("click", "click PlayPause", "wait 901 1");
		Assert.False(Shown("FreeVersion"));
		ElrevanDefines.ELREVAN_FREE_VERSION = true;
		try {
			Run("wait 0.05");
			Assert.True(Shown("FreeVersion"));
		} finally {
			ElrevanDefines.ELREVAN_FREE_VERSION = false;
		}
	}

	[Fact]
	public void TimeToStrWritesMinutesAndSecondsWithoutHours() {
		Play();
		ElrevanVideoControlBar bar = Find("ControlBar").GetComponent<ElrevanVideoControlBar>();
		// 3725 s is 62 × 60 + 5, so minutes are not wrapped into hours.
		Assert.Equal("02:05", bar.TimeToStr(125));
		Assert.Equal("62:05", bar.TimeToStr(3725));
	}
}
