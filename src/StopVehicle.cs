/*
 * Halts the NavMesh agent while a player car, traffic vehicle or security object is inside this
 * trigger, and resumes it when one of them leaves.
 */
using UnityEngine;
using UnityEngine.AI;

public class StopVehicle : MonoBehaviour {

	public NavMeshAgent agent;

	void Start () {
	
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security") {
			NavMeshStop ();
		}
	}
	void OnTriggerStay(Collider other)
	{
		// Repeats the stop on every physics step while such a collider stays inside.
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security")
		{
			NavMeshStop ();
		}
	}
	void OnTriggerExit(Collider other) {
		if (other.tag == "PlayerCar" || other.tag == "trafficVehicles" || other.tag == "security") {
			NavMeshResume ();
		}
	} 

	void NavMeshStop(){
		agent.Stop ();
	}
	void NavMeshResume(){
		agent.Resume ();
	}
}
