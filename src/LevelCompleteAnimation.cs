/*
 * Hides every Complete object, then enables them one by one with a 0.1 second pause before and
 * after each, and restarts the whole cycle endlessly.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteAnimation : MonoBehaviour {

	public GameObject[] Complete;

	private void Start(){
		StartCoroutine ("animating");
	}
	IEnumerator animating(){
		for(int i=0;i<Complete.Length;i++){
			Complete [i].SetActive (false);
		}
		for (int i = 0; i < Complete.Length; i++) {
			yield return new WaitForSeconds (0.1f);
			Complete [i].SetActive (true);
			yield return new WaitForSeconds (0.1f);
		}
		StartCoroutine ("animating");
	}
	void Update(){
}
}
