/*
 * Sets the Cardboard stereo screen scale between 0.6 and 1, using fixed presets, single 0.01
 * steps, or an automatic mode driven by a smoothed frame rate. Auto mode resets the scale to 1,
 * and then Update repeatedly starts AutoQualityUpdate. Each run waits FrameScanTime, compares fps
 * with AutoFramRate, steps the scale and requests the next run. An fps just below the target
 * instead triggers a five-frame check that picks a slow or fast next scan. Every change refreshes
 * the StereoController, and both the presets and the lower limit end auto mode.
 */
using UnityEngine;
using System.Collections;

public class ElrevanQualityControl : MonoBehaviour {
    public enum QUALITY_CHANGE
    {
        QUALITY_UP,
        QUALITY_DOWN,
        QUALITY_STANDARD,
        QUALITY_SMOOTH,
        QUALITY_SPEED,
        QUALITY_AUTO,
    }
    /// <summary>
    /// Smoothed frame time, shared by the fps checks in Update, AutoQualityUpdate and OnGUI.
    /// </summary>
    float deltaTime;
    bool CountFPSflag = false;
    float CountFPS;
    int CountNumber;
    bool AutoQualityUpdateFlag;
    bool AutoQualityUpdateStart;
    public float AutoFramRate = 45; //最小FPS值
    public float FrameScanTime=0.6f; //掃描秒數
    float FastScanTime = 0.3f;
    float SlowScanTime = 60f;
    // Use this for initialization
    void Start () {
        // Replaces any inspector value with the fast interval; choosing Auto later sets it to 0.6.
        FrameScanTime = FastScanTime;
    }
	
	// Update is called once per frame
	void Update () {
        if (ElrevanDefines.ELREVAN_DEBUG)
        {
            //向下調整
            if (Input.GetKeyDown("-"))
            {
                ChangeQuality(QUALITY_CHANGE.QUALITY_DOWN);
            }
            //向上調整
            if (Input.GetKeyDown("="))
            {
                ChangeQuality(QUALITY_CHANGE.QUALITY_UP);
            }
            //恢復標準
            if (Input.GetKeyDown("/"))
            {
                ChangeQuality(QUALITY_CHANGE.QUALITY_STANDARD);
            }
            //調整流暢度
            if (Input.GetKeyDown("."))
            {
                ChangeQuality(QUALITY_CHANGE.QUALITY_SMOOTH);
            }
            //調整速度
            if (Input.GetKeyDown(","))
            {
                ChangeQuality(QUALITY_CHANGE.QUALITY_SPEED);
            }
        }

        // For example, an average of 0.020 s and a 0.030 s frame give 0.021 s, about 47.6 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        // Sums fps minus the target over five Updates. At target 45, five frames of 44 give -5 and
        // choose the 60 s interval, while five frames of 43.5 give -7.5 and keep 0.3 s. Either
        // way, a new scan is then requested.
        if (CountFPSflag == true)
        {
            float fps = 1.0f / deltaTime;
            
            CountFPS += (fps- AutoFramRate);
            CountNumber += 1;
            if (CountNumber >= 5)
            {
                if (CountFPS >= -5f)
                {
                    FrameScanTime = SlowScanTime;
                }
                else
                {
                    FrameScanTime = FastScanTime;
                }
                CountFPSflag = false;
                AutoQualityUpdateStart = true;
            }
        }
        
        // Clearing the start flag right after the call gives one coroutine per request.
        if (AutoQualityUpdateFlag == true && AutoQualityUpdateStart)
        {
            
            StartCoroutine("AutoQualityUpdate");

            AutoQualityUpdateStart = false;
        }

    }

    IEnumerator AutoQualityUpdate()
    {
 
        yield return new WaitForSeconds(FrameScanTime);
        
        // If auto mode was turned off during the wait, the scan does nothing and the loop ends.
        if (AutoQualityUpdateFlag == true)
        {
            
            float fps = 1.0f / deltaTime;
            
            if (fps > AutoFramRate)
            {
                // The exact comparison works because stepping up clamps to exactly 1f. At full
                // scale the next scan waits 60 s.
                if (Cardboard.SDK.StereoScreenScale == 1) //如果已經標準了就不檢查了
                {
                    FrameScanTime = SlowScanTime;
                }
                else
                {
                    FrameScanTime = FastScanTime;
                    ChangeQuality(QUALITY_CHANGE.QUALITY_UP);
                }
                AutoQualityUpdateStart = true;
            }
            else if( fps >= (AutoFramRate-1))
            {
                // With target 45, an fps from 44 to 45 inclusive hands over to the five-frame
                // check in Update.
                CountNumber = 0;
                CountFPS = 0;
                CountFPSflag = true;
            }
            else
            {
                FrameScanTime = FastScanTime;
                ChangeQuality(QUALITY_CHANGE.QUALITY_DOWN);
                AutoQualityUpdateStart = true;
            }
        }
        
    }

    public void ChangeQuality(QUALITY_CHANGE change)
    {
        if (change == QUALITY_CHANGE.QUALITY_UP)
        {
            // Clamped at 1: for example, 0.995 + 0.01 = 1.005 becomes 1.
            Cardboard.SDK.StereoScreenScale = ((Cardboard.SDK.StereoScreenScale + 0.01f) > 1) ? 1f : Cardboard.SDK.StereoScreenScale + 0.01f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (change == QUALITY_CHANGE.QUALITY_DOWN)
        {
            Cardboard.SDK.StereoScreenScale = ((Cardboard.SDK.StereoScreenScale - 0.01f) < 0.6) ? 0.6f : Cardboard.SDK.StereoScreenScale - 0.01f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();

            // Reaching the 0.6 floor turns auto mode off; for example, 0.61 - 0.01 clamps to 0.6.
            // Otherwise a step down leaves the auto flag as it is.
            if (Cardboard.SDK.StereoScreenScale < 0.61f)
            {
                AutoQualityUpdateFlag = false;
            }
        }
        else if (change == QUALITY_CHANGE.QUALITY_STANDARD)
        {
            AutoQualityUpdateFlag = false;
            Cardboard.SDK.StereoScreenScale = 1f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (change == QUALITY_CHANGE.QUALITY_SMOOTH)
        {
            AutoQualityUpdateFlag = false;
            Cardboard.SDK.StereoScreenScale = 0.8f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (change == QUALITY_CHANGE.QUALITY_SPEED)
        {
            AutoQualityUpdateFlag = false;
            Cardboard.SDK.StereoScreenScale = 0.6f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
        }
        else if (change == QUALITY_CHANGE.QUALITY_AUTO)
        {
            Cardboard.SDK.StereoScreenScale = 1f;
            GameObject.FindObjectOfType<StereoController>().UpdateStereoValues();
            // Auto restarts from full scale with a 0.6 s first scan, and Update starts the
            // coroutine on its next frame.
            FrameScanTime = 0.6f;
            CountFPS = 0;
            // A scan still waiting or counting from an earlier Auto ends, so only one loop runs.
            StopCoroutine("AutoQualityUpdate");
            CountFPSflag = false;
            AutoQualityUpdateFlag = true;
            AutoQualityUpdateStart = true;
        }
    }

    void OnGUI()
    {
        ////顯示FPS
        bool debug = false;

        if (debug)
        {
            GUIStyle style = new GUIStyle();

            style.fontSize = 50;
            style.normal.textColor = Color.white;

            float fps = 1.0f / deltaTime;
            float msec = deltaTime * 1000.0f;

            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(new Rect(50, 50, 200, 50), text, style);
            GUI.Label(new Rect(50, 100, 200, 50), Cardboard.SDK.StereoScreenScale.ToString(), style);
        }
    }
}
