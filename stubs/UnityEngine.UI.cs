// Stand-in for Unity's UI components (UnityEngine.UI): only the values the scripts read and set.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount {
			get { return fill; }
			set { fill = Mathf.Clamp01 (value); }
		}
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue, maxValue = 1;

		public float value {
			get { return current; }
			set { current = Math.Clamp (value, minValue, maxValue); }
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}
}
