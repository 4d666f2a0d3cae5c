/*
 * Shows a paged picker of device videos and routes the chosen one to playback. init asks an
 * Android Java helper for every video path, VideoPageList cuts the list into pages of six, and
 * pageUpdate publishes the current page into ElrevanVideoButton.videoPaths. pageUpdate also sets
 * the slot titles and starts a thread that fetches thumbnails over JNI. Texture work from that
 * thread is handed back to the main thread through Loom and dropped if the page array has since
 * been replaced. Buttons reach this object through the static callback it registers in OnEnable,
 * and picking a video stores the path and page in PlayerPrefs before loading the playback scene.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using UnityEngine.UI;

public class ElrevanVideoControl : MonoBehaviour ,IElrevanVideoControl
{
	public GameObject canvasDrew;
	public GameObject Message2D3D;
	public GameObject[] videoSelects=new GameObject[6]; 
	public GameObject prevPage;
	public GameObject nextPage;
	public GameObject totalPage;
	public GameObject VideoManager;
	public GameObject CamOBJ;
	public string[] testt=new string[6];
	private AndroidJavaObject activityContext;
	private VideoPageList videoPageList;
	private int currentSelectIndex;
	private bool bGuiEn;
	/// <summary>
	/// Created lazily by GetJavaObject and shared by every instance. ThumbnailThread.Job reads this
	/// field directly rather than through GetJavaObject.
	/// </summary>
	private static AndroidJavaObject javaObj = null;
	public bool puased;
	private string[] testtt=new string[4];
	private GUIStyle gs = new GUIStyle();
	Texture2D prevGazeIn;
	Texture2D prevGazeOut;
	Texture2D nextGazeIn;
	Texture2D nextGazeOut;
	Texture2D iconLoading;
	Texture2D noPreview;
	bool bStartLoad;
	Texture2D currentPageThumbnail;
	Texture2D[] pageThumbnail;
	private int iIndex;

	/// <summary>
	/// Written only by ThumbnailThread.Job, at indices 0–5.
	/// </summary>
	private static byte[][] thumbnails = new byte[18][];
	private static ThumbnailProgress thumbnailProgress=new ThumbnailProgress ();
	private static GameObject[] thumbnailSlots=new GameObject[6];

	private ElrevanVideoControl ()
	{
	}

	private AndroidJavaObject GetJavaObject ()
	{
		if (javaObj == null) {
			javaObj = new AndroidJavaObject ("com.torvitor.test_bitmap.texture");
		}
		return javaObj;
	}


	
	/// <summary>
	/// A coroutine variant that titles each slot and fetches its thumbnail on the main thread,
	/// yielding one frame per slot so the work is spread over six frames.
	/// </summary>
	private IEnumerator loadcurrentThumbnail ()
	{
		for (int i=0; i<6; i++) {
			if (ElrevanVideoButton.videoPaths [i] != "Null") {
				int strindex = ElrevanVideoButton.videoPaths [i].LastIndexOf ("/") + 1;
				int strlength = ElrevanVideoButton.videoPaths [i].Length - strindex;
				int controllength = 14;
				string replaceStr;
				// Names longer than 14 characters are cut to their first 12 characters plus "...".
				if (strlength > controllength) {
					replaceStr = ElrevanVideoButton.videoPaths [i].Substring (strindex, controllength - 2) + "...";
				} else {
					replaceStr = ElrevanVideoButton.videoPaths [i].Substring	(strindex);
				}
				videoSelects [i].transform.GetChild (0).GetComponent<Text> ().text = replaceStr;
				Texture2D tex = new Texture2D (100, 100);
				byte[] result = GetJavaObject().Call<byte[]> ("getVideoThumbnail", new object[]{ElrevanVideoButton.videoPaths [i]});
				// An empty array from the helper means no thumbnail, so the no-preview icon is
				// shown.
				if (result.Length != 0) {
					tex.LoadImage (result);
					videoSelects [i].GetComponent<RawImage> ().texture = tex;
				} else {
					videoSelects [i].GetComponent<RawImage> ().texture = noPreview;
					Debug.Log ("Result thumbnail is NULL");
				}
				videoSelects [i].SetActive (true);
			}else{
				videoSelects[i].SetActive(false);
			}
			yield return 0;
				
		}
	}
	ThumbnailThread thumbnailThread;
	/// <summary>
	/// Progress flags and index written by ThumbnailThread.Job.
	/// </summary>
	public class ThumbnailProgress{
		public bool pageOneOver;
		public bool allOver;
		public int index;
		public int reserved;
		public ThumbnailProgress(){
		pageOneOver=false;
		allOver=false;
		index=0;
		reserved=0;
		}
	}
	public class ThreadFlag{
		public bool run;
	}
	/// <summary>
	/// Runs Job on its own Thread. Stop sets both events and then blocks in Join until Job returns.
	/// </summary>
	public class ThumbnailThread{
		private Thread _thread;
		ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
		ManualResetEvent _pauseEvent = new ManualResetEvent(true);
		public string[] path;
		public ThumbnailThread(string[] str  ,GameObject[] obj){

			path=str;
			// Overwrites the static thumbnailSlots array shared by all instances.
			thumbnailSlots=obj;
		}


		public void Job()
		{
			// Java calls from a thread Unity did not create need that thread attached to the JVM;
			// it is detached after the loop.
			AndroidJNI.AttachCurrentThread ();
			for(int i=0;i<6;i++){
				byte[] result = javaObj.Call<byte[]> ("getVideoThumbnail", new object[]{path[i]});
				Texture2D tex = new Texture2D (100, 100);
				// LoadImage returns false when the bytes do not decode to an image, and the slot's
				// texture is then left unchanged.
				if (tex.LoadImage (result)) {
					thumbnailSlots[i].GetComponent<RawImage>().texture =  tex;
					Debug.Log("videoSelects result Load Good :"+ i);
				}else {
					Debug.Log("videoSelects result Load Fail :"+ i);
				}
				thumbnails[i]=result;
				thumbnailProgress.index=i;
				thumbnailProgress.pageOneOver = true;
			}
			thumbnailProgress.pageOneOver=true;
			AndroidJNI.DetachCurrentThread ();
		}

		public void Start()
		{
			_thread = new Thread(Job);
			_thread.Start();
			Debug.Log("Thread started running");
		}
		public void Pause()
		{
			_pauseEvent.Reset(); 
			Debug.Log("Thread paused");
		}
		public void Resume()
		{
			_pauseEvent.Set();
			Debug.Log("Thread resuming ");
		}
		public void Stop()
		{
			_shutdownEvent.Set();	//stop the working
			Debug.Log("Thread Stopped ");
			_pauseEvent.Set();		//stop the pause
			_thread.Join();
		}
	}
	/// <summary>
	/// When set, the next loop iteration clears it and ends the load.
	/// </summary>
	private bool stopFlag;
	public void loadcurrentThumbnailThreadTEST(){
		// Captures the array reference. Because getlist builds a new array on every call, a
		// reference mismatch means pageUpdate has run since this load began.
		string[] paths = ElrevanVideoButton.videoPaths;
		for (int i=0; i<6; i++) {
			if (stopFlag) {
				stopFlag=false;	//clean flag and stop
				break;
			}
			if (paths != ElrevanVideoButton.videoPaths) {
				break;	//a page change since this load began ends it
			}
			if (paths [i] != "Null") {

				// Attach and detach surround each call, so this thread is attached only while the
				// Java helper runs.
				AndroidJNI.AttachCurrentThread();
				byte[] result = GetJavaObject().Call<byte[]> ("getVideoThumbnail", new object[]{paths [i]});
				AndroidJNI.DetachCurrentThread();
				
				if (result.Length != 0) {
					// Textures and UI can be touched only on the main thread, so the result is
					// passed back through Loom; a result for a page no longer shown is dropped.
					Loom.DispatchToMainThread(() => {
						if (paths != ElrevanVideoButton.videoPaths) return;
						Texture2D tex = new Texture2D (100, 100);
						tex.LoadImage (result);
						videoSelects [i].GetComponent<RawImage> ().texture = tex;
						return;
					},true,true);

				} else {
					Loom.DispatchToMainThread(() => {
						if (paths != ElrevanVideoButton.videoPaths) return;
						videoSelects [i].GetComponent<RawImage> ().texture = noPreview ;
						return;
					},true,true);
			
				}
			}

		}
	}

	/// <summary>
	/// The most recently enabled instance receives all button callbacks.
	/// </summary>
	void OnEnable(){
		ElrevanVideoButton.videocallback = this;
		}

	void OnDisable(){
		// The check keeps an older instance being disabled from clearing a newer instance's
		// registration.
		if(ElrevanVideoButton.videocallback==this){
		ElrevanVideoButton.videocallback = null;
		}
	}



	/// <summary>
	/// Runs on every Start, including the one OnApplicationPause triggers on resume, so the video
	/// list is queried again and the view returns to page 1.
	/// </summary>
	void init ()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			activityContext = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		GetJavaObject().Call ("setContext", activityContext);
		GetJavaObject().Call ("proProcessVideoPath");
		string[] videostring = GetJavaObject().Call<string[]> ("getVideoPath");
		videoPageList = new VideoPageList (videostring);
		prevGazeIn = (Texture2D)Resources.Load ("icon/icon_arrow_l_f", typeof(Texture2D));
		prevGazeOut = (Texture2D)Resources.Load ("icon/icon_arrow_l", typeof(Texture2D));
		nextGazeIn = (Texture2D)Resources.Load ("icon/icon_arrow_r_f", typeof(Texture2D));
		nextGazeOut = (Texture2D)Resources.Load ("icon/icon_arrow_r", typeof(Texture2D));
		iconLoading = (Texture2D)Resources.Load ("icon/icon_loading", typeof(Texture2D));
		noPreview = (Texture2D)Resources.Load ("icon/icon_no_preview", typeof(Texture2D));
		// With no videos, both arrows are hidden, the counter reads 0 / 0, and pageUpdate is not
		// called.
		if (videoPageList.totalpage == 0) {
			nextPage.SetActive (false);
			prevPage.SetActive (false);
			// Child 0 of totalPage is the current-page text and child 2 is the total.
			totalPage.transform.GetChild (0).GetComponent<Text> ().text ="0";
			totalPage.transform.GetChild (2).GetComponent<Text> ().text ="0";
		} else {
			ElrevanVideoButton.currentPage = 1;
			if (ElrevanVideoButton.currentPage == 0) {
				ElrevanVideoButton.currentPage = 1;
			}
			if (ElrevanVideoButton.currentPage == 1) {
				prevPage.SetActive (false);
			}
			
			nextPage.SetActive (true);
			// With exactly one page, both arrows stay hidden.
			if (videoPageList.totalpage == 1) {
				nextPage.SetActive (false);
			}
			
			totalPage.transform.GetChild (0).GetComponent<Text> ().text = ElrevanVideoButton.currentPage.ToString ();
			totalPage.transform.GetChild (2).GetComponent<Text> ().text = videoPageList.totalpage.ToString ();
			pageUpdate ();

		}
		
	}

	void Start ()
	{
		puased=false;
		init ();
		
	}
	
	void Update ()
	{	
		//PC
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Arrow keys map to PageButton(0) for previous and PageButton(1) for next.
			Application.Quit ();
		} else if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			PageButton (0);
		} else if (Input.GetKeyDown (KeyCode.RightArrow)) {
			PageButton (1);
		}


		
	}
	
	/// <summary>
	/// Indices 0–5 toggle a slot's highlight child, 6 swaps the previous-arrow texture, and 7 or
	/// above swaps the next-arrow texture. currentSelectIndex records the last index on both gaze
	/// in and gaze out.
	/// </summary>
	public void GazeFocus (int i, bool b,GameObject obj)
	{
		currentSelectIndex = i;
		if (i > 5) {
			if (i == 6) {
				if (b) {
					obj.GetComponent<RawImage> ().texture = prevGazeIn;
				} else {
					obj.GetComponent<RawImage> ().texture = prevGazeOut;
				}
			} else {
				if (b) {
					obj.GetComponent<RawImage> ().texture = nextGazeIn; 
				} else {
					obj.GetComponent<RawImage> ().texture = nextGazeOut; 
				}
			}

		} else {
			
			obj.transform.GetChild (1).gameObject.SetActive (b);
		}
	}
	
	public void pageUpdate ()
	{
		// getlist returns a fresh array, and the thumbnail thread compares against this reference
		// to notice page changes.
		ElrevanVideoButton.videoPaths = videoPageList.getlist (ElrevanVideoButton.currentPage);
		for (int i=0; i<6; i++) {


						// Every slot shows the loading icon until its thumbnail arrives from the
						// thread.
						videoSelects[i].GetComponent<RawImage>().texture=iconLoading;


			if (ElrevanVideoButton.videoPaths [i] != "Null") {
				int strindex = ElrevanVideoButton.videoPaths [i].LastIndexOf ("/") + 1;
				int strlength = ElrevanVideoButton.videoPaths [i].Length - strindex;
				int controllength = 14;
				string replaceStr;
				// Example: for a path ending "/very_long_name.mp4", the name is 18 characters,
				// which is over 14, so the title becomes "very_long_na...". A name of 14
				// characters or fewer is shown whole.
				if (strlength > controllength) {
					replaceStr = ElrevanVideoButton.videoPaths [i].Substring (strindex, controllength - 2) + "...";
				} else {
					replaceStr = ElrevanVideoButton.videoPaths [i].Substring	(strindex);
				}
				videoSelects [i].transform.GetChild (0).GetComponent<Text> ().text = replaceStr;
				videoSelects [i].SetActive (true);
			}else{
				videoSelects[i].SetActive(false);
			}
		}

		// Each page change starts a new thread; an earlier one stops at its next slot and its late
		// results are dropped.
		Loom.StartSingleThread(loadcurrentThumbnailThreadTEST,System.Threading.ThreadPriority.Normal,true);

	}

	#region Page Control

	
	/// <summary>
	/// Saves the path and page, and zeroes SeekTime and SceneNO, in PlayerPrefs for the playback
	/// scene.
	/// </summary>
	public void StartVideo (string path)
	{
		ElrevanVideoControlBarEvent.bGazeLeft = false;
		PlayerPrefs.SetString ("videoPath", path);
		PlayerPrefs.SetInt ("currentPage", ElrevanVideoButton.currentPage);
		PlayerPrefs.SetInt ("SeekTime", 0);
		PlayerPrefs.SetInt ("SceneNO", 0);
		int mtoggle = PlayerPrefs.GetInt ("2d3dToggleSetting");
		// A toggle of 1 loads CinemaPlay directly. Any other value, including an unset key that
		// GetInt reads as 0, hides the canvas and shows the 2D/3D prompt instead.
		if (mtoggle == 1) {
			CamOBJ.SetActive(false);
			Application.LoadLevel ("CinemaPlay");
		} else {
			canvasDrew.SetActive(false);
			Message2D3D.SetActive (true);
		}
	}
	
	public void PageButton (int i)
	{
		// With zero or one page, both directions are ignored and the counter is left unchanged.
		if (videoPageList.totalpage > 1) {
		if(i==0){//prev
			// Example: going back from page 2 gives 1, which hides the previous arrow. The next
			// arrow is always shown again with its unfocused texture.
			int page=ElrevanVideoButton.currentPage-1;
			if(page<=1){
				page=1;
				prevPage.SetActive (false);
				
			}
			ElrevanVideoButton.currentPage=page;
			
			if(videoPageList.totalpage>1){
				nextPage.GetComponent<RawImage>().texture=nextGazeOut; 
				nextPage.SetActive (true);
			}
			pageUpdate ();
		}else if(i==1){//next
			// Example: with 3 pages, going next from page 2 gives 3, which equals the total and
			// hides the next arrow. The clamp keeps the page number from exceeding the total.
			int page=ElrevanVideoButton.currentPage+1;
			if(page>=videoPageList.totalpage){
				page=videoPageList.totalpage;
				nextPage.SetActive (false);
			}
			ElrevanVideoButton.currentPage=page;
			
			if(ElrevanVideoButton.currentPage >1){
				prevPage.GetComponent<RawImage>().texture=prevGazeOut; 
				prevPage.SetActive (true);
			}
			
			
			pageUpdate ();
		}
		totalPage.transform.GetChild (0).GetComponent<Text> ().text = ElrevanVideoButton.currentPage.ToString ();
		totalPage.transform.GetChild (2).GetComponent<Text> ().text = videoPageList.totalpage.ToString ();
		}
	}
	#endregion

	public void Click2d3dSetting (int i)
	{
		// Stores the chosen mode before loading the playback scene directly.
		PlayerPrefs.SetInt ("Set2D3D", i);
		CamOBJ.SetActive(false);
		Application.LoadLevel ("CinemaPlay");

	}

	/// <summary>
	/// Persisted as 1 or 0; StartVideo reads it to decide whether to skip the 2D/3D prompt.
	/// </summary>
	public void ClickToggle (bool b)
	{
		if (b) {
			PlayerPrefs.SetInt ("2d3dToggleSetting", 1);
		} else {
			PlayerPrefs.SetInt ("2d3dToggleSetting", 0);
		}
	}

	void DrawOnGUI ()
	{
		AndroidJNI.AttachCurrentThread ();

		while (true) {
			
		}
	}

	void OnDestroy ()
	{
		
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {
			Debug.Log ("Now Pause");
			
		} else {
			Debug.Log ("Now Running");
			// Resuming calls Start, and so init, again.
			Start ();
		}
	}

	#region Public class

	// ------- class inside class -------
	public class VideoPageList
	{
		public int totalpage;
		public string[] videostring;
		public string[] videopath=new string[6];
		public int totalvideos;

		public VideoPageList (string[] videoPathString)
		{
			this.videostring = videoPathString;
			totalvideos = videostring.Length;
			// Example: 13 videos give 13 / 6f ≈ 2.17, which rounds up to 3 pages; 0 videos give 0
			// pages.
			totalpage = Mathf.CeilToInt (totalvideos / 6f);
		}

		/// <summary>
		/// Example: page 3 of 13 videos covers indices 12 to 17. Index 12 gets a real path and
		/// slots 1–5 get "Null". A new array is built on every call.
		/// </summary>
		public string[] getlist (int page)
		{
			int numberstart = (page - 1) * 6;
			int numberend = numberstart + 6;
			Debug.Log ("PAGE :" + page);
			videopath = new string[6];
			for (var i=numberstart; i<numberend; i++) {
				if (i < totalvideos) {
					videopath [i - numberstart] = videostring [i];
				}else {
					videopath [i - numberstart] = "Null";
				}	
			}
			
			return videopath;
		}
	}

	public class VideoThumbnails{
		public byte[] thumbnail1;
	}
	#endregion

}
