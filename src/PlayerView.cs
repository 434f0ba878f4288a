using UnityEngine;

/// <summary>
/// The player vehicles and, at the same index, the parts each one lights up.
/// </summary>
public class PlayerView : GameElements {

	public GameObject[] player_vehicle;
	public VehicleProperties[] properties;

}

[System.Serializable]
public class VehicleProperties {

	public GameObject BrakeLights;

}
