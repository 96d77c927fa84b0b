// Stand-in for the Standard Assets that the scripts use: CrossPlatformInputManager, which hands on
// to Input, and FirstPersonController, the walking controller, which the scripts only switch on
// and off.
namespace UnityStandardAssets.CrossPlatformInput {
	public static class CrossPlatformInputManager {
		public static float GetAxis (string name) {
			return UnityEngine.Input.GetAxis (name);
		}
	}
}

namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : UnityEngine.MonoBehaviour {
	}
}
