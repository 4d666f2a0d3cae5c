using UnityEngine;

/// <summary>
/// Video Player UI control 
/// Controlbar Setting( down control bar )
/// </summary>
public interface IElrevanVideoControlBar {

	//Controlbar Setting
	void Trigger();
	/// <summary>
	/// Button handlers receive the pressed GameObject.
	/// </summary>
	void PlayPause(GameObject obj);
	void Stop(GameObject obj);
	void Setup(GameObject obj);
	void Lock(GameObject obj);
	void GazeSliderBar(bool b);
	/// <summary>
	/// Takes no int, unlike the GazeFocus in IElrevanVideoControl.
	/// </summary>
	void GazeFocus(bool b,GameObject obj);
	void SeekTo ();
	// Select mode
	void ChangeView();
	// Mute sample
	void VolChange(float vol);
	//change 2d  or 3d
	void Change2D3D();

	//setting page
	void ClickSettingExit();
	/// <summary>
	/// Quality is passed as an int level.
	/// </summary>
	void ClickSettingQulity(int qulity);
	void ClickMute();
}
