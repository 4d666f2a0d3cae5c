using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static App;

public class PhotoTests {
	static ElrevanGazePointControl Pointer { get { return Find("GazePointControl").GetComponent<ElrevanGazePointControl>(); } }
	static bool PointerShown { get { return Find("GazePoint").GetComponent<MeshRenderer>().enabled; } }

	static void ArtSpace(SelectControl.SHOWMODE mode) {
		Storage();
		Open("Virtual_Art_Space_test", "wait 0.02");
		Pointer.SelectMode(mode);
	}

	[Fact]
	public void StartShowsTheNotePageThenTheImageThenOpensTheArtSpace() {
		Storage();
		Open("Start", "wait 0.02");
		Assert.True(Shown("NotePage"));
		Run("click NotePage");
		Assert.True(Shown("StartImage") && !Shown("NotePage"));
		Run("click Skip");
		Assert.True(Shown("Icon") && !Shown("StartImage"));
		Run("wait 0.9");
		Assert.Equal("Start", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("Virtual_Art_Space_test", Application.loadedLevelName);
	}

	[Fact]
	public void TurningToLandscapeLeftSkipsTheStartImage() {
		Storage();
		Open("Start", "wait 0.02", "turn LandscapeLeft");
		Assert.True(Shown("NotePage") && !Shown("Icon"));
		Run("click NotePage", "wait 0.02");
		Assert.True(Shown("Icon"));
		Run("wait 1.2");
		Assert.Equal("Virtual_Art_Space_test", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeQuitsOnlyUntilTheStartImageIsSkipped() {
		Open("Start", "wait 0.02", "key escape");
		Assert.True(Host.stopped);
		Open("Start", "wait 0.02", "click NotePage", "key escape");
		Assert.True(Host.stopped);
		Open("Start", "wait 0.02", "click NotePage", "click Skip", "key escape");
		Assert.False(Host.stopped);
	}

	[Fact]
	public void AppIconsOpenTheirStoreLinks() {
		Open("Start", "click App1");
		string first = Host.lastUrl;
		Run("click App2");
		Assert.StartsWith("market://details?id=", first);
		Assert.StartsWith("market://details?id=", Host.lastUrl);
		Assert.NotEqual(first, Host.lastUrl);
	}

	[Fact]
	public void AnAllInOneHeadOpensTheArtSpaceAsSoonAsItIsLoaded() {
		ElrevanDefines.ELREVAN_FOR_ALLINONE_HEAD = true;
		try {
			Open("Start", "wait 0.02");
			Assert.True(Shown("IconForHead") && !Shown("NotePage"));
			Run("wait 0.2");
			Assert.Equal("Virtual_Art_Space_test", Application.loadedLevelName);
		} finally {
			ElrevanDefines.ELREVAN_FOR_ALLINONE_HEAD = false;
		}
	}

	[Fact]
	public void BrowsingViewsShowThePointerWithinTheirWindow() {
		ArtSpace(SelectControl.SHOWMODE.ThumbnailShow);
		foreach (string inside in new[] { "0 0", "23 27", "341 333", "360 360" }) {
			Run("head " + inside);
			Assert.True(PointerShown, inside);
		}
		foreach (string outside in new[] { "24 0", "0 28", "340 0", "0 332", "48 0", "69 0" }) {
			Run("head " + outside);
			Assert.False(PointerShown, outside);
		}
		Assert.False(Shown("Recenter"));
		Run("head 60 90");
		Assert.True(PointerShown && Shown("Recenter"));
		Assert.Equal(4f, Find("Recenter").transform.localPosition.x, 3);
		Assert.Equal(-6.5f, Find("Recenter").transform.localPosition.y);
	}

	[Fact]
	public void PhotoViewHidesThePointerInTheCentreAndMovesTheImageCloser() {
		ArtSpace(SelectControl.SHOWMODE.PhotoShow);
		Run("head 20 25");
		Assert.True(PointerShown);
		Run("head 13 16");
		Assert.False(PointerShown);
		Run("head 14 0");
		Assert.True(PointerShown);
		Run("head 341 344", "wait 0.5");
		Assert.False(PointerShown);
		Assert.Equal(-2.25f, Find("CenterScale").transform.localPosition.z, 3);
		Run("head 0 17", "wait 0.5");
		Assert.True(PointerShown);
		Assert.Equal(0f, Find("CenterScale").transform.localPosition.z, 3);
	}

	[Fact]
	public void SlideViewShowsItsControlsWhileLookingDown() {
		ArtSpace(SelectControl.SHOWMODE.SlideShow);
		Run("head 32 0");
		Assert.True(Shown("SlideControl") && PointerShown);
		Run("head 110 0");
		Assert.True(Shown("SlideControl"));
		Run("head 31 0");
		Assert.False(Shown("SlideControl") || PointerShown);
	}

	[Fact]
	public void SphereViewPlacesItsControlOnceUnderTheHeading() {
		ArtSpace(SelectControl.SHOWMODE.SphereShow);
		Run("head 50 90");
		Assert.True(Shown("SphereControl"));
		Assert.Equal(2.5f, Find("SphereControl").transform.localPosition.x, 3);
		Run("head 50 0");
		Assert.Equal(2.5f, Find("SphereControl").transform.localPosition.x, 3);
		Run("head 30 0");
		Assert.False(Shown("SphereControl") || PointerShown);
	}

	[Fact]
	public void ContorlStopShowsThePointerAndFreezesIt() {
		ArtSpace(SelectControl.SHOWMODE.FolderShow);
		Run("head 90 90");
		Assert.False(PointerShown);
		Pointer.ContorlStop();
		Run("head 100 100");
		Assert.True(PointerShown);
	}

	[Fact]
	public void HelpRecenterShowsThePhotoBarAndHidesTheHelp() {
		ArtSpace(SelectControl.SHOWMODE.FolderShow);
		Assert.False(Shown("PhotoBar"));
		Run("head 30 40", "click HelpRecenter");
		Assert.Equal(0f, Find("Head").transform.localEulerAngles.y);
		Assert.True(Shown("PhotoBar") && Shown("RecenterBottom"));
		Assert.False(Shown("Help"));
	}

	[Fact]
	public void FlipsMirrorTheImageAndTwiceRestoreIt() {
		ArtSpace(SelectControl.SHOWMODE.PhotoShow);
		Run("click FlipX", "click FlipY");
		Assert.Equal("(-1, -1, 1)", Find("Image").transform.localScale.ToString());
		Run("click FlipX", "click FlipY");
		Assert.Equal("(1, 1, 1)", Find("Image").transform.localScale.ToString());
	}

	[Fact]
	public void TheSphereShowsThe360PhotoFromStorage() {
		Storage("DCIM/360img.jpg=photo.jpg");
		Open("Virtual_Art_Space_test", "wait 0.05");
		Texture tex = Find("Sphere").GetComponent<Renderer>().material.mainTexture;
		Assert.Equal(64, tex.width);
		Assert.Equal(48, tex.height);
	}

	[Fact]
	public void TheMessageBarHidesFiveSecondsAfterEachShow() {
		ArtSpace(SelectControl.SHOWMODE.FolderShow);
		Find("MessageBar").GetComponent<ElrevanMessageBar>().SetMessage("Hello");
		Assert.Equal("Hello", Text("MessageBar", 0));
		Run("wait 5");
		Assert.False(Shown("MessageBar"));
		Find("MessageBar").SetActive(true);
		Run("wait 4.9");
		Assert.True(Shown("MessageBar"));
		Run("wait 0.2");
		Assert.False(Shown("MessageBar"));
	}
}

public class TestSceneTests {
	[Fact]
	public void FpsOverlayToggles() {
		Storage();
		Open("Test", "wait 3 50");
		Assert.Equal(2, Host.labels.Count(l => l == "20.0 ms (50 fps)"));
		Run("key u");
		Assert.Equal(1, Host.labels.Count(l => l.EndsWith(" fps)")));
	}

	[Fact]
	public void ATouchOrLReloadsThePlayerAndEscapeQuits() {
		Storage("test.mp4=clip.mp4");
		Open("Test", "wait 0.02");
		monoflow.MPMP player = Find("FPSDisplay").GetComponent<monoflow.MPMP>();
		Assert.False(player.IsPlaying());
		Run("key l");
		Assert.Equal(125.5f, player.GetDuration());
		Run("wait 1", "touch 1", "wait 1");
		Assert.Equal(1f, player.GetCurrentPosition(), 1);
		Run("key escape");
		Assert.True(Host.stopped);
	}

	[Fact]
	public void DriftOverlayShowsTheSensors() {
		Storage();
		Open("Test", "tilt 0.5 -0.25 2");
		Assert.Contains("0.5", Host.labels);
		Assert.Contains("-0.25", Host.labels);
		Assert.Contains("1", Host.labels);
		Assert.True(Input.gyro.enabled);
	}

	[Fact]
	public void TiltMovesTheCube() {
		Storage();
		Open("Test", "tilt 0.5 0 2", "wait 0.05");
		Assert.Equal("(2, 0, -8)", Find("Cube").transform.localPosition.ToString());
	}

	[Fact]
	public void TheGridFillsFromThumbnailsAndWraps() {
		string[] files = Enumerable.Range(0, 24).Select(i => "Pictures/img_" + i.ToString("00") + ".jpg=plain.jpg").ToArray();
		Storage(files.Concat(new[] { "Pictures/img_24.jpg=photo.jpg" }).ToArray());
		Open("Test", "wait 0.5");
		RawImage first = Find("Cell0").GetComponent<RawImage>();
		Assert.Equal(16, first.texture.width);
		Assert.Equal(32, Find("Cell23").GetComponent<RawImage>().texture.width);
		Assert.Contains("Images Number : 25", Host.log);
		Assert.Contains("totalThumbPic : 25", Host.log);
	}
}
