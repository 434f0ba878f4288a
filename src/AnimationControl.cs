using UnityEngine;

/// <summary>
/// On each player vehicle: counts crashes into traffic and stops at destination points.
/// </summary>
public class AnimationControl : GameElements {

	public int numberofCollissions;
	public int maximumCollissions = 3;

	void OnCollisionEnter (Collision other)
	{
		if (other.gameObject.tag == "trafficVehicles" || other.gameObject.tag == "security") {
			numberofCollissions++;
			game.model.general.hitcounts.text = "" + numberofCollissions;
			if (numberofCollissions >= maximumCollissions) {
				game.controller.general.GameOver ();
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Holds the vehicle until LevelController's waitForPassenger releases it.
		if (other.tag == "destination") {
			other.gameObject.SetActive (false);
			GetComponent<Rigidbody> ().isKinematic = true;
			GetComponent<EVP.VehicleController> ().brakeInput = 1;
			GetComponent<EVP.VehicleController> ().handbrakeInput = 1;
			game.controller.level.ActivateNextDestinationPoint ();
		}
	}

	/// <summary>
	/// Sets the vehicle back on its wheels where it stands, keeping its heading.
	/// </summary>
	public void ChangeThePosition ()
	{
		Vector3 heading = transform.rotation * Vector3.forward;
		transform.rotation = Quaternion.LookRotation (new Vector3 (heading.x, 0, heading.z));
	}
}
