/*
 * Forwards UI and gaze events from each control to the static videobarcallback, which
 * ElrevanVideoControlBar sets while enabled. Every forwarder depends on that receiver being set.
 * Two static gaze flags, shared by all instances and reset in each Start, let a gaze target toggle
 * the bar.
 */
using UnityEngine;

public class ElrevanVideoControlBarEvent : MonoBehaviour {
	public static IElrevanVideoControlBar videobarcallback;
	GameObject focus;

	public static bool bGazeToggle;
	public static bool bGazeLeft;

	void OnEnable() {

	}

	void OnDisable() {

	}

	// Use this for initialization
	void Start() {
		bGazeToggle = true;
		bGazeLeft = false;
	}

	// Update is called once per frame
	void Update() {

	}

	public void ClickTrigger() {
		videobarcallback.Trigger();
	}

	public void ClickPlayPause() {
		videobarcallback.PlayPause(this.gameObject);
	}

	public void ClikcStop() {
		videobarcallback.Stop(this.gameObject);
	}

	public void ClickSetup() {
		videobarcallback.Setup(this.gameObject);
	}

	public void ClickLock() {
		Debug.Log("ClickLock");
		videobarcallback.Lock(this.gameObject);
	}

	public void GazeIn(bool b) {
		videobarcallback.GazeFocus(b, this.gameObject);
	}

	public void GazeOut() {
		
	}

	public void GazeSliderBar(bool b) {
		videobarcallback.GazeSliderBar(b);
	}
	public void SliderBarSeek() {
		videobarcallback.SeekTo();
	}

	/// <summary>
	/// Triggers on every second call, since the toggle starts true and is flipped before the test.
	/// </summary>
	public void videoManagerGaze() {
		bGazeToggle = !bGazeToggle;
		if (bGazeToggle) {
			ClickTrigger();
		}
	}

	/// <summary>
	/// Toggles the bar only when gaze returns after having left, then clears the flag.
	/// </summary>
	public void videoManagerGazeIn() {
		if (bGazeLeft) ClickTrigger();
		bGazeLeft = false;
	}
	public void videoManagerGazeOut() {
		bGazeLeft = true;
	}

	public void changeView() {
		videobarcallback.ChangeView();
	}
	/// <summary>
	/// Sends steps of 0.05 to VolChange, which clamps the result to 0..1.
	/// </summary>
	public void volup() {
		videobarcallback.VolChange(0.05f);
	}
	public void voldown() {
		videobarcallback.VolChange(-0.05f);
	}

	public void view2d3d() {
		videobarcallback.Change2D3D();
	}

	public void ClickSettingExit() {
		videobarcallback.ClickSettingExit();
	}

	public void ClickSettingQulity(int qulity) {
		videobarcallback.ClickSettingQulity(qulity);
	}

	public void ClickMute() {
		videobarcallback.ClickMute();
	}

}
