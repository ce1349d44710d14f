// Stand-in for the minimap asset's item (bl_MiniMapItem): an icon, shown while enabled; DestroyItem
// removes it. Nothing is drawn.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour {
	public bool shown { get { return enabled && gameObject.activeInHierarchy; } }

	public void DestroyItem (bool inmediate) {
		Debug.Log("MiniMap: icon of " + gameObject.name + " removed");
		if (inmediate) Destroy(this); else Destroy(this, 1);
	}
}
