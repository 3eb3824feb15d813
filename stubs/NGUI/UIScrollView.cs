// Stand-in for the NGUI user-interface kit: scroll view, grid and the spring that moves a panel
// (draws nothing; nothing scrolls by touch).
using UnityEngine;

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

public class UIScrollView : MonoBehaviour {
	public bool canMoveVertically = true;
	public bool canMoveHorizontally = false;
}

// Moves the panel toward target while enabled, keeping the clip area in place, then disables itself.
public class SpringPanel : MonoBehaviour {
	public Vector3 target;

	void Update() {
		Vector3 before = transform.localPosition;
		Vector3 after = before + (target - before) * Mathf.Min(1f, 10f * Time.deltaTime);
		if ((target - after).magnitude < 0.01f) {
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
	}
}
