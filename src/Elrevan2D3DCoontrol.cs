/*
 * Switches the display between one 2D screen and two 3D screen layouts. It activates exactly one
 * of three screen objects, sets crossed layer masks on the two CardboardEye components for 3D or
 * clears them for 2D, and records the choice in ElrevanDefines.ELREVAN_3D. It then asks the
 * scene's StereoController to update its stereo values. When ELREVAN_DEBUG is set, keys 2, 3 and 4
 * call the same switch.
 */
using UnityEngine;

public class Elrevan2D3DCoontrol : MonoBehaviour {
    /// <summary>
    /// Values are explicit, and NONE is 0, so a default MODE3D means 2D.
    /// </summary>
    public enum MODE3D
    {
        NONE = 0,
        LR = 1,
        TB =2,
    }
    public GameObject  screen2D;
    public GameObject  screen3DLR;
    public GameObject screen3DTB;
    public GameObject leftEye;
    public GameObject rightEye;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (ElrevanDefines.ELREVAN_DEBUG)
        {
            if (Input.GetKeyDown("3"))
            {
                Changeto3D(MODE3D.LR);
            }
            if (Input.GetKeyDown("2"))
            {
                Changeto3D(MODE3D.NONE);
            }
            if (Input.GetKeyDown("4"))
            {
                Changeto3D(MODE3D.TB);
            }
            if (Input.GetKeyDown("5"))
            {
            }
            if (Input.GetKeyDown("6"))
            {
                // Key 6 only sets the crossed eye masks, without changing the active screen or the
                // ELREVAN_3D flag.
                leftEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("RightScreen");
                rightEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("LeftScreen");
                
            }
        }
    }

    /// <summary>
    /// Each branch turns off the two unwanted screens before activating the chosen one, so exactly
    /// one of the three is active afterwards. A StereoController must exist in the scene, because
    /// FindObjectOfType returns null otherwise.
    /// </summary>
    public void Changeto3D(MODE3D mode)
    {
        if (mode == MODE3D.LR)
        {
            screen2D.SetActive(false);
            screen3DTB.SetActive(false);
            // The left eye gets the RightScreen mask and the right eye the LeftScreen mask, and
            // the TB branch uses the same crossing.
            leftEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("RightScreen");
            rightEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("LeftScreen");
            screen3DLR.SetActive(true);
            ElrevanDefines.ELREVAN_3D = true;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (mode == MODE3D.NONE)
        {
            screen3DLR.SetActive(false);
            screen3DTB.SetActive(false);
            // A mask of 0 selects no layers.
            leftEye.GetComponent<CardboardEye>().toggleCullingMask = 0;
            rightEye.GetComponent<CardboardEye>().toggleCullingMask = 0;
            screen2D.SetActive(true);
            ElrevanDefines.ELREVAN_3D = false;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (mode == MODE3D.TB)
        {
            screen2D.SetActive(false);
            screen3DLR.SetActive(false);
            leftEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("RightScreen");
            rightEye.GetComponent<CardboardEye>().toggleCullingMask = LayerMask.GetMask("LeftScreen");
            screen3DTB.SetActive(true);
            ElrevanDefines.ELREVAN_3D = true;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
    }
}
