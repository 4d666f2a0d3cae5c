// Stand-in for the ExifLib library: reads a JPEG's EXIF thumbnail through MetadataExtractor.
using System;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jpeg;

namespace ExifLib {
	public class JpegInfo {
		/// <summary>The file is a readable JPEG.</summary>
		public bool IsValid;
		/// <summary>The EXIF thumbnail's bytes; null when there is none.</summary>
		public byte[] ThumbnailData;
	}

	public static class ExifReader {
		public static JpegInfo ReadJpeg(FileInfo fi) {
			JpegInfo info = new JpegInfo();
			try {
				byte[] data = File.ReadAllBytes(fi.FullName);
				ExifThumbnailDirectory thumb = JpegMetadataReader.ReadMetadata(new MemoryStream(data)).OfType<ExifThumbnailDirectory>().FirstOrDefault();
				info.IsValid = true;
				int offset, length;
				if (thumb != null && thumb.TryGetInt32(ExifThumbnailDirectory.TagThumbnailOffset, out offset)
				    && thumb.TryGetInt32(ExifThumbnailDirectory.TagThumbnailLength, out length)) {
					info.ThumbnailData = new byte[length];
					Array.Copy(data, TiffStart(data) + offset, info.ThumbnailData, 0, length);
				}
			} catch (Exception) {
			}
			return info;
		}

		/// <summary>The thumbnail's offset counts from the TIFF header that follows "Exif\0\0" in APP1.</summary>
		static int TiffStart(byte[] data) {
			for (int i = 0; i + 6 < data.Length; i++) {
				if (data[i] == 'E' && data[i + 1] == 'x' && data[i + 2] == 'i' && data[i + 3] == 'f' && data[i + 4] == 0 && data[i + 5] == 0) return i + 6;
			}
			return 0;
		}
	}
}
