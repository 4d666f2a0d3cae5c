/*
 * Each frame while control is on, reads the head's Euler angles and, for the mode last passed to
 * SelectMode, shows or hides the gaze point's renderer and places or hides the recenter button,
 * slide control or sphere control. In PhotoShow it also watches a small central window. Entering
 * that window starts MoveCenter, which moves centerScale along local z toward -2.3, and leaving it
 * starts MoveCenterBack toward 0. The flags centerOnce and centerBackOnce let each coroutine start
 * once per entry or exit, and let Update abort a move that is still running. ContorlStop freezes
 * all of this and leaves the gaze point visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ElrevanGazePointControl : MonoBehaviour {
    
    private bool bControl = true;
    

    public GameObject headObj;
    public GameObject gazePointObj;
    public GameObject SlideControlObj;
    public GameObject SphereControlObj;

    private MeshRenderer gazePointObjMeshRenderer;
    public GameObject centerScale;
    public GameObject recenterBtn;
    public bool centerOnce = true;
    public bool centerBackOnce = true;
    float centerScaleSize = 1.1f;
    /// <summary>
    /// Holds the enum's zero value until SelectMode is called.
    /// </summary>
    SelectControl.SHOWMODE setmode;
    /// <summary>
    /// Lets sphereControlShow place the sphere control only on the first frame the head is inside
    /// its pitch band; sphereControHide resets it.
    /// </summary>
    bool sphereFlagOnce = false;
    public bool recenterBtnFlagOnce = false;
    // Use this for initialization
    void Start () {
        // Cached once here; the show and hide helpers use it, so they rely on Start having run.
        gazePointObjMeshRenderer = gazePointObj.GetComponent<MeshRenderer>(); 
    }
	
	// Update is called once per frame
	void Update () {
        if (bControl)
        {
            switch (setmode)
            {
                case SelectControl.SHOWMODE.FolderShow:
                case SelectControl.SHOWMODE.ThumbnailShow:
                    // Unity reports these angles from 0 to 360, so the two ranges form one band
                    // from 19 degrees below zero (341) to 23 above it. For example, 350 counts as
                    // inside.
                    if ((headObj.transform.localEulerAngles.x >= 0 && headObj.transform.localEulerAngles.x <= 23) || (headObj.transform.localEulerAngles.x >= 341 && headObj.transform.localEulerAngles.x <= 360))
                    {
                        // Yaw must be within 27 degrees of 0. Inside, the gaze point shows;
                        // outside, it hides. The recenter button is hidden in both cases.
                        if ((headObj.transform.localEulerAngles.y >= 0 && headObj.transform.localEulerAngles.y <= 27) || (headObj.transform.localEulerAngles.y >= 333 && headObj.transform.localEulerAngles.y <= 360))
                        {
                            gazePointObjShow();
                            recenterBtnControlHide();
                        }
                        else
                        {
                            gazePointObjHide();
                            recenterBtnControlHide();
                        }
                    }
                    else
                    {
                        // Outside the level band, a pitch strictly between 48 and 69 shows the
                        // gaze point and puts the recenter button in front of the current yaw. Any
                        // other pitch hides both.
                        if(headObj.transform.localEulerAngles.x > 48 && headObj.transform.localEulerAngles.x < 69)
                        {
                            gazePointObjShow();
                            recenterBtnControlShow();
                        }
                        else
                        {
                            gazePointObjHide();
                            recenterBtnControlHide();
                        }
                    }

                    break;
                // Uses the same bands as above, but the yaw window is 30 degrees each side, and
                // inside it the recenter button is left as it was.
                case SelectControl.SHOWMODE.PhotoShow:
                    if ((headObj.transform.localEulerAngles.x >= 0 && headObj.transform.localEulerAngles.x <= 23) || (headObj.transform.localEulerAngles.x >= 341 && headObj.transform.localEulerAngles.x <= 360))
                    {
                        if ((headObj.transform.localEulerAngles.y >= 0 && headObj.transform.localEulerAngles.y <= 30) || (headObj.transform.localEulerAngles.y >= 330 && headObj.transform.localEulerAngles.y <= 360))
                        {
                            gazePointObjShow();
                        }
                        else
                        {
                            gazePointObjHide();
                            recenterBtnControlHide();
                        }
                    }
                    else
                    {
                        if (headObj.transform.localEulerAngles.x > 48 && headObj.transform.localEulerAngles.x < 69)
                        {
                            gazePointObjShow();
                            recenterBtnControlShow();
                        }
                        else
                        {
                            gazePointObjHide();
                            recenterBtnControlHide();
                        }
                    }

                    // A tighter window (pitch -19 to +13, yaw within 16 degrees) sits inside the
                    // one above. This hide runs after the earlier show in the same frame, so the
                    // gaze point stays hidden while looking at the centre.
                    if ((headObj.transform.localEulerAngles.x >= 0 && headObj.transform.localEulerAngles.x <= 13) || (headObj.transform.localEulerAngles.x >= 341 && headObj.transform.localEulerAngles.x <= 360))
                    {
                        if ((headObj.transform.localEulerAngles.y >= 0 && headObj.transform.localEulerAngles.y <= 16) || (headObj.transform.localEulerAngles.y >= 344 && headObj.transform.localEulerAngles.y <= 360))
                        {
                            gazePointObjHide();
                        }
                    }

                    // Inside the window, centerBackOnce is cleared every frame, which stops a
                    // running MoveCenterBack. MoveCenter starts only when centerOnce was false,
                    // that is, on entry after the gaze was outside. Both flags start true, so a
                    // first frame already inside starts nothing.
                    if ((headObj.transform.localEulerAngles.x >= 0 && headObj.transform.localEulerAngles.x <= 13) || (headObj.transform.localEulerAngles.x >= 341 && headObj.transform.localEulerAngles.x <= 360))
                    {
                        if ((headObj.transform.localEulerAngles.y >= 0 && headObj.transform.localEulerAngles.y <= 16) || (headObj.transform.localEulerAngles.y >= 344 && headObj.transform.localEulerAngles.y <= 360))
                        {
                            {
                                centerBackOnce = false;
                                if (!centerOnce)
                                {
                                    centerOnce = true;
                                    StartCoroutine("MoveCenter");
                                }
                            }
                        }
                        else
                        {
                            // Outside the window, centerOnce is cleared, which stops a running
                            // MoveCenter, and MoveCenterBack starts once per exit.
                            centerOnce = false;

                            if (!centerBackOnce)
                            {
                                centerBackOnce = true;
                                StartCoroutine("MoveCenterBack");
                            }
                        }
                    }
                    else
                    {
                        centerOnce = false;

                        if (!centerBackOnce)
                        {
                            centerBackOnce = true;
                            StartCoroutine("MoveCenterBack");
                        }
                    }
                    break;
                case SelectControl.SHOWMODE.SlideShow:
                    if (headObj.transform.localEulerAngles.x >= 32 && headObj.transform.localEulerAngles.x <= 110)
                    {
                        SlideControlObj.SetActive(true);
                        gazePointObjShow();
                    }
                    else
                    {
                        SlideControlObj.SetActive(false);
                        gazePointObjHide();
                    }
                    break;
                case SelectControl.SHOWMODE.SphereShow:
                    // This mode uses world eulerAngles rather than local ones, with pitch strictly
                    // between 43 and 60.
                    if (headObj.transform.eulerAngles.x > 43 && headObj.transform.eulerAngles.x < 60)
                    {
                        sphereControlShow();
                        gazePointObjShow();
                    }
                    else
                    {
                        sphereControHide();
                        gazePointObjHide();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    IEnumerator MoveCenter()
    {
        // Stopping MoveCenterBack by name first keeps the two coroutines from moving z in opposite
        // directions at once.
        StopCoroutine("MoveCenterBack");
        float size =centerScale.transform.localPosition.z;
        // Steps z down by 0.25 every 0.03 s and sets only values at or above -2.3. Starting from
        // 0, it sets 0, -0.25 and so on down to -2.25: ten values in about 0.3 s.
        while (size >= -2.3f)
        {
            centerScale.transform.localPosition = new Vector3(centerScale.transform.localPosition.x, centerScale.transform.localPosition.y, size);
            // Update clears centerOnce when the gaze leaves, and the move then stops where it is.
            if (centerOnce == false)
            {
                centerBackOnce = false;
                yield break;
            }

            yield return new WaitForSeconds(0.03f);
            size -= 0.25f;
        }
        // Clearing centerBackOnce on completion means the next exit, seeing it false, starts
        // MoveCenterBack.
        centerBackOnce = false;
    
    }

    IEnumerator MoveCenterBack()
    {
        StopCoroutine("MoveCenter");
        float size = centerScale.transform.localPosition.z;
        // Steps z up by 0.15 every 0.02 s while z is at most 0; from -2.25 this takes about 15
        // steps. Re-entering the window clears centerBackOnce and ends it early.
        while (size <= 0)
        {
            centerScale.transform.localPosition = new Vector3(centerScale.transform.localPosition.x, centerScale.transform.localPosition.y, size);

            if (centerBackOnce == false)
            {
                centerOnce = false;
                yield break;
            }

            yield return new WaitForSeconds(0.02f);
            size += 0.15f;
        }
        centerOnce = false;

    }

    void gazePointObjHide()
    {
        gazePointObjMeshRenderer.enabled = false;
    }
    void gazePointObjShow()
    {
        gazePointObjMeshRenderer.enabled = true;
    }
    void sphereControlShow()
    {
        if (sphereFlagOnce == false)
        {
            sphereFlagOnce = true;
            SphereControlObj.transform.localEulerAngles = new Vector3(35, headObj.transform.localEulerAngles.y, 0);
            // Places the control 2.5 units out along the head's yaw and 3 units below, tilted 35
            // degrees. The yaw is converted to radians, so yaw 90 gives (2.5, -3, 0) and yaw 0
            // gives (0, -3, 2.5).
            SphereControlObj.transform.localPosition = new Vector3(Mathf.Sin(headObj.transform.localEulerAngles.y / 180 * Mathf.PI) * 2.5f, -3f, Mathf.Cos(headObj.transform.localEulerAngles.y / 180 * Mathf.PI) * 2.5f);
            SphereControlObj.SetActive(sphereFlagOnce);
        }
    }

    public void sphereControHide()
    {
        sphereFlagOnce = false;
        SphereControlObj.SetActive(sphereFlagOnce);
    }

    /// <summary>
    /// Unlike sphereControlShow, this has no once-check. Called every frame, it keeps the button at
    /// the current yaw, at radius 4, 6.5 units down and tilted 50 degrees.
    /// </summary>
    void recenterBtnControlShow()
    {
        recenterBtnFlagOnce = true;
        recenterBtn.transform.localEulerAngles = new Vector3(50, headObj.transform.localEulerAngles.y, 0);
        recenterBtn.transform.localPosition = new Vector3(Mathf.Sin(headObj.transform.localEulerAngles.y / 180 * Mathf.PI) * 4f, -6.5f, Mathf.Cos(headObj.transform.localEulerAngles.y / 180 * Mathf.PI) * 4f);   
        recenterBtn.SetActive(recenterBtnFlagOnce);
    }

    public void recenterBtnControlHide()
    {
        recenterBtnFlagOnce = false;
        recenterBtn.SetActive(recenterBtnFlagOnce);
    }

    bool gazePointObjStatus()
    {
        return gazePointObjMeshRenderer.enabled;
    }
    public void SelectMode(SelectControl.SHOWMODE mode)
    {
        setmode = mode;
    }
    public void ContorlStart()
    {
        bControl = true;
    }
    public void ContorlStop()
    {
        // The gaze point is left visible, and the other controls keep whatever state they last
        // had.
        bControl = false;
        gazePointObjShow();
    }
}
