// The scenes that the Unity editor would hold, built as objects by the host: each builder makes a
// scene's objects, wires the scripts' fields and binds the UI events that the commands reach.
using System;
using System.Reflection;
using monoflow;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		// The three player scenes share one builder, so each gets the same objects.
		Host.Register("Splash", Splash);
		Host.Register("VideoSelect", VideoSelect);
		Host.Register("CinemaPlay", Player);
		Host.Register("NonoPlay", Player);
		Host.Register("RomPlayer", Player);
		Host.Register("Start", StartScreen);
		Host.Register("Virtual_Art_Space_test", ArtSpace);
		Host.Register("Test", Test);
	}

	/// <summary>
	/// The object is parented first and its active flag set after; an inactive parent keeps its
	/// children out of show as well.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	static GameObject Label(string name, GameObject parent, string text = null) {
		GameObject go = Obj(name, parent);
		Add<Text>(go).text = text;
		return go;
	}

	/// <summary>The headset rig: Camera with StereoController, Head with CardboardHead, two eyes.</summary>
	static GameObject Rig() {
		// Order matters: Head is the camera's child 0, which Player and ArtSpace fetch by index,
		// and LeftEye and RightEye are Head's children 0 and 1, which Player hands to the 2D/3D
		// layout.
		GameObject cam = Obj("Camera");
		Add<StereoController>(cam);
		GameObject head = Obj("Head", cam);
		Add<CardboardHead>(head);
		Add<CardboardEye>(Obj("LeftEye", head));
		Add<CardboardEye>(Obj("RightEye", head));
		return cam;
	}

	static void Splash() {
		ElrevanSplashSceneControl splash = Add<ElrevanSplashSceneControl>(Obj("SplashControl"));
		splash.button = Obj("OK");
		Label("Text", splash.button);
		// OK has only a click binding, so a gaze command on it answers "can't do that".
		Session.Bind(splash.button, splash.ClickButton, null);
	}

	static void VideoSelect() {
		ElrevanVideoControl control = Add<ElrevanVideoControl>(Obj("VideoControl"));
		control.CamOBJ = Rig();
		control.canvasDrew = Obj("Canvas");
		for (int i = 0; i < 6; i++) {
			// Six slots, all starting inactive, each with a texture, a Title label and a hidden
			// Highlight.
			GameObject video = Obj("Video" + i, control.canvasDrew, false);
			Add<RawImage>(video);
			Label("Title", video);
			Obj("Highlight", video, false);
			control.videoSelects[i] = video;
			// A copy of the loop index, so each closure keeps its own slot number rather than the
			// final 6.
			int n = i;
			// The button is fetched when clicked; VideoButton adds it to this same object. Slots
			// take gaze focus 0 to 5, the page arrows 6 and 7.
			VideoButton(video, n, () => video.GetComponent<ElrevanVideoButton>().OnClickVideo(n));
		}
		control.prevPage = PageArrow("Prev", control.canvasDrew, 0, 6);
		control.nextPage = PageArrow("Next", control.canvasDrew, 1, 7);
		control.totalPage = Obj("Pages", control.canvasDrew);
		Label("Current", control.totalPage);
		Label("Slash", control.totalPage, "/");
		Label("Total", control.totalPage);
		// The 2D/3D prompt is a hidden root; its buttons pass 0, 1 and 2 for 2D, 3DLR and 3DTB.
		control.Message2D3D = Obj("Message2D3D", null, false);
		string[] modes = { "2D", "3DLR", "3DTB" };
		for (int i = 0; i < 3; i++) {
			ElrevanVideoButton mode = Add<ElrevanVideoButton>(Obj(modes[i], control.Message2D3D));
			int n = i;
			Session.Bind(mode.gameObject, () => mode.Click2d3dSetting(n), null);
		}
		GameObject remember = Obj("Remember", control.Message2D3D);
		Toggle toggle = Add<Toggle>(remember);
		ElrevanVideoButton rememberButton = Add<ElrevanVideoButton>(remember);
		// The toggle is flipped before ClickTaggle runs, so the script sees the new state.
		Session.Bind(remember, () => { toggle.isOn = !toggle.isOn; rememberButton.ClickTaggle(); }, null);

		Add<ElrevanDontDestroy>(Obj("DontDestroy"));
		Add<ElrevanFlashScreenFix>(Obj("FlashScreenFix"));
		ElrevanRatingControl rating = Add<ElrevanRatingControl>(Obj("Rating"));
		// The rating dialog starts hidden under Rating; each of its five buttons is bound to one
		// click handler.
		rating.ratingDialog = Obj("RatingDialog", rating.gameObject, false);
		Session.Bind(Obj("Sure", rating.ratingDialog), rating.ClickSureButton, null);
		Session.Bind(Obj("Later", rating.ratingDialog), rating.ClickRemindLaterButton, null);
		Session.Bind(Obj("NoThanks", rating.ratingDialog), rating.ClickNoThanksButton, null);
		Session.Bind(Obj("Restart", rating.ratingDialog), rating.ClickRestartButton, null);
		Session.Bind(Obj("QuitApp", rating.ratingDialog), rating.ClickQuitButton, null);
	}

	static void VideoButton(GameObject go, int focus, Action click) {
		ElrevanVideoButton button = Add<ElrevanVideoButton>(go);
		// Gaze entering calls GazeFocusAtIn and leaving calls GazeFocusAtOut, both with the same
		// focus index.
		Session.Bind(go, click, gazeIn => {
			if (gazeIn) button.GazeFocusAtIn(focus);
			else button.GazeFocusAtOut(focus);
		});
	}

	static GameObject PageArrow(string name, GameObject parent, int page, int focus) {
		GameObject arrow = Obj(name, parent);
		Add<RawImage>(arrow);
		VideoButton(arrow, focus, () => arrow.GetComponent<ElrevanVideoButton>().OnClickPage(page));
		return arrow;
	}

	static void Player() {
		GameObject head = Rig().transform.GetChild(0).gameObject;
		MPMP player = Add<MPMP>(Obj("VideoManager"));
		// The video surface is no control: its tag tells the bar's gaze checks so.
		Control("Screen", null, null, (ev, gazeIn) => {
			if (gazeIn) ev.videoManagerGazeIn();
			else ev.videoManagerGazeOut();
		}, false).tag = "NoGaze";

		GameObject setting = Obj("Setting");
		Elrevan2D3DCoontrol layout = Add<Elrevan2D3DCoontrol>(setting);
		layout.screen2D = Obj("Screen2D");
		layout.screen3DLR = Obj("Screen3DLR");
		layout.screen3DTB = Obj("Screen3DTB");
		// The rig's eyes, LeftEye and RightEye, in that order.
		layout.leftEye = head.transform.GetChild(0).gameObject;
		layout.rightEye = head.transform.GetChild(1).gameObject;
		Add<ElrevanQualityControl>(setting);
		ElrevanMessageControl message = Add<ElrevanMessageControl>(setting);
		message.messageBar = Obj("MessageBar", null, false);
		Label("Text", message.messageBar);

		ElrevanVideoControlBar bar = Add<ElrevanVideoControlBar>(Obj("ControlBar"));
		// The bar's canvas starts hidden; the script's fields point at controls built on it below.
		GameObject canvas = Obj("Bar", bar.gameObject, false);
		bar.VideoManager = player;
		bar.CanvasBar = canvas;
		bar.HeadOBJ = head;
		bar.elrevanSetting = setting;
		bar.VideoName = Label("VideoName", canvas);
		bar.VideoDuration = Label("VideoDuration", canvas);
		bar.Videotimer = Label("Videotimer", canvas);
		// PlayPause and Slider carry no highlight child; PlayPause gets a RawImage, Slider a
		// Slider.
		bar.PlayPauseButton = Control("PlayPause", canvas, ev => ev.ClickPlayPause(), null, false);
		Add<RawImage>(bar.PlayPauseButton);
		Control("Stop", canvas, ev => ev.ClikcStop());
		Control("Setup", canvas, ev => ev.ClickSetup());
		bar.LockOBJ = Control("Lock", canvas, ev => ev.ClickLock());
		// Clicking seeks; gaze passes its in-or-out flag to GazeSliderBar instead of the default
		// GazeIn.
		bar.SliderBar = Control("Slider", canvas, ev => ev.SliderBarSeek(), (ev, gazeIn) => ev.GazeSliderBar(gazeIn), false);
		Add<Slider>(bar.SliderBar);
		Control("View", canvas, ev => ev.changeView());
		Control("VolUp", canvas, ev => ev.volup());
		Control("VolDown", canvas, ev => ev.voldown());
		Control("Mute", canvas, ev => ev.ClickMute());
		bar.button2D3D = Control("2D3D", canvas, ev => ev.view2d3d());
		Add<Image>(bar.button2D3D);
		Add<Button>(bar.button2D3D);
		bar.volvalue = Obj("VolValue", canvas);
		Add<Image>(bar.volvalue);
		bar.volIcon = Obj("VolIcon", canvas);
		Add<Image>(bar.volIcon);
		bar.FreeVersion = Obj("FreeVersion", bar.gameObject, false);

		bar.SettingPanel = Obj("SettingPanel", bar.gameObject, false);
		Toggle[] quality = new Toggle[4];
		for (int i = 0; i < 4; i++) {
			// Levels 2 to 5: i = 0 builds Quality2 in quality[0], so level − 2 indexes back into
			// the array.
			int level = i + 2;
			quality[i] = Add<Toggle>(Control("Quality" + level, bar.SettingPanel, ev => {
				// The clicked toggle is turned on before ClickSettingQulity gets the level.
				quality[level - 2].isOn = true;
				ev.ClickSettingQulity(level);
			}));
		}
		// One toggle group: turning one level on turns the other three off.
		foreach (Toggle t in quality) t.onValueChanged.AddListener(on => {
			if (on) foreach (Toggle other in quality) other.isOn = other == t;
		});
		Add<ElrevanVideoSetupPage>(bar.SettingPanel).QulitySet = quality;
		ElrevanQulityUIset ui = Add<ElrevanQulityUIset>(bar.SettingPanel);
		// The field is not public, so reflection fills it; both scripts hold the same array of
		// four toggles.
		typeof(ElrevanQulityUIset).GetField("Qulity", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, quality);
		Control("SettingExit", bar.SettingPanel, ev => ev.ClickSettingExit());
	}

	/// <summary>A control bar control carrying ElrevanVideoControlBarEvent, with a highlight as child 0.</summary>
	static GameObject Control(string name, GameObject parent, Action<ElrevanVideoControlBarEvent> click,
		Action<ElrevanVideoControlBarEvent, bool> gaze = null, bool highlight = true) {
		// When highlight is set the hidden Highlight becomes child 0, ahead of anything added
		// later.
		GameObject go = Obj(name, parent);
		if (highlight) Obj("Highlight", go, false);
		ElrevanVideoControlBarEvent ev = Add<ElrevanVideoControlBarEvent>(go);
		// A null click binds no click; a null gaze binds the component's own GazeIn. Both wrap the
		// component made here.
		Session.Bind(go, click == null ? null : (Action)(() => click(ev)), gaze == null ? (Action<bool>)ev.GazeIn : gazeIn => gaze(ev, gazeIn));
		return go;
	}

	static void StartScreen() {
		ElrevanStartControl start = Add<ElrevanStartControl>(Obj("StartControl"));
		// The four parts start hidden; Skip and the two app icons sit under StartImage, so show
		// lists them only once it is active.
		start.startImage = Obj("StartImage", null, false);
		start.iconImage = Obj("Icon", null, false);
		start.iconImageForHead = Obj("IconForHead", null, false);
		start.notePage = Obj("NotePage", null, false);
		Session.Bind(start.notePage, start.ClickNotePageSkip, null);
		Session.Bind(Obj("Skip", start.startImage), start.ClickSkip, null);
		Session.Bind(Obj("App1", start.startImage), () => start.ClickAppIcon(1), null);
		Session.Bind(Obj("App2", start.startImage), () => start.ClickAppIcon(2), null);
	}

	static void ArtSpace() {
		GameObject head = Rig().transform.GetChild(0).gameObject;
		GameObject gazePoint = Obj("GazePoint", head);
		Add<MeshRenderer>(gazePoint);
		GameObject photo = Obj("Photo");
		SelectControl select = Add<SelectControl>(photo);
		select.photoControlBar = Obj("PhotoBar", photo);
		select.bottomBtn_recenter = Obj("RecenterBottom", photo, false);

		ElrevanGazePointControl pointer = Add<ElrevanGazePointControl>(Obj("GazePointControl"));
		pointer.headObj = head;
		pointer.gazePointObj = gazePoint;
		pointer.SlideControlObj = Obj("SlideControl", null, false);
		pointer.SphereControlObj = Obj("SphereControl", null, false);
		pointer.centerScale = Obj("CenterScale");
		pointer.recenterBtn = Obj("Recenter", null, false);
		// Recenter sets every CardboardHead's angles back to zero; the SDK is read when the click
		// runs.
		Session.Bind(pointer.recenterBtn, () => Cardboard.SDK.Recenter(), null);

		ElrevanCanvasForHelpInfo help = Add<ElrevanCanvasForHelpInfo>(Obj("Help"));
		// The help canvas works on the same Photo object that carries SelectControl.
		help.ControlObj = photo;
		Session.Bind(Obj("HelpRecenter", help.gameObject), help.ClickRecneter, null);
		ElrevanImageFlip flip = Add<ElrevanImageFlip>(Obj("Image"));
		Session.Bind(Obj("FlipX"), flip.ClickFlipX, null);
		Session.Bind(Obj("FlipY"), flip.ClickFlipY, null);
		GameObject sphere = Obj("Sphere");
		Add<MeshRenderer>(sphere);
		// The sphere's LoadImg targets the sphere object itself.
		Add<LoadImg>(sphere).targetSphere = sphere;
		GameObject bar = Obj("MessageBar");
		Label("Text", bar);
		Add<ElrevanMessageBar>(bar);
	}

	static void Test() {
		Add<ElrevanDriftTEST>(Obj("DriftTest"));
		GameObject fps = Obj("FPSDisplay");
		MPMP player = Add<MPMP>(fps);
		player.videoPath = "/sdcard/test.mp4";
		Add<FPSDisplay>(fps).player = player;
		Add<cubeGo>(Obj("Cube"));
		test_ImagesSelect images = Add<test_ImagesSelect>(Obj("ImagesSelect"));
		// Six image slots with textures, then a Grid of 24 cells, all under ImagesSelect.
		for (int i = 0; i < 6; i++) {
			images.imagesfile[i] = Obj("Image" + i, images.gameObject);
			Add<RawImage>(images.imagesfile[i]);
		}
		images.imagesPlan = Obj("Grid", images.gameObject);
		for (int i = 0; i < 24; i++) Add<RawImage>(Obj("Cell" + i, images.imagesPlan));
		Add<NewBehaviourScript>(Obj("NewBehaviourScript"));
	}
}
