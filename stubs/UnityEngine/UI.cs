// Stand-in for UnityEngine.UI (Text, Image, Slider, Toggle, GridLayoutGroup, ContentSizeFitter) and UnityEngine.Audio.
using System;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
		public int fontSize;

		public RectTransform rectTransform => (RectTransform) transform;
	}

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color;
		public float fillAmount;

		public RectTransform rectTransform => (RectTransform) transform;
	}

	public class Slider : Behaviour {
		float current;
		public float minValue, maxValue = 1;

		public float value {
			get => current;
			// Clamps the value but fires no onValueChanged, which Unity's Slider does when the
			// value changes.
			set => current = Math.Max(minValue, Math.Min(maxValue, value));
		}
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}

	public class GridLayoutGroup : Behaviour {
		public Vector2 cellSize;
	}

	public class ContentSizeFitter : Behaviour {
		public enum FitMode {
			Unconstrained,
			PreferredSize
		}

		public FitMode horizontalFit, verticalFit;
	}
}

namespace UnityEngine.Audio {
	// Only the namespace is used.
	class AudioMixer {
	}
}
