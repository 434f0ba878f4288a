/*
 * Flashes a red and a blue light object alternately, swapping every 0.2 seconds from Start onward.
 */
using UnityEngine;
using System.Collections;

public class HooterLights : MonoBehaviour 
{
	
	public GameObject RedLight;
	public GameObject BlueLight;
	
	
	void Start()
    {
        StartCoroutine("blinkLights");
	}
	IEnumerator blinkLights()
	{
		RedLight.SetActive(false);
		BlueLight.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		RedLight.SetActive(true);
		BlueLight.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		// Starting itself again by name begins the next red and blue cycle.
		StartCoroutine("blinkLights");
		
	}
	
	void Update () 
	{
	}
}
