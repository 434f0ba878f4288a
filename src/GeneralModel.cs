/*
 * Holds shared gameplay state and scene references: the selected level and vehicle, per-level
 * camera points, starting positions and camera speeds, message texts, civilian groups, and flags
 * such as isPickup and isGameStart. It defines no behaviour of its own.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;
public class GeneralModel : GameElements {

	public int selectedLevel;
	public int selectedVehicle;
	public VehicleController vc;
	public Transform[] level_camera;
	public Transform[] starting_position;
	public float[] camera_speed;
	public bool isPickup;
	public string[] Message1;
	public string[] Message2;
	public bool isGameStart;
	public GameObject[] civilian1;
	public GameObject[] civilian2;
	public GameObject Level1Characters;
	public GameObject Level4Characters;
	public GameObject Level7Characters;
	public Text hitcounts;
	public GameObject WatchVideoThings;
}
