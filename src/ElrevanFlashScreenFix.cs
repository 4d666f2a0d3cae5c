/*
 * Waits a few frames, then switches Cardboard distortion correction to the Unity method, refreshes
 * the StereoController and destroys its own GameObject.
 */
using UnityEngine;

public class ElrevanFlashScreenFix : MonoBehaviour {

    int frameCount;

	// Use this for initialization*
	void Start () {
        frameCount = 0;
	}
	
    // Update is called once per frame
    void Update() {
        // The check runs before the increment, so it matches on the sixth Update; the counter
        // stops at 10.
        if (frameCount == 5)
        {
            Cardboard.SDK.DistortionCorrection = Cardboard.DistortionCorrectionMethod.Unity;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
            Debug.Log("UpdateStereoValues");
            DestroyObject(gameObject);
        }
        if (frameCount >= 0 && frameCount < 10)
            frameCount++;
    }
}
