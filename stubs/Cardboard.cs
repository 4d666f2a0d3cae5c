// Stand-in for the Cardboard headset SDK (Cardboard, CardboardHead, CardboardEye, StereoController,
// GazeInputModule). The headset, its sensors and its stereo renderer are not here: the values are kept
// for the scripts to read, and the host's gaze command sets what GazeInputModule reports.
using UnityEngine;

public class Cardboard {
	public enum DistortionCorrectionMethod {
		None, Native, Unity
	}

	public static Cardboard SDK { get; internal set; } = new Cardboard();

	public float StereoScreenScale = 1;
	public DistortionCorrectionMethod DistortionCorrection = DistortionCorrectionMethod.Native;

	/// <summary>Turns every CardboardHead back to straight ahead.</summary>
	public void Recenter() {
		foreach (GameObject go in Host.objects.ToArray()) {
			if (go.GetComponent<CardboardHead>() != null) go.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
	}

	public static void setRecenter() {
		SDK.Recenter();
	}
}

public class CardboardHead : MonoBehaviour {
	public bool trackPosition = true;
	public bool trackRotation = true;
}

public class CardboardEye : MonoBehaviour {
	public LayerMask toggleCullingMask;
}

public class StereoController : MonoBehaviour {
	/// <summary>No renderer here, so there is nothing to recompute.</summary>
	public void UpdateStereoValues() {
	}
}

public class GazeInputModule : MonoBehaviour {
	public enum GazeMode {
		enter, exit
	}

	/// <summary>x is the gazed point along the slider, y its length.</summary>
	public static Vector2 raycastPosition;
	public static GazeMode gazeModeStatic = GazeMode.exit;
	/// <summary>The gazed object's tag; "NoGaze" while nothing is gazed at.</summary>
	public static string gazeTagStatic = "NoGaze";

	/// <summary>Nothing gazed at: so it starts, and so it is once a scene's objects are gone.</summary>
	internal static void Clear() {
		raycastPosition = new Vector2(0, 0);
		gazeModeStatic = GazeMode.exit;
		gazeTagStatic = "NoGaze";
	}
}
