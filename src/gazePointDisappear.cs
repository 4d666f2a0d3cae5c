using UnityEngine;

/// <summary>
/// Gaze pointer state shared with the video control bar: the lock's trigger status and the bar's wake-up.
/// </summary>
public class gazePointDisappear : MonoBehaviour {
	public static bool tirggerStatus;
	public static bool wakeupNow;
}
