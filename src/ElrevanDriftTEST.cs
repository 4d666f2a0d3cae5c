/*
 * On-screen sensor readout. Start enables the gyroscope, Update smooths the frame time, and OnGUI
 * draws the frame time and fps, the Cardboard stereo screen scale, accelerometer x, y, z and
 * gyroscope rotation rate x, y, z as large white labels stacked down the left side.
 */
using UnityEngine;

public class ElrevanDriftTEST : MonoBehaviour
{
    // Use this for initialization
    float deltaTime=0.0f;
    public GameObject headobj;
    void Start () {
        Input.gyro.enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
        // Moves the average 10% toward each new frame time. For example, an average of 0.020 s
        // (20.0 ms, 50 fps) and a 0.030 s frame give 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
    void OnGUI()
    {
        GUIStyle style = new GUIStyle();

        style.fontSize = 50;
        style.normal.textColor = Color.white;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(new Rect(50, 50, 200, 50), text, style);
        GUI.Label(new Rect(50, 100, 200, 50), Cardboard.SDK.StereoScreenScale.ToString(), style);

        GUI.Label(new Rect(50, 200, 200, 50), Input.acceleration.x.ToString(), style);
        GUI.Label(new Rect(50, 250, 200, 50), Input.acceleration.y.ToString(), style);
        GUI.Label(new Rect(50, 300, 200, 50), Input.acceleration.z.ToString(), style);

        GUI.Label(new Rect(50, 350, 200, 50), Input.gyro.rotationRate.x.ToString(), style);
        GUI.Label(new Rect(50, 400, 200, 50), Input.gyro.rotationRate.y.ToString(), style);
        GUI.Label(new Rect(50, 450, 200, 50), Input.gyro.rotationRate.z.ToString(), style);
    }
}
