/*
 * Shows a smoothed frame-time and FPS label, reloads the player on a new touch or the L key,
 * toggles the label with U, and quits on Escape.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public monoflow.MPMP player;

	bool GuiEnable = true;

	int frameCount = 100;
	int lastTouchCount = 0;
	GUIStyle gs = new GUIStyle();
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () {


		// Counts down from 100 to 10, then stays at -1.
		if(frameCount==10)
		{
			frameCount=-1;
		}
		else if(frameCount>0 && frameCount<=200)
		{
			frameCount--;
		}
		else
		{
			
		}

		
		
		// Exponential average with weight 0.1, so the label changes smoothly rather than jumping
		// with every frame.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		if (Input.GetKeyDown("u"))
		{
			GuiEnable = !GuiEnable;
		}

		// A touch reloads the player once, on the frame it begins.
		if ((Input.touchCount > 0 && lastTouchCount == 0) || Input.GetKeyDown(KeyCode.L))
		{
			player.Load();

		}
		lastTouchCount = Input.touchCount;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void OnGUI()
	{
		if (GuiEnable)
		{
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			
			gs.fontSize = 22;
			gs.normal.textColor = Color.white;
			GUI.Label(new Rect(50, 50, 200, 50), text, gs);
			
			text = string.Format("Resolution = {0:0.} X {1:0.}", Screen.width, Screen.height);

		}
	}
}
