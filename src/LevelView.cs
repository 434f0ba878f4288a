using UnityEngine;

/// <summary>
/// The level roots and, at the same index, each level's starting point and destination points.
/// </summary>
public class LevelView : GameElements {

	public GameObject[] AllLevels;
	public LevelPoints[] level_no;

}

[System.Serializable]
public class LevelPoints {

	public GameObject starting_point;
	public GameObject[] destination_point;

}
