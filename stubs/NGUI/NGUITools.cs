// Stand-in for the NGUI user-interface kit: NGUITools.AddChild (instantiates under a parent).
using UnityEngine;

public static class NGUITools {
	// A new instance of prefab under parent at local position zero, scale one. It is made under the
	// parent, so its Awake runs after parenting.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = Object.Instantiate(prefab, parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}
