// Stand-in for the MPMP media-player plug-in (monoflow.MPMP). There is no decoder here: Load reads the
// duration from the file's movie header, and the position advances with the clock while it plays.
using System;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.QuickTime;
using UnityEngine;

namespace monoflow {
	public class MPMP : MonoBehaviour {
		public string videoPath;
		public float volume = 1;
		float duration;
		float position;
		bool playing;
		bool paused;

		/// <summary>Reads the duration and plays from 0; an unreadable file is logged and does not play.</summary>
		public void Load() {
			playing = paused = false;
			position = duration = 0;
			try {
				using (Stream s = File.OpenRead(com.torvitor.test_bitmap.texture.LocalPath(videoPath))) {
					QuickTimeMovieHeaderDirectory header = QuickTimeMetadataReader.ReadMetadata(s).OfType<QuickTimeMovieHeaderDirectory>().First();
					duration = (float)((TimeSpan)header.GetObject(QuickTimeMovieHeaderDirectory.TagDuration)).TotalSeconds;
				}
				playing = true;
			} catch (Exception e) {
				Debug.Log("MPMP can't load " + videoPath + ": " + e.Message);
			}
		}

		public void Play() {
			playing = true;
			paused = false;
		}

		public void Pause() {
			playing = false;
			paused = true;
		}

		public bool IsPlaying() {
			return playing;
		}

		public bool IsPaused() {
			return paused;
		}

		public void SeekTo(float seconds) {
			position = Math.Max(0, Math.Min(duration, seconds));
		}

		public float GetDuration() {
			return duration;
		}

		public float GetCurrentPosition() {
			return position;
		}

		void Update() {
			if (playing) position = Math.Min(duration, position + Time.deltaTime);
		}
	}
}
