using UnityEngine;

public class Timer : GameElements {

	public float timeStart;
	// Stays true while the level runs; LevelComplete sets it false, which stops the clock.
	public bool isComplete = true;
	public int currentMedals = 3;
	public float threeMedalsTime = 90;
	public float twoMedalsTime = 180;

	void Update ()
	{
		// Counts scaled seconds, so the clock stands still while the game is paused.
		if (game.model.general.isGameStart && isComplete) {
			timeStart += Time.deltaTime;
			if (timeStart <= threeMedalsTime) {
				currentMedals = 3;
			} else if (timeStart <= twoMedalsTime) {
				currentMedals = 2;
			} else {
				currentMedals = 1;
			}
		}
	}
}
