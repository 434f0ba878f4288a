/*
 * Carries one camera number on a GameElements-derived component.
 */
using UnityEngine;

public class CameraModel : GameElements {

	public int camera_no;
}
