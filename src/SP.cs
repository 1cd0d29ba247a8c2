using UnityEngine;

namespace Demoscene {
	// The demo's own clock.
	public static class SP {
		// The seconds since the demo started.
		public static float GetCurrentTime() => Time.time;
	}
}
