// Stand-in for the GSS ad SDK (namespace GssAdSdk): it writes what was asked to the console and
// shows no ad.
using UnityEngine;

namespace GssAdSdk {

	public static class MelrovikAds {
		public static void logScreen (string screen) {
			Debug.Log ("MelrovikAds.logScreen: " + screen);
		}

		public static void getInterestitial (string placement) {
			Debug.Log ("MelrovikAds.getInterestitial: " + placement);
		}

		public static void init (string data) {
			Debug.Log ("MelrovikAds.init: " + (data ?? "null"));
		}

		public static void onApplicationQuit () {
			Debug.Log ("MelrovikAds.onApplicationQuit");
		}
	}

	public abstract class GSSNetworkHandlerDelegate : MonoBehaviour {
		public abstract void NetworkCallSuccess (string data);
		public abstract void NetworkCallFailure (string errorMsg);
	}
}
