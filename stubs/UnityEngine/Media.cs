// Stand-in for the Unity engine's assets and rendering objects: Resources read from files beside the
// program, textures that read an image's size from its header, materials, renderers and WWW for files.
// Nothing is drawn: there is no renderer here.
using System;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Jpeg;
using MetadataExtractor.Formats.Png;

namespace UnityEngine {
	public static class Resources {
		/// <summary>Resources/PATH.png beside the program, as a Texture2D or a Sprite of it; null when there is no file.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			Texture2D tex = new Texture2D(0, 0);
			tex.LoadImage(File.ReadAllBytes(file));
			tex.name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(Sprite)) return new Sprite { texture = tex, name = tex.name };
			return tex;
		}

		public static T Load<T>(string path) where T : Object {
			return Load(path, typeof(T)) as T;
		}
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			name = "";
			this.width = width;
			this.height = height;
		}

		/// <summary>Takes PNG or JPEG data and the image's size from its header; anything else gives false.</summary>
		public bool LoadImage(byte[] data) {
			try {
				var dirs = ImageMetadataReader.ReadMetadata(new MemoryStream(data));
				PngDirectory png = dirs.OfType<PngDirectory>().FirstOrDefault(d => d.ContainsTag(PngDirectory.TagImageWidth));
				JpegDirectory jpeg = dirs.OfType<JpegDirectory>().FirstOrDefault();
				if (png != null) {
					width = png.GetInt32(PngDirectory.TagImageWidth);
					height = png.GetInt32(PngDirectory.TagImageHeight);
				} else if (jpeg != null) {
					width = jpeg.GetImageWidth();
					height = jpeg.GetImageHeight();
				} else {
					return false;
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}

		public bool Resize(int width, int height) {
			this.width = width;
			this.height = height;
			return true;
		}

		/// <summary>No pixels are kept here (nothing is decoded or drawn): every pixel reads clear.</summary>
		public Color GetPixelBilinear(float u, float v) {
			return new Color();
		}

		public void SetPixels(Color[] colors) {
		}

		public void Apply() {
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; internal set; }
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		Material shared;
		public bool enabled = true;
		public Material material {
			get { return shared ?? (shared = new Material()); }
			set { shared = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	/// <summary>A file:// URL reads the file at once; a path under /sdcard reads from the storage root.</summary>
	public class WWW {
		public WWW(string url) {
			texture = new Texture2D(0, 0);
			string path = com.torvitor.test_bitmap.texture.LocalPath(url.StartsWith("file://") ? url.Substring(7) : url);
			if (File.Exists(path)) texture.LoadImage(File.ReadAllBytes(path));
		}

		public Texture2D texture { get; private set; }
		public bool isDone { get { return true; } }

		public void Dispose() {
		}
	}
}
