// Stand-in for the bl_MiniMap minimap asset: the map only holds its target and the items only their
// enabled state; nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour {
}
