// A stand-in for Unity's UnityEngine.UI: the fields and events that src/ and the player use.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = string.Empty;
		public Color color = new Color(0, 0, 0, 1);
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Component {
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		/// <summary>
		/// A change raises onValueChanged, as in Unity.
		/// </summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
