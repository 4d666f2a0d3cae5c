using UnityEngine;

/// <summary>
/// Photo view control: the view modes that the gaze pointer follows, and the photo bar and recenter
/// button that the help canvas shows.
/// </summary>
public class SelectControl : MonoBehaviour {
	public enum SHOWMODE {
		FolderShow,
		ThumbnailShow,
		PhotoShow,
		SlideShow,
		SphereShow
	}

	public GameObject photoControlBar;
	public GameObject bottomBtn_recenter;
}
