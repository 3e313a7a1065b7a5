using UnityEngine;

public static class PreviewScreenUtil {
	/// <summary>
	/// Screen rectangle in pixels (main camera) covering the renderers of the object and its
	/// children; an empty rect when there are none.
	/// </summary>
	public static Rect getObjectBounds (GameObject go) {
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0) {
			return new Rect(0f, 0f, 0f, 0f);
		}
		Bounds bounds = renderers[0].bounds;
		for (int i = 1; i < renderers.Length; i++) {
			bounds.Encapsulate(renderers[i].bounds);
		}
		Vector3 min = Camera.main.WorldToScreenPoint(bounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(bounds.max);
		return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
	}
}
