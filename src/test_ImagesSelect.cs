/*
 * Loads thumbnails for the device's images and shows them in a grid of RawImage cells under
 * imagesPlan. Start gets the current Android activity, passes it to a Java helper, has the helper
 * prepare and return the image paths, resets the counters and timer, and then launches RUNGAMEGO.
 * The other coroutines are alternative loaders. They read the same path array and share the
 * counters and timer. Some load files through WWW, some ask the helper for thumbnails, and one
 * reads embedded EXIF thumbnails. Loaders that fill more images than there are cells wrap around
 * and destroy the texture they replace.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

using System.IO;

using ExifLib;

public class test_ImagesSelect : MonoBehaviour {

	/// <summary>
	/// Static, so every instance of this component shares one helper object, created on first use
	/// by GetJavaObject.
	/// </summary>
	private static AndroidJavaObject javaObj = null;
	private AndroidJavaObject activityContext;
	/// <summary>
	/// showPIC1 and showPIC2 fill these six cells by index, so all six must be assigned.
	/// </summary>
	public GameObject[] imagesfile = new GameObject[6];
	public GameObject imagesPlan;
	/// <summary>
	/// Filled once in Start and read by every loader; showPIC2 reads paths 8 to 13, so it needs at
	/// least 14 paths.
	/// </summary>
	string[] ImagesPathString;

	private float TimeStart;
	private float TimeEnd;

	bool StopFlag = false;
	int totalThumbPic = 0;
	int totalNoThumbPic = 0;

	private AndroidJavaObject GetJavaObject () {
		if (javaObj == null) {
			javaObj = new AndroidJavaObject ("com.torvitor.test_bitmap.texture");

		}
		return javaObj;
	}


	// Use this for initialization
	void Start () 
	{
		//android mylibrary
		using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			activityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		// The context is set before proProcessImagesPath and getImagesPath are called, so the
		// helper has it when it collects the paths.
		GetJavaObject().Call("setContext", new object[] { activityContext}); 
		GetJavaObject().Call("proProcessImagesPath");
		ImagesPathString = GetJavaObject().Call<string[]> ("getImagesPath");
		Debug.Log ("Images Number : " + ImagesPathString.Length);

		totalThumbPic = 0;
		totalNoThumbPic = 0;
		// The timer starts just before the coroutine, so the logged time covers the whole load
		// loop.
		TimeStart = Time.realtimeSinceStartup;
		StartCoroutine ("RUNGAMEGO");
	}


	/// <summary>
	/// Run the 6 images from Path
	/// </summary>
	/// <returns>The pic1.</returns>
	IEnumerator showPIC1() 
	{
		for (int i = 0; i < 6; i++) {
			WWW loadpic = new WWW("file://"+ ImagesPathString[i]);
			// Waits until the file is read before its texture is taken, and the request is
			// disposed once the texture is assigned.
			yield return loadpic;
			imagesfile[i].GetComponent<RawImage> ().texture = loadpic.texture;
			loadpic.Dispose();
		}
	}

	/// <summary>
	/// Run the 6 images from Java
	/// </summary>
	/// <returns>The pic2.</returns>
	IEnumerator showPIC2() 
	{
		for (int i = 0; i < 6; i++) {
			// The offset of 8 makes the six cells show images 8 to 13 rather than 0 to 5.
			byte[] result = GetJavaObject().Call<byte[]>("getImagesThumbnail", ImagesPathString[i+8]);
			// An empty array means no thumbnail, and the cell keeps its previous texture.
			if (result.Length != 0) {
				Texture2D tex = new Texture2D (100, 100);
				tex.LoadImage (result);
				imagesfile [i].GetComponent<RawImage> ().texture = tex;
				Debug.Log("showPIC2 GET !!!! ");
			} else {
				Debug.Log("showPIC2 Can't Get Thumbnail ");
			}
			// Yielding once per image spreads the Java calls over frames instead of blocking one
			// frame.
			yield return true;
		}
	}

	/// <summary>
	/// Photo loader for the first 20 images
	/// </summary>
	/// <returns>The show1.</returns>
	IEnumerator showPIC3() 
	{
		// Needs at least 20 paths and 20 children under imagesPlan.
		for (int i = 0; i < 20; i++) {
			byte[] result = GetJavaObject().Call<byte[]>("getImagesThumbnail", ImagesPathString[i]);
			if (result.Length != 0) {
				Texture2D tex = new Texture2D (100, 100);
				tex.LoadImage (result);
				imagesPlan.transform.GetChild (i).GetComponent<RawImage> ().texture = tex;
				Debug.Log("showPIC2 GET !!!! ");
			} else {
				Debug.Log("showPIC2 Can't Get Thumbnail ");
			}
			yield return true;
		}
	}

	IEnumerator RUNGAME1() 
	{
		for (int i = 0; i < ImagesPathString.Length; i++) {
			// Unlike RUNGAMEGO, this loop has no cap and calls the helper for every path.
			byte[] result = GetJavaObject().Call<byte[]>("imageThumbTest", ImagesPathString[i]);
			if (result.Length != 0) {
				Texture2D tex = new Texture2D (100, 100);
				tex.LoadImage (result);
				// Wraps into 30 cells, so image 45 lands in cell 15 and replaces image 15, whose
				// texture is destroyed.
				if (i >= 30) {
					Destroy (imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture);
				}
				imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture = tex;
				totalThumbPic ++;
			} else {
				totalNoThumbPic ++;
			}
			yield return true;
		}
		TimeEnd = Time.realtimeSinceStartup;
		Debug.Log("RUN GAME1");
		Debug.Log ("Images Number : " + ImagesPathString.Length);
		Debug.Log ("totalThumbPic : " + totalThumbPic);
		Debug.Log ("totalNoThumbPic : " + totalNoThumbPic);
		Debug.Log ("GAME STOP !! : " + (TimeEnd-TimeStart));
	}

	/// <summary>
	/// Load thumpnail from images file
	/// </summary>
	/// <returns>The game2.</returns>
	IEnumerator RUNGAME2() 
	{	
		for (int i = 0; i < ImagesPathString.Length; i++) {

			FileInfo imagefi = new FileInfo(ImagesPathString[i]);
			// A file without valid JPEG data, or without an embedded thumbnail, only raises
			// totalNoThumbPic.
			JpegInfo jpi = ExifReader.ReadJpeg(imagefi);
			if(jpi.IsValid)
			{
				Texture2D tex = new Texture2D (100, 100);
				if(jpi.ThumbnailData!=null)
				{
					tex.LoadImage (jpi.ThumbnailData);
					totalThumbPic ++;
					if (i >= 30) {
						Destroy (imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture);
					}
					imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture = tex;
				}
				else
				{
					totalNoThumbPic +=1;
				}
			}
			else
			{					
				totalNoThumbPic +=1;
			}
			yield return true;
		}
		TimeEnd = Time.realtimeSinceStartup;
		Debug.Log("RUN GAME2");
		Debug.Log ("Images Number : " + ImagesPathString.Length);
		Debug.Log ("totalThumbPic : " + totalThumbPic);
		Debug.Log ("totalNoThumbPic : " + totalNoThumbPic);
		Debug.Log ("GAME STOP !! : " + (TimeEnd-TimeStart));

		// Counters and timer are reset after logging, so a following run is measured from here.
		totalThumbPic = 0;
		totalNoThumbPic = 0;
		TimeStart = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// MakeImage thumbnail
	/// </summary>
	/// <returns>The game3.</returns>
	IEnumerator RUNGAME3() 
	{
		for (int i = 0; i < ImagesPathString.Length; i++) {
			WWW loadpic = new WWW("file://"+ ImagesPathString[i]);
			yield return loadpic;
			// The texture arrives at the file's full size before it is shrunk below.
			Texture2D tex = loadpic.texture;
			loadpic.Dispose();
			// Resize leaves the pixels undefined, so the image is sampled down to 100x100 first and
			// set back after; Apply uploads the changed texture before it is shown.
			Color[] pixels = new Color[100 * 100];
			for (int p = 0; p < pixels.Length; p++) {
				pixels[p] = tex.GetPixelBilinear((p % 100 + 0.5f) / 100, (p / 100 + 0.5f) / 100);
			}
			// If Resize fails, the texture is not shown and the cell keeps its old one.
			if (tex.Resize(100, 100)) {
				tex.SetPixels(pixels);
				tex.Apply();
				Debug.Log ("resize");
				if (i >= 30) {
					Destroy (imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture);
				}
				imagesPlan.transform.GetChild (i % 30).GetComponent<RawImage> ().texture = tex;
			} else {
				Debug.Log ("no resize");
			}
		}
		TimeEnd = Time.realtimeSinceStartup;
		Debug.Log("RUN GAME2");
		Debug.Log ("Images Number : " + ImagesPathString.Length);
		Debug.Log ("GAME STOP !! : " + (TimeEnd-TimeStart));

		totalThumbPic = 0;
		totalNoThumbPic = 0;
		TimeStart = Time.realtimeSinceStartup;
	}

	IEnumerator RUNGAMEGO() 
	{
		// At most 100 images are loaded. For example, with 250 paths the loop stops at i = 99,
		// which lands in cell 99 % 24 = 3.
		for (int i = 0; i < 100 && i < ImagesPathString.Length; i++) {
			byte[] result = GetJavaObject ().Call<byte[]> ("imageThumbTest", ImagesPathString [i]);
			if (result.Length != 0) {
				Texture2D tex = new Texture2D (100, 100);
				tex.LoadImage (result);
				// Needs at least 24 children under imagesPlan; image 30 shows in cell 6, and the
				// texture of image 6 that it replaces is destroyed.
				if (i >= 24) {
					Destroy (imagesPlan.transform.GetChild (i % 24).GetComponent<RawImage> ().texture);
				}
				imagesPlan.transform.GetChild (i % 24).GetComponent<RawImage> ().texture = tex;
				totalThumbPic++;
			} else {
				totalNoThumbPic++;
			}
			yield return true;
		}
		TimeEnd = Time.realtimeSinceStartup;
		Debug.Log ("RUN GAME1");
		Debug.Log ("Images Number : " + ImagesPathString.Length);
		Debug.Log ("totalThumbPic : " + totalThumbPic);
		Debug.Log ("totalNoThumbPic : " + totalNoThumbPic);
		Debug.Log ("GAME STOP !! : " + (TimeEnd - TimeStart));
	}

	// Update is called once per frame
	void Update () {
		
	}
}
