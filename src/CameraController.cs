using UnityEngine;

public class CameraController : GameElements {

	/// <summary>
	/// Back to camera 0, the follow camera, aimed at the selected vehicle.
	/// </summary>
	public void setDefaultCameraAngle ()
	{
		game.model.camera.camera_no = 0;
		Camera.main.GetComponent<EVP.VehicleCameraController> ().target = game.view.player.player_vehicle [game.model.general.selectedVehicle].transform;
	}
}
