using UnityEngine;

/// <summary>
/// Groups the scene's view parts: the player vehicles, the levels, the minimap and the traffic groups.
/// </summary>
public class View : GameElements {

	public PlayerView player;
	public LevelView level;
	public bl_MiniMap mini_map;
	public GameObject Traffic;
	public GameObject Traffic1;
	public GameObject Traffic2;
	public GameObject Traffic3;

}
