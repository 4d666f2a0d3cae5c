// Stand-in for the device's Android side: the activity (com.unity3d.player.UnityPlayer) and the Java
// media-store class com.torvitor.test_bitmap.texture. There is no JVM and no device: the storage root
// is the folder that EXTERNAL_STORAGE names, else /sdcard, and the scans read its files.
using System;
using System.IO;
using System.Linq;
using ExifLib;

namespace com.unity3d.player {
	public class UnityPlayer {
		public static object currentActivity = new object();
	}
}

namespace com.torvitor.test_bitmap {
	public class texture {
		static readonly string[] videoTypes = { ".mp4", ".m4v", ".mov", ".3gp", ".mkv", ".webm", ".avi" };
		static readonly string[] imageTypes = { ".jpg", ".jpeg", ".png" };
		string[] videoPaths = new string[0];
		string[] imagePaths = new string[0];
		object context;

		public static string StorageRoot {
			get {
				string root = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
				return string.IsNullOrEmpty(root) ? "/sdcard" : root;
			}
		}

		/// <summary>A path under /sdcard reads from the storage root.</summary>
		public static string LocalPath(string path) {
			return path.StartsWith("/sdcard/") ? Path.Combine(StorageRoot, path.Substring(8)) : path;
		}

		public void setContext(object ctx) {
			context = ctx;
		}

		public void proProcessVideoPath() {
			videoPaths = Scan(videoTypes);
		}

		public string[] getVideoPath() {
			return videoPaths;
		}

		/// <summary>No frame decoder here: the still beside the video with the same name, else an empty array.</summary>
		public byte[] getVideoThumbnail(string path) {
			foreach (string ext in new[] { ".jpg", ".png" }) {
				string still = Path.ChangeExtension(path, ext);
				if (File.Exists(still)) return File.ReadAllBytes(still);
			}
			return new byte[0];
		}

		public void proProcessImagesPath() {
			imagePaths = Scan(imageTypes);
		}

		public string[] getImagesPath() {
			return imagePaths;
		}

		/// <summary>The EXIF thumbnail when the JPEG has one, else the file's bytes; empty when unreadable.</summary>
		public byte[] getImagesThumbnail(string path) {
			try {
				return ExifReader.ReadJpeg(new FileInfo(path)).ThumbnailData ?? File.ReadAllBytes(path);
			} catch (Exception) {
				return new byte[0];
			}
		}

		public byte[] imageThumbTest(string path) {
			return getImagesThumbnail(path);
		}

		static string[] Scan(string[] types) {
			string root = StorageRoot;
			if (!Directory.Exists(root)) return new string[0];
			EnumerationOptions all = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true };
			return Directory.EnumerateFiles(root, "*", all).Where(f => types.Contains(Path.GetExtension(f).ToLowerInvariant()))
				.OrderBy(f => f, StringComparer.Ordinal).ToArray();
		}
	}
}
