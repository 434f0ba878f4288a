/*
 * Groups references to the general, UI, sound and camera models.
 */
using UnityEngine;

public class Model : GameElements {

	public GeneralModel general;
	public UIModel ui;
	public SoundModel sounds;
	public CameraModel camera;

}
