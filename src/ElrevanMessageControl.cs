/*
 * Shows a message bar and hides it again after a delay, clearing its text on hide. Call SetMessage
 * before ShowMessageBar(true), which refuses to show an empty text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElrevanMessageControl : MonoBehaviour
{	
	public GameObject messageBar;

	private float timeMsgShow;
	public bool autoHide = true;
	public float autoHideSecond = 3;

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( !messageBar.activeSelf )
			return;

		// Real time is unaffected by Time.timeScale. For example, shown at 10.0 s with
		// autoHideSecond 3, the bar hides on the first frame after 13.0 s.
		if( autoHide && (Time.realtimeSinceStartup - timeMsgShow) > autoHideSecond )
		{
			ShowMessageBar(false);
		}

	}

	public void SetMessage(string message)
	{
		messageBar.GetComponentInChildren<Text>().text = message;
	}

	public void ShowMessageBar(bool show)
	{
		if(show)
		{
			// skip "empty" messages!
			if( string.IsNullOrEmpty( messageBar.GetComponentInChildren<Text>().text ) )
				return;

			messageBar.SetActive(true);
			if( autoHide )
			{
				timeMsgShow = Time.realtimeSinceStartup;
				Debug.Log ( timeMsgShow );
			}
		}
		else
		{
			messageBar.SetActive(false);
			// The bar now has empty text, so it stays hidden until SetMessage supplies new text.
			messageBar.GetComponentInChildren<Text>().text = null;
		}
	}

}
