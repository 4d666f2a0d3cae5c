using UnityEngine;

/// <summary>
/// Photo Select UI control
/// </summary>
/// 
public interface ISelectControl {
	// page
	void ClickFolderPage(int page);
	/// <summary>
	/// Folder and photo lists are paged separately by page number.
	/// </summary>
	void ClickPhotoPage (int page);
	//click
	void ClickFolderIn(int folderposition);
	void ClickFolderOut ();
	void ClickPhoto (int photoposition);
	//change photo right two buttom
	void ClickPhotoShowR ();
	void ClickPhotoShowL ();
	void ClickRotation ();
	/// <summary>
	/// Zoom takes a float scale rather than a step.
	/// </summary>
	void ClickZoom (float scale);
	void ClickButtBack ();
	//auto play
	void ClickSlideShow ();
	void ClickViewMode ();
	/// <summary>
	/// Slide show interval is a float.
	/// </summary>
	void ClickSlideShowTime(float iTime);
	void ClickViewModeMode(int mode);
	void ClickRecenter();


	
}
