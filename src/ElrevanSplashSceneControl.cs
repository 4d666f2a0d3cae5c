/*
 * Loads the VideoSelect scene in the background while holding its activation. The button shows
 * load progress and reads OK when loading is ready, and clicking it then lets the scene switch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ElrevanSplashSceneControl : MonoBehaviour
{
    AsyncOperation asyncOp;
    public GameObject button;
    string buttonText;
    float progress;
    // Use this for initialization
    void Start() {
        Debug.Log("SplashSceneControl Start");
        asyncOp = SceneManager.LoadSceneAsync("VideoSelect");
        // While activation is held, Unity stops progress at 0.9, which is why 0.9 marks ready
        // here.
        asyncOp.allowSceneActivation = false;
    }

    public void ClickButton()
    {
        if (asyncOp.progress >= 0.9f)
        {
            asyncOp.allowSceneActivation = true;
        }
        else
            return;
    }
    // Update is called once per frame
    void Update () {

        if (asyncOp.progress < 0.9f)
        {
            progress = asyncOp.progress * 100;
            // For example, progress 0.456 gives 45.6, which is floored to 45 and shown as
            // Loading...(45 % ).
            progress = Mathf.Floor(progress);
            buttonText = "Loading...(" + progress + " % )";
        }
        else
        {
            buttonText = "OK";
        }
        button.transform.GetChild(0).GetComponent<Text>().text = buttonText;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
