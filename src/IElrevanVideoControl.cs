using UnityEngine;

/// <summary>
/// Video Player UI control 
/// All control Setting
/// </summary>

public interface IElrevanVideoControl
{

	void StartVideo (string path);
	void PageButton (int i);
	/// <summary>
	/// Unlike the control bar's GazeFocus, this one also takes an int.
	/// </summary>
	void GazeFocus(int i,bool b,GameObject obj);
	//Setting page 
	void Click2d3dSetting(int i);
	void ClickToggle(bool b);


}
