using UnityEngine;

/// <summary>
/// Groups the controllers so one reference reaches them all.
/// </summary>
public class Controller : GameElements {

	public GeneralController general;
	public LevelController level;
	public SoundController sound;
	public CameraController camera;

}
