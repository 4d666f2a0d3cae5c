/*
 * Runs the on-screen control bar of a video scene around an MPMP player. It starts playback from
 * the path saved in PlayerPrefs. Once playback begins it restores the saved seek position, volume,
 * 2D/3D mode and quality, and it leaves for the selection scene on exit or at the end of the
 * video. UI events arrive through the static callback in ElrevanVideoControlBarEvent and land in
 * the public methods here. Update starts the timed work as coroutines by polling pairs of flags:
 * one flag enables a loop, and the other is re-armed by the coroutine itself when it finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Diagnostics;
using monoflow;

/// <summary>
/// Control bar for the video scenes; registers itself as the static callback that
/// ElrevanVideoControlBarEvent forwards every UI event to, so only one enabled instance receives
/// them.
/// </summary>
public class ElrevanVideoControlBar : MonoBehaviour,IElrevanVideoControlBar {
	public MPMP VideoManager;
	public GameObject CanvasBar;
	public GameObject CanvasPath;
	public GameObject PlayPauseButton;
	public GameObject VideoName;
	public GameObject VideoDuration;
	public GameObject Videotimer;
	public GameObject SliderBar;
	public GameObject CamOBJ;
	public GameObject HeadOBJ;
	public GameObject LockStusOBJ;
	public GameObject LockOBJ;

	string VIDEO_CONTROLBAR_ICON_PLAY = "icon/icon_play";
	string VIDEO_CONTROLBAR_ICON_PLAY_F = "icon/icon_play_f";
	string VIDEO_CONTROLBAR_ICON_PAUSE = "icon/icon_pause";
	string VIDEO_CONTROLBAR_ICON_PAUSE_F = "icon/icon_pause_f";
	string VIDEO_CONTROLBAR_ICON_STOP = "icon/icon_stop";
	string VIDEO_CONTROLBAR_ICON_STOP_F = "icon/icon_stop_f";
	string VIDEO_CONTROLBAR_ICON_SETUP = "icon/icon_setup";
	string VIDEO_CONTROLBAR_ICON_SETUP_F = "icon/icon_setup_f";
	string VIDEO_CONTROLBAR_ICON_LOCK = "icon/icon_lock";
	string VIDEO_CONTROLBAR_ICON_LOCK_F = "icon/icon_lock_f";
	string VIDEO_CONTROLBAR_ICON_UNLOCK = "icon/icon_unlock";
	string VIDEO_CONTROLBAR_ICON_UNLOCK_F = "icon/icon_unlock_f";
	string VIDEO_CONTROLBAR_ICON_STATUS_LOCK = "icon/icon_status_lock";
	string VIDEO_CONTROLBAR_ICON_STATUS_UNLOCK = "icon/icon_status_unlock";
	string VIDEO_CONTROLBAR_ICON_2D = "icon/icon_2D";
	string VIDEO_CONTROLBAR_ICON_2D_F = "icon/icon_2D_f";
	string VIDEO_CONTROLBAR_ICON_3DLR = "icon/icon_side_by_side";
	string VIDEO_CONTROLBAR_ICON_3DLR_F = "icon/icon_side_by_side_f";
	string VIDEO_CONTROLBAR_ICON_3DTB = "icon/icon_top_and_bottom";
	string VIDEO_CONTROLBAR_ICON_3DTB_F = "icon/icon_top_and_bottom_f";
	string VIDEO_CONTROLBAR_ICON_CINEMA = "icon/icon_m_cinema";
	string VIDEO_CONTROLBAR_ICON_CINEMA_F = "icon/icon_m_cinema_f";
	string VIDEO_CONTROLBAR_ICON_HOME = "icon/icon_m_home";
	string VIDEO_CONTROLBAR_ICON_HOME_F = "icon/icon_m_home_f";
	string VIDEO_CONTROLBAR_ICON_MUTE_SMALL = "icon/icon_mute_small";
	string VIDEO_CONTROLBAR_ICON_VOLUME_SMALL = "icon/icon_volume_small";

	/// <summary>
	/// Seconds the bar stays open after the last interaction before the auto-hide check in Update
	/// closes it; most handlers push fCloseBarTime forward by this amount.
	/// </summary>
	public float closeBarTimer = 3;
	/// <summary>
	/// Seconds from the start of a free-time session until the free-version panel is shown.
	/// </summary>
	public float FreeTime = 900;

	private string sVideoName;
	private int iDuration;
	private int iNowTime;
	/// <summary>
	/// Static visibility state of CanvasBar, flipped only by Trigger; callers that want the bar
	/// hidden set it true first so the toggle lands on false.
	/// </summary>
	public static bool bCanvasBarTrigger;

	/// <summary>
	/// Play/pause state as toggled by PlayPause; it starts true because Start loads the video and
	/// playback is expected to follow.
	/// </summary>
	private bool bPlayStatus;
	/// <summary>
	/// Loop flags, where each X/X2 pair gates one coroutine. The X2 flag enables the loop. The
	/// plain flag is cleared when Update starts the coroutine and set again by the coroutine after
	/// its wait, so at most one copy runs at a time.
	/// </summary>
	private bool bGazeSliderBarStatus;
	private bool bUpdatePassTimeThread;

	private bool bGazeSliderBarStatus2;
	private bool bUpdatePassTimeThread2;

	/// <summary>
	/// Both are set by GazeSliderBar(true). Delay starts GazeBarDelayThread once, and Delay2 stays
	/// true only while gaze remains on the slider.
	/// </summary>
	private bool bGazeSliderBarDelay;
	private bool bGazeSliderBarDelay2;

	private float fCloseBarTime;
	/// <summary>
	/// Seconds of gaze on the slider before the timer text switches from playback time to the gazed
	/// seek time.
	/// </summary>
	public static float fGazeDelay = 0.2f;

	private bool bHeadRotationStatus;
	private Texture2D tPlayIcon;
	private Texture2D tPauseIcon;

	/// <summary>
	/// fseek turns true on the first frame the video plays, after the saved state has been applied;
	/// it also gates the end-of-video exit and the free-version panel.
	/// </summary>
	private bool fseek;
	private bool fviewchange;
	public GameObject obj1;
	public GameObject obj2;
	public GameObject volvalue;
	public GameObject elrevanSetting;
	public GameObject button2D3D;
	public GameObject sceneView;

	/// <summary>
	/// Current 3D layout, read from PlayerPrefs in Start and saved again by ChangeView so it
	/// survives scene switches.
	/// </summary>
	private Elrevan2D3DCoontrol.MODE3D flag2d3d;
	float deltaTime = 0.0f;

	/// <summary>
	/// Key code of the last key pressed, written by OnGUI and read in Update.
	/// </summary>
	int keyEvent = 0;

	/// <summary>
	/// Deadline in Time.realtimeSinceStartup seconds, carried between scene loads through
	/// PlayerPrefs.
	/// </summary>
	float FreetimerEnd;

	public GameObject FreeVersion;
	public GameObject SettingPanel;

	/// <summary>
	/// Registers as the single receiver, so the most recently enabled instance wins.
	/// </summary>
	void OnEnable() {
		ElrevanVideoControlBarEvent.videobarcallback = this;
	}

	void OnDisable() {
		// Clears the static only if it still points here, so disabling an older instance does not
		// unregister a newer one.
		if (ElrevanVideoControlBarEvent.videobarcallback == this) {
			ElrevanVideoControlBarEvent.videobarcallback = null;
		}
	}

	// Use this for initialization
	void Start() {

		bCanvasBarTrigger = false;
		bPlayStatus = true;
		bUpdatePassTimeThread = false;
		bGazeSliderBarStatus = false;

		bUpdatePassTimeThread2 = false;
		bGazeSliderBarStatus2 = false;

		bGazeSliderBarDelay = false;
		bGazeSliderBarDelay2 = false;

		fseek = false;
		fviewchange = false;
		mute = false;
		tPlayIcon = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PLAY_F, typeof(Texture2D));
		tPauseIcon = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PAUSE_F, typeof(Texture2D));

		bHeadRotationStatus = true;

		UnityEngine.Debug.Log("videomanager  start");


		VideoManager.videoPath = PlayerPrefs.GetString("videoPath");
		VideoManager.Load();


		// One-time hint: the MsgBarShowed flag is stored after the first display, so later
		// launches skip it.
		if (PlayerPrefs.GetInt("MsgBarShowed") == 0) {
			elrevanSetting.GetComponent<ElrevanMessageControl>().SetMessage("Look Down to Wake Up ContrlBar");
			elrevanSetting.GetComponent<ElrevanMessageControl>().ShowMessageBar(true);
			PlayerPrefs.SetInt("MsgBarShowed", 1);
		}

		flag2d3d = (Elrevan2D3DCoontrol.MODE3D)PlayerPrefs.GetInt("Set2D3D");

		// A flag of 0 means no deadline is running, so a new one is set FreeTime seconds from now.
		// ExitVideoControlBar resets the flag while ChangeView leaves it alone, so the deadline
		// carries across view switches but restarts after returning to the selection scene.
		if (PlayerPrefs.GetInt("SetFreeTimerFlag") == 0) {
			PlayerPrefs.SetInt("SetFreeTimerFlag", 1);
			FreetimerEnd = Time.realtimeSinceStartup + FreeTime;
			PlayerPrefs.SetFloat("FreeVersionTimerEnd", FreetimerEnd);
		} else {
			FreetimerEnd = PlayerPrefs.GetFloat("FreeVersionTimerEnd");
		}
	}

	/// <summary>
	/// Refreshes the slider and elapsed-time text from the player, then re-arms itself after one
	/// second, so Update repeats it about once per second while the bar is open. For example,
	/// position 50 with iDuration 200 (set in Trigger) gives slider 0.25 and text "00:50".
	/// </summary>
	IEnumerator updatePassTimeThread() {
		iNowTime = (int)VideoManager.GetCurrentPosition();
		SliderBar.GetComponent<Slider>().value = (float)iNowTime / iDuration;
		Videotimer.GetComponent<Text>().text = TimeToStr(iNowTime);
		yield return new WaitForSeconds(1.0f);
		bUpdatePassTimeThread = true;
	}

	/// <summary>
	/// Shows the time under the gaze as the ratio raycastPosition.x / raycastPosition.y times the
	/// duration. For example, x 30, y 120 and duration 200 give 0.25 and "00:50". It re-arms every
	/// 0.1 seconds.
	/// </summary>
	IEnumerator updateTargetTimeThread() {
		float seek = GazeInputModule.raycastPosition.x / GazeInputModule.raycastPosition.y;
		int seektime = (int)(iDuration * seek);
		Videotimer.GetComponent<Text>().text = TimeToStr(seektime);
		yield return new WaitForSeconds(0.1f);
		bGazeSliderBarStatus = true;
	}

	/// <summary>
	/// After fGazeDelay, if gaze is still on the slider (Delay2 not cleared by
	/// GazeSliderBar(false)), it stops the elapsed-time loop and enables the seek-time loop; the
	/// close timer is reset either way.
	/// </summary>
	IEnumerator GazeBarDelayThread() {
		yield return new WaitForSeconds(fGazeDelay);
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		if (bGazeSliderBarDelay2) {
			bUpdatePassTimeThread2 = false;
			bUpdatePassTimeThread = false;
			bGazeSliderBarStatus2 = true;
			bGazeSliderBarStatus = true;
		}
	}

	// Update is called once per frame
	void Update() {

		if (ElrevanVideoControlBarEvent.videobarcallback == null){
			UnityEngine.Debug.Log("null viodcallback");
		}

		// Each of the three polling blocks starts its coroutine only when both of its flags and
		// bar visibility are true. It clears the armed flag at once so the next frame does not
		// start a second copy.
		if (bUpdatePassTimeThread && bUpdatePassTimeThread2 && bCanvasBarTrigger) {
			StartCoroutine("updatePassTimeThread");
			bUpdatePassTimeThread = false;
		}

		if (bGazeSliderBarStatus && bGazeSliderBarStatus2 && bCanvasBarTrigger) {
			StartCoroutine("updateTargetTimeThread");
			bGazeSliderBarStatus = false;
		}

		if (bGazeSliderBarDelay && bGazeSliderBarDelay2 && bCanvasBarTrigger) {
			StartCoroutine("GazeBarDelayThread");
			bGazeSliderBarDelay = false;
		}

		// A press toggles the bar only when gaze is on no control, so clicking a control does not
		// also hide the bar. keyEvent is cleared only here, so a stored key code stays pending
		// until that condition holds.
		if (Input.GetButtonDown("Submit") || Input.GetMouseButtonDown(0)
		    || keyEvent == 10 || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			if (GazeInputModule.gazeModeStatic == GazeInputModule.GazeMode.exit || GazeInputModule.gazeTagStatic == "NoGaze") {
				keyEvent = 0;
				Trigger();
			}
		}


		// Compares whole seconds, so reaching the last second ends the scene; fseek keeps this
		// from firing before the first playing frame.
		if ((int)VideoManager.GetDuration() == (int)VideoManager.GetCurrentPosition() && fseek == true) {
			ExitVideoControlBar();
		}

		// Runs once, on the first playing frame. It applies the saved layout, seek time and volume
		// (keeping the current volume if none was saved), then quality. A stored quality of 0
		// means unset, so 3 is stored as the default without calling ChangeQuality.
		if (VideoManager.IsPlaying() && fseek == false) {
			func2d3d(flag2d3d);
			fseek = true;
			VideoManager.SeekTo(PlayerPrefs.GetInt("SeekTime"));

			VideoManager.volume = PlayerPrefs.GetFloat("SetVolume", VideoManager.volume);

			if (PlayerPrefs.GetInt("Setting_Qulity") == 0) {
				PlayerPrefs.SetInt("Setting_Qulity", 3);
			} else {
				int qc = PlayerPrefs.GetInt("Setting_Qulity");
				ElrevanQualityControl qs = elrevanSetting.GetComponent<ElrevanQualityControl>();
				qs.ChangeQuality((ElrevanQualityControl.QUALITY_CHANGE)qc);
			}
		}

		// Auto-hide: when the timeout passes, the timer is extended while gaze is on a control,
		// otherwise the bar is toggled off.
		if (Time.realtimeSinceStartup > fCloseBarTime && bCanvasBarTrigger == true) {
			if (GazeInputModule.gazeTagStatic != "NoGaze") {
				fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
			} else {
				// Setting the flag true first makes Trigger toggle it to false, which hides the
				// bar.
				bCanvasBarTrigger = true; Trigger();
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			ExitVideoControlBar();
		}

		//check show?
		if (!gazePointDisappear.tirggerStatus && bHeadRotationStatus == false) {
			bHeadRotationStatus = true;
			Cardboard.setRecenter();
			HeadOBJ.GetComponent<CardboardHead>().trackPosition = bHeadRotationStatus;
			HeadOBJ.GetComponent<CardboardHead>().trackRotation = bHeadRotationStatus;
		}
		// Exponential moving average of frame time with weight 0.1, used by the debug overlay; for
		// example, 0.020 followed by a 0.010 frame becomes 0.019.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

		// The panel appears only after playback has started and the deadline has passed.
		if (FreetimerEnd < Time.realtimeSinceStartup && fseek && ElrevanDefines.ELREVAN_FREE_VERSION) {
			FreeVersion.SetActive(true);
		}

	}

	/// <summary>
	/// Toggles bar visibility, always ends the seek-time loop and closes the settings panel. When
	/// opening, it refreshes name, duration, time and volume fill, restarts the elapsed-time loop
	/// and resets the close timer.
	/// </summary>
	public void Trigger() {
		bCanvasBarTrigger = !bCanvasBarTrigger;
		CanvasBar.SetActive(bCanvasBarTrigger);
		bGazeSliderBarStatus2 = false;
		bGazeSliderBarStatus = false;

		SettingPanel.SetActive(false);

		if (bCanvasBarTrigger == true) {
			sVideoName = VideoManager.videoPath; //==> string From PlayManager

			// Keeps the text after the last slash, so "movies/clip.mp4" gives "clip.mp4"; with no
			// slash, LastIndexOf returns -1, the index becomes 0 and the whole path is kept.
			int index = sVideoName.LastIndexOf("/") + 1;
			sVideoName = sVideoName.Substring(index);

			iDuration = (int)VideoManager.GetDuration();
			iNowTime = (int)VideoManager.GetCurrentPosition();

			VideoName.GetComponent<Text>().text = sVideoName;
			VideoDuration.GetComponent<Text>().text = TimeToStr(iDuration);
			Videotimer.GetComponent<Text>().text = TimeToStr(iNowTime);

			bUpdatePassTimeThread2 = true;
			bUpdatePassTimeThread = true;
			fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;

			gazePointDisappear.wakeupNow = true;

			volvalue.GetComponent<Image>().fillAmount = VideoManager.volume;
		}
		else {
			bUpdatePassTimeThread2 = false;
			bUpdatePassTimeThread = false;
		}
	}

	/// <summary>
	/// Flips the local play state rather than reading it from the player. Playing resumes the
	/// elapsed-time loop, and pausing stops both loops.
	/// </summary>
	public void PlayPause(GameObject obj) {
		bPlayStatus = !bPlayStatus;
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		if (bPlayStatus) {
			VideoManager.Play();
			PlayPauseButton.GetComponent<RawImage>().texture = tPauseIcon;
			bGazeSliderBarStatus2 = false;
			bGazeSliderBarStatus = false;
			bUpdatePassTimeThread2 = true;
			bUpdatePassTimeThread = true;
		}
		else {
			VideoManager.Pause();
			PlayPauseButton.GetComponent<RawImage>().texture = tPlayIcon;
			bGazeSliderBarStatus2 = false;
			bGazeSliderBarStatus = false;
			bUpdatePassTimeThread2 = false;
			bUpdatePassTimeThread = false;
		}
	}


	public void Stop(GameObject obj) {
		VideoManager.StopAllCoroutines();
		ExitVideoControlBar();
	}

	public void Setup(GameObject obj) {

		SettingPanel.SetActive(true);

	}

	/// <summary>
	/// Toggles head tracking; when turning it off, it zeroes the head's rotation and position so
	/// the view stays fixed. It then clears the lock highlight set by GazeFocus and hides the bar
	/// through the forced Trigger.
	/// </summary>
	public void Lock(GameObject obj) {
		gazePointDisappear.tirggerStatus = true;
		bHeadRotationStatus = !bHeadRotationStatus;
		HeadOBJ.GetComponent<CardboardHead>().trackPosition = bHeadRotationStatus;
		HeadOBJ.GetComponent<CardboardHead>().trackRotation = bHeadRotationStatus;
		if (!bHeadRotationStatus) {
			HeadOBJ.transform.localEulerAngles = new Vector3(0, 0, 0);
			HeadOBJ.transform.localPosition = new Vector3(0, 0, 0);
		}
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		LockOBJ.transform.GetChild(0).gameObject.SetActive(false);
		bCanvasBarTrigger = true;
		Trigger();

	}

	/// <summary>
	/// Formats seconds as zero-padded "MM:SS" without wrapping minutes into hours, so 125 gives
	/// "02:05" and 3725 gives "62:05".
	/// </summary>
	public string TimeToStr(int sec) {

		int[] timeCount = new int[2];
		timeCount[0] = sec;
		string[] timeText = new string[3];

		timeCount[1] = timeCount[0] / 60;
		timeCount[0] %= 60;

		for (int i = 0; i < 2; i++) {
			if (timeCount[i] < 10) {
				timeText[i] = "0" + timeCount[i];
			}
			else {
				timeText[i] = "" + timeCount[i];
			}
		}

		return timeText[1] + ":" + timeText[0];
	}

	/// <summary>
	/// True arms the delayed switch to seek-time display; false cancels it and returns the slider
	/// to elapsed-time updates.
	/// </summary>
	public void GazeSliderBar(bool b) {
		if (b) {
			bGazeSliderBarDelay = true;
			bGazeSliderBarDelay2 = true;
		}
		else {
			bGazeSliderBarDelay2 = false;
			bGazeSliderBarStatus = false;
			bUpdatePassTimeThread = true;
			bUpdatePassTimeThread2 = true;
			bGazeSliderBarStatus2 = false;
		}
	}

	/// <summary>
	/// Seeks to the fraction under the gaze, using the same ratio as updateTargetTimeThread. If the
	/// video is paused, playback resumes before the seek and bPlayStatus flips to match. Afterwards
	/// the elapsed-time loop resumes.
	/// </summary>
	public void SeekTo() {
		float seek = GazeInputModule.raycastPosition.x / GazeInputModule.raycastPosition.y;
		int seektime = (int)(iDuration * seek);
		if (VideoManager.IsPaused()) {
			VideoManager.Play();
			VideoManager.SeekTo(seektime);
			bPlayStatus = !bPlayStatus;
			PlayPauseButton.GetComponent<RawImage>().texture = tPauseIcon;
		}
		else if (VideoManager.IsPlaying()) {
			VideoManager.SeekTo(seektime);
		}
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		bGazeSliderBarStatus2 = false;
		bGazeSliderBarStatus = false;
		bUpdatePassTimeThread2 = true;
		bUpdatePassTimeThread = true;
	}

	/// <summary>
	/// Resetting SetFreeTimerFlag makes the next Start begin a new free-time deadline.
	/// </summary>
	public void ExitVideoControlBar() {

		PlayerPrefs.SetInt("SetFreeTimerFlag", 0);
		VideoManager.Pause();
		Application.LoadLevel("VideoSelect");
	}

	/// <summary>
	/// The PlayPause control swaps between focused and normal play or pause icons depending on
	/// whether the player is playing. Any other control shows its first child while gazed at and
	/// hides it afterwards.
	/// </summary>
	public void GazeFocus(bool b, GameObject obj) {
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		if (obj.name == "PlayPause") {
			if (b) {
				if (VideoManager.IsPlaying()) {
					obj.GetComponent<RawImage>().texture = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PAUSE_F, typeof(Texture2D));
				}
				else {
					obj.GetComponent<RawImage>().texture = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PLAY_F, typeof(Texture2D));
				}
			}
			else {
				if (VideoManager.IsPlaying()) {
					obj.GetComponent<RawImage>().texture = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PAUSE, typeof(Texture2D));
				}
				else {
					obj.GetComponent<RawImage>().texture = (Texture2D)Resources.Load(VIDEO_CONTROLBAR_ICON_PLAY, typeof(Texture2D));
				}
			}
		}
		else {
			if (b) {
				obj.transform.GetChild(0).gameObject.SetActive(true);
			}
			else {
				obj.transform.GetChild(0).gameObject.SetActive(false);
			}


		}
	}

	/// <summary>
	/// Saves position, layout and volume for the next scene's first-play setup, then switches scene
	/// by name; SceneNO records which switch happened (1, 2 or 3). Other scene names get only the
	/// saves.
	/// </summary>
	public void ChangeView() {
		int seektime = (int)VideoManager.GetCurrentPosition();
		PlayerPrefs.SetInt("SeekTime", seektime);
		PlayerPrefs.SetInt("Set2D3D", (int)flag2d3d);
		PlayerPrefs.SetFloat("SetVolume", VideoManager.volume);
		if (Application.loadedLevelName == "CinemaPlay") {
			Application.LoadLevel("NonoPlay");
			PlayerPrefs.SetInt("SceneNO", 1);
		}
		else if (Application.loadedLevelName == "RomPlayer") {
			Application.LoadLevel("NonoPlay");
			PlayerPrefs.SetInt("SceneNO", 2);
		}
		else if (Application.loadedLevelName == "NonoPlay") {
			Application.LoadLevel("CinemaPlay");
			PlayerPrefs.SetInt("SceneNO", 3);
		}
	}

	/// <summary>
	/// Cycles the layout by incrementing the enum; func2d3d wraps any unhandled value back to NONE.
	/// </summary>
	public void Change2D3D() {
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		flag2d3d += 1;
		func2d3d(flag2d3d);
	}
	/// <summary>
	/// Applies a layout to the 2D/3D control and sets the button's normal and highlighted sprites;
	/// an unhandled mode resets flag2d3d to NONE so cycling restarts.
	/// </summary>
	public void func2d3d(Elrevan2D3DCoontrol.MODE3D mode) {

		if (mode == Elrevan2D3DCoontrol.MODE3D.NONE) {
			elrevanSetting.GetComponent<Elrevan2D3DCoontrol>().Changeto3D(Elrevan2D3DCoontrol.MODE3D.NONE);

			button2D3D.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_2D);
			SpriteState ss = new SpriteState();
			ss.highlightedSprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_2D_F);
			button2D3D.GetComponent<Button>().spriteState = ss;
		}
		else if (mode == Elrevan2D3DCoontrol.MODE3D.LR) {
			elrevanSetting.GetComponent<Elrevan2D3DCoontrol>().Changeto3D(Elrevan2D3DCoontrol.MODE3D.LR);

			button2D3D.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_3DLR);
			SpriteState ss = new SpriteState();
			ss.highlightedSprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_3DLR_F);
			button2D3D.GetComponent<Button>().spriteState = ss;
		}
		else if (mode == Elrevan2D3DCoontrol.MODE3D.TB) {
			elrevanSetting.GetComponent<Elrevan2D3DCoontrol>().Changeto3D(Elrevan2D3DCoontrol.MODE3D.TB);

			button2D3D.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_3DTB);
			SpriteState ss = new SpriteState();
			ss.highlightedSprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_3DTB_F);
			button2D3D.GetComponent<Button>().spriteState = ss;
		}
		else {
			flag2d3d = Elrevan2D3DCoontrol.MODE3D.NONE;
			elrevanSetting.GetComponent<Elrevan2D3DCoontrol>().Changeto3D(Elrevan2D3DCoontrol.MODE3D.NONE);

			button2D3D.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_2D);
			SpriteState ss = new SpriteState();
			ss.highlightedSprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_2D_F);
			button2D3D.GetComponent<Button>().spriteState = ss;
		}
	}

	/// <summary>
	/// Adds a step to the volume and clamps it to 0..1, unmuting first so the step applies to the
	/// restored volume. A result below 0.04 counts as muted, with volumeBeforeMute set to 0 so a
	/// later unmute stays silent; for example, 0.05 minus 0.05 gives 0 and mutes. The result is
	/// saved for scene switches.
	/// </summary>
	public void VolChange(float vol) {
		if(mute==true) {
			ClickMute();
		}
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		vol = VideoManager.volume + vol;
		vol = Mathf.Clamp01(vol);
		VideoManager.volume = vol;
		volvalue.GetComponent<Image>().fillAmount = VideoManager.volume;

		PlayerPrefs.SetFloat("SetVolume", VideoManager.volume);

		if(VideoManager.volume<0.04f) {
			volIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_MUTE_SMALL);
			volumeBeforeMute = 0;
			mute = true;
		}
		else {
			volIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_VOLUME_SMALL);
			mute = false;
		}
	}

	private float volumeBeforeMute;

	private bool mute;

	public GameObject volIcon;

	public void ClickSettingExit() {
		SettingPanel.SetActive(false);
	}

	/// <summary>
	/// Applied now and stored, so the first-play setup in Update reapplies it after a scene change.
	/// </summary>
	public void ClickSettingQulity(int qulity) {
		ElrevanQualityControl qs = elrevanSetting.GetComponent<ElrevanQualityControl>();
		qs.ChangeQuality((ElrevanQualityControl.QUALITY_CHANGE)qulity);

		PlayerPrefs.SetInt("Setting_Qulity", qulity);

	}

	/// <summary>
	/// Muting stores the current volume and sets it to 0; unmuting restores the stored value. The
	/// saved SetVolume pref is not written here.
	/// </summary>
	public void ClickMute() {
		fCloseBarTime = Time.realtimeSinceStartup + closeBarTimer;
		mute = !mute;
		if (mute) {
			volIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_MUTE_SMALL);
			volumeBeforeMute = VideoManager.volume;
			VideoManager.volume = 0f;
			volvalue.GetComponent<Image>().fillAmount = VideoManager.volume;
		}
		else {
			volIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>(VIDEO_CONTROLBAR_ICON_VOLUME_SMALL);
			VideoManager.volume = volumeBeforeMute;
			volvalue.GetComponent<Image>().fillAmount = VideoManager.volume;
		}
	}

	/// <summary>
	/// When ELREVAN_DEBUG is on, draws the smoothed frame time, FPS and stereo screen scale.
	/// </summary>
	void OnGUI() {

		if (ElrevanDefines.ELREVAN_DEBUG) {
			GUIStyle style = new GUIStyle();
			style.fontSize = 50;
			style.normal.textColor = Color.white;
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(new Rect(50, 50, 200, 50), text, style);
			GUI.Label(new Rect(50, 100, 200, 50), Cardboard.SDK.StereoScreenScale.ToString(), style);

		}

		// Captures key codes for Update, since key events are delivered through Event.current
		// during OnGUI.
		Event e = Event.current;
		if (e != null && e.type == EventType.KeyDown && e.isKey) {
			keyEvent = (int)e.keyCode;
		}
	}

	void OnDestroy() {

	}
}
