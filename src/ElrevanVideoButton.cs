/*
 * Acts as the UI event target on the video-menu buttons: it forwards clicks and gaze events to
 * whatever control is registered in the static videocallback, and it swaps arrow textures on gaze.
 * The static path arrays and page number are shared with ElrevanVideoControl, which rewrites them
 * on each page change and reads them back when a video is picked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElrevanVideoButton : MonoBehaviour
{
	/// <summary>
	/// Set by ElrevanVideoControl.OnEnable and cleared in OnDisable; any call while it is null throws.
	/// </summary>
	static public IElrevanVideoControl videocallback;
	/// <summary>
	/// Holds one path per slot on the current page, six slots in all. pageUpdate replaces the whole
	/// array, and empty slots hold the string "Null".
	/// </summary>
	static public string[] videoPaths  = new string[6];
	static public string[] previousPageVideoPaths  = new string[6];
	static public string[] currentPageVideoPaths  = new string[6];
	static public int previousPage;
	/// <summary>
	/// A 1-based page number, written by the control's init and PageButton. StartVideo saves it to
	/// PlayerPrefs.
	/// </summary>
	static public int currentPage;
	Texture2D prevGazeIn;
	Texture2D prevGazeOut;
	Texture2D nextGazeIn;
	Texture2D nextGazeOut;

	private ElrevanVideoButton ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Until Start has run, the gaze methods below would assign null textures.
		prevGazeIn = (Texture2D)Resources.Load ("icon/icon_arrow_l_f", typeof(Texture2D));
		prevGazeOut = (Texture2D)Resources.Load ("icon/icon_arrow_l", typeof(Texture2D));
		nextGazeIn = (Texture2D)Resources.Load ("icon/icon_arrow_r_f", typeof(Texture2D));
		nextGazeOut = (Texture2D)Resources.Load ("icon/icon_arrow_r", typeof(Texture2D));
	}

	public void OnClickVideo (int i)
	{
		// i is the slot from 0 to 5. The path is read at click time, so it reflects the page most
		// recently published by pageUpdate.
		string filepath = videoPaths [i];
		videocallback.StartVideo (filepath);
		

	}

	public void OnClickPage (int i)
	{
		videocallback.PageButton (i);
	}

	/// <summary>
	/// b is true when gaze enters and false when it leaves; it selects the focused or the plain
	/// left-arrow texture.
	/// </summary>
	public void GazeClickPrev (bool b)
	{
		if (b) {
			this.gameObject.GetComponent<RawImage> ().texture = prevGazeIn;
		} else {
			this.gameObject.GetComponent<RawImage> ().texture = prevGazeOut;
		}
	}

	public void GazeClickNext (bool b)
	{
		if (b) {
			this.gameObject.GetComponent<RawImage> ().texture = nextGazeIn; 
		} else {
			this.gameObject.GetComponent<RawImage> ().texture = nextGazeOut; 
		}
	}

	public void GazeVideo (bool b)
	{
		// Child 1 is the gaze highlight; child 0 is the title text, as used by ElrevanVideoControl.
		this.gameObject.transform.GetChild (1).gameObject.SetActive (b);
	}

	/// <summary>
	/// i follows the GazeFocus scheme in ElrevanVideoControl: 0–5 are video slots, 6 is the
	/// previous arrow, and higher values are the next arrow.
	/// </summary>
	public void GazeFocusAtIn (int i)
	{
		videocallback.GazeFocus (i, true, this.gameObject);
	}
	
	public void GazeFocusAtOut (int i)
	{
		videocallback.GazeFocus (i, false, this.gameObject);
	}

	public void Click2d3dSetting(int i){
		videocallback.Click2d3dSetting(i);
	}
	public void ClickTaggle(){
		// Reads the Toggle on this same GameObject. ClickToggle stores its state as 1 or 0.
		videocallback.ClickToggle (this.gameObject.GetComponent<Toggle> ().isOn);
	}
	
}
