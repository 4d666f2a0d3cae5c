/*
 * Help overlay that hides SelectControl's photo control bar on start. ClickRecneter recenters the
 * Cardboard view, shows the recenter button and photo bar again, and deactivates the overlay.
 * ControlObj must carry a SelectControl.
 */
using UnityEngine;

public class ElrevanCanvasForHelpInfo : MonoBehaviour {
    public GameObject ControlObj;
    // Use this for initialization
    void Start () {
        ControlObj.GetComponent<SelectControl>().photoControlBar.SetActive(false);
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void ClickRecneter()
    {
        Cardboard.SDK.Recenter();
        ControlObj.GetComponent<SelectControl>().bottomBtn_recenter.SetActive(true);
        ControlObj.GetComponent<SelectControl>().photoControlBar.SetActive(true);
        gameObject.SetActive(false);    
    }
}
