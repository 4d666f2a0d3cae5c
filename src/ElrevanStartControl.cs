/*
 * Loads the next scene in the background with activation held back, and meanwhile shows a note
 * page, then a start image, then an icon. Which of these shows comes from a build flag and the
 * device orientation. Start, Update and ClickSkip share startImageShow and timeStartImageHide.
 * Once the start image is hidden, by turning the device landscape-left or by a skip click, Update
 * waits just over one second of real time before letting the scene activate.
 */
using UnityEngine;

public class ElrevanStartControl : MonoBehaviour
{
	
	public GameObject startImage;
	public GameObject iconImage;
	public GameObject iconImageForHead;
	public GameObject notePage;
	
	/// <summary>
	/// Escape quits only while this is true, and the activation countdown in Update runs only once
	/// it is false.
	/// </summary>
	private bool startImageShow = true;
	/// <summary>
	/// Starts true, so the first Start takes the note-page branch. ClickNotePageSkip clears it, and
	/// only then does Update react to the orientation.
	/// </summary>
	private bool notePageShow = true;
	private bool landScapeLeft;
	/// <summary>
	/// Real time at which the start image was hidden. Update allows activation once more than one
	/// second has passed since then.
	/// </summary>
	private float timeStartImageHide;
	private AsyncOperation asyncOp;
	private float timeStartLoadLevel;
	private bool startLoadLevel =false;
	// Use this for initialization
	void Start ()
	{

		// Loading begins before any page is shown. LoadLevelLastPart depends on asyncOp having
		// been set here.
		StartLoadLevel ();
		
		if (!ElrevanDefines.ELREVAN_FOR_ALLINONE_HEAD) {
				if (notePageShow) {
					notePage.SetActive (true);
				} else if (Input.deviceOrientation != DeviceOrientation.LandscapeLeft) {
					startImage.SetActive (true);
					landScapeLeft = false;
					startImageShow = true;
				} else {
					iconImage.SetActive (true);
					startImage.SetActive (false);
					landScapeLeft = true;
					startImageShow = false;
					timeStartImageHide = Time.realtimeSinceStartup;
				}
		} else {
			iconImageForHead.SetActive (true);
			// The head build skips every page and lets the scene activate as soon as loading
			// finishes.
			LoadLevelLastPart (); 
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The landScapeLeft guard makes this fire only on the first landscape-left frame after the
		// note page is gone.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && !notePageShow && !landScapeLeft) {

			landScapeLeft = true;
			if (startImage != null) {
				startImageShow = false;
				timeStartImageHide = Time.realtimeSinceStartup;
				iconImage.SetActive (true);
				startImage.SetActive (false);
			}
		}
		// Example: if the image is hidden at 3.2 s, activation is allowed on the first frame after
		// 4.2 s, and is set again each frame until the scene switches.
		if(!startImageShow && Time.realtimeSinceStartup - timeStartImageHide > 1){
			LoadLevelLastPart();
		}
		if (Input.GetKeyDown (KeyCode.Escape) && startImageShow) {
			Application.Quit ();
		}
	}

	public void ClickSkip ()
	{
		landScapeLeft = true;
		startImageShow = false;
		timeStartImageHide = Time.realtimeSinceStartup;
		iconImage.SetActive (true);
		startImage.SetActive (false);
	}

	void StartLoadLevel ()
	{
		asyncOp = Application.LoadLevelAsync ("Virtual_Art_Space_test");
		// Holding activation keeps the loaded scene waiting until LoadLevelLastPart flips this
		// flag.
		asyncOp.allowSceneActivation = false;
		startLoadLevel = true;
		timeStartLoadLevel = Time.realtimeSinceStartup;
	}

	public void LoadLevelLastPart ()
	{
		Debug.Log ("---------- LoadLevelLastPart");
		asyncOp.allowSceneActivation = true;
	}

	public void ClickNotePageSkip ()
	{
		notePage.SetActive (false);
		startImage.SetActive (true);
		notePageShow = false;
	}
	/// <summary>
	/// Index 1 or 2 opens one of two fixed store URLs; any other value does nothing.
	/// </summary>
	public void ClickAppIcon (int index)
	{
		if (index == 1) {
			Application.OpenURL ("market://details?id=com.zalvonia.vr.pro.vucinema");
		} else if(index == 2) {
			Application.OpenURL ("market://details?id=com.zalvonia.vr.vucinemafree");
		}
	}
}
