/*
 * Handles the rating dialog and quit controls. Escape quits. The Sure, Remind Later and No Thanks
 * buttons each hide the dialog if it is assigned, store ShowRating in PlayerPrefs and quit. Only
 * Sure sets openUrl, so OnApplicationQuit opens the store page just for that choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElrevanRatingControl : MonoBehaviour {

    bool openUrl = false;
    public GameObject ratingDialog;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    void OnApplicationQuit()
    {
        if (openUrl)
            Application.OpenURL("market://details?id=com.zalvonia.vr.vugallery");
    }
    public void ClickSureButton()
    {
        Debug.Log("click sure!");
        if (ratingDialog != null)
        {
            ratingDialog.SetActive(false);
        }
        if (!openUrl)
            openUrl = true;
        // Sure and No Thanks store 1, while Remind Later stores 0.
        PlayerPrefs.SetInt("ShowRating", 1);
        Application.Quit();
    }
    public void ClickRemindLaterButton()
    {
        Debug.Log("click sure!");
        if (ratingDialog != null)
        {
            ratingDialog.SetActive(false);
        }
        PlayerPrefs.SetInt("ShowRating", 0);
        Application.Quit();
    }

    public void ClickNoThanksButton()
    {
        Debug.Log("click no thanks");
        if (ratingDialog != null)
        {
            ratingDialog.SetActive(false);
        }
        PlayerPrefs.SetInt("ShowRating", 1);
        Application.Quit();
    }
    public void ClickRestartButton()
    {
        Debug.Log("ClickRestartButton!");
    }
    public void ClickQuitButton()
    {
        Debug.Log("ClickQuitButton");
        Application.Quit();
    }
}
