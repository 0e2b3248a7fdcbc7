using UnityEngine;

static partial class Scenes {

	static void CrashLand() {
	}
}
