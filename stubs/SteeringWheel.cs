// Stand-in for the on-screen steering wheel widget: the host turns it by setting angle, in degrees.
using UnityEngine;

public class SteeringWheel : MonoBehaviour {
	public float maximumSteeringAngle = 200;
	public float angle;

	public float GetClampedValue () {
		return Mathf.Clamp (angle / maximumSteeringAngle, -1, 1);
	}
}
