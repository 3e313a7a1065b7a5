using UnityEngine;

public static class TransformExtension {
	/// <summary>
	/// Replaces the children with one copy of the prefab. resetLocal puts the copy at the anchor's
	/// origin (zero position, no rotation, unit scale); false keeps the prefab's own local placement.
	/// </summary>
	public static Transform FillObject (this Transform anchor, GameObject prefab, bool resetLocal = true) {
		for (int i = anchor.childCount - 1; i >= 0; i--) {
			Object.Destroy(anchor.GetChild(i).gameObject);
		}
		Transform t = Object.Instantiate(prefab).transform;
		t.SetParent(anchor, false);
		if (resetLocal) {
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}
		return t;
	}

	/// <summary>
	/// Stretches the rect over its parent, inset by margin on every side.
	/// </summary>
	public static void RectToFill (this RectTransform rect, float margin) {
		rect.anchorMin = Vector2.zero;
		rect.anchorMax = Vector2.one;
		rect.offsetMin = new Vector2(margin, margin);
		rect.offsetMax = new Vector2(-margin, -margin);
	}
}
