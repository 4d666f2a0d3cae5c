// Stand-in for Unity's UI components (UnityEngine.UI): they hold what they show; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class RawImage : MonoBehaviour {
		public Texture texture;
	}

	public class Image : MonoBehaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Slider : MonoBehaviour {
		public float value;
	}

	public struct SpriteState {
		public Sprite highlightedSprite;
	}

	public class Button : MonoBehaviour {
		public SpriteState spriteState;
	}

	public class Toggle : MonoBehaviour {
		bool on;
		public ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>A change calls onValueChanged's listeners.</summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				foreach (Action<bool> listener in onValueChanged.listeners.ToArray()) listener(value);
			}
		}

		public class ToggleEvent {
			internal readonly List<Action<bool>> listeners = new List<Action<bool>>();

			public void AddListener(Action<bool> call) {
				listeners.Add(call);
			}
		}
	}
}
