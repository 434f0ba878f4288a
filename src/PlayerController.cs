/*
 * Turns the player's controls into vehicle input through vc. Once isGameStart is set, Update reads
 * the saved "Steer" scheme each frame: 0 takes the on-screen wheel's clamped value, 2 takes the
 * accelerometer's x. Under scheme 1, UI buttons call the public methods instead. The isForward
 * gear flag decides the sign of the throttle.
 */
using UnityEngine;

public class PlayerController : GameElements {

	// Use this for initialization
	public void Start () {
		
		game.model.ui.isForward = true;

	}
	
	// Update is called once per frame
	public void Update () {
		if (game.model.general.isGameStart) {
			// "Steer" is read from PlayerPrefs every frame, so a change made through
			// SteerControlsSet applies on the next frame.
			if (PlayerPrefs.GetInt ("Steer") == 0) {
					game.model.general.vc.steerInput = game.model.ui.steers [0].GetComponent<SteeringWheel> ().GetClampedValue ();
			}
		
			if (PlayerPrefs.GetInt ("Steer") == 2) {
				game.model.general.vc.steerInput = Input.acceleration.x;
			}
		}
	}

	public void ThrottleInput(int val)
	{
		game.model.general.vc.throttleInput = val;
	}
	public void steerInput(int val)
	{
		game.model.general.vc.steerInput = val;
	}

	//Throttle Control
	
	//Acceletation
	public void goForward()
	{
		int input;
		// Forward gear gives a throttle of +1 and reverse gives -1. changeGear flips the flag.
		if(game.model.ui.isForward)
			input = 1;
		else
			input = -1;
		
		game.model.general.vc.throttleInput = input;

	}


	public void throttleZero()
	{
		game.model.general.vc.throttleInput = 0;
	}

	//Break
	public void Brake(int val)
	{
		game.model.general.vc.brakeInput = val;
	}

	public void EnableLights()
	{
		
		game.view.player.properties [game.model.general.selectedVehicle].BrakeLights.SetActive (true); 
	}
	
	public void DisableLights()
	{
		game.view.player.properties [game.model.general.selectedVehicle].BrakeLights.SetActive (false); 
	}

	public void HandBrake(int val)
	{
		game.model.general.vc.handbrakeInput = val;
	}
	public void changeGear()
	{
		// ForwardBack[1] is the reverse sprite and ForwardBack[0] is the forward sprite. The icon
		// changes together with the flag, so they stay in step.
		if (game.model.ui.isForward) {
			game.model.ui.isForward = false;
			game.model.ui.Gear.GetComponent<UnityEngine.UI.Image>().sprite = game.model.ui.ForwardBack[1];
		}else{
			game.model.ui.isForward = true;
			game.model.ui.Gear.GetComponent<UnityEngine.UI.Image>().sprite = game.model.ui.ForwardBack[0];
		}

	}

}
