// Stand-in for Unity 4.6's UI (namespace UnityEngine.UI): the two graphics the scripts use, with
// their values and no drawing.
using System;

namespace UnityEngine.UI {

	public class Image : MonoBehaviour {
		float fill;

		public float fillAmount {
			get { return fill; }
			set { fill = Math.Max (0, Math.Min (1, value)); }
		}
	}

	public class Text : MonoBehaviour {
		public string text;
	}
}
