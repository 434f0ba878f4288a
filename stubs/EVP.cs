// Stand-in for EVP, the vehicle physics package: its vehicle, camera and audio components only hold
// the values the scripts set. There is no physics, camera motion or sound.
using UnityEngine;

namespace EVP {

	public class VehicleController : MonoBehaviour {
		public float steerInput;
		public float throttleInput;
		public float brakeInput;
		public float handbrakeInput;
	}

	public class VehicleCameraController : MonoBehaviour {
		public enum Mode { Fixed, SmoothFollow }

		public Mode mode;
		public Transform target;
	}

	public class VehicleAudio : MonoBehaviour {
		[System.Serializable]
		public class Impacts {
			public float minSpeed;
			public float maxSpeed;
			public float minVolume;
			public float maxVolume;
			public float randomVolume;
		}

		public Impacts impacts = new Impacts ();
	}
}
