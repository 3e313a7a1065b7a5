/*
 * Rescales its object every frame, in edit mode as well, so it keeps filling a screen whose
 * height-to-width ratio differs from that of defaultScale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlaneFitToScreen : MonoBehaviour
{
		public Vector3 defaultScale;

    Transform myTrans;
    float defaultRatio = 1f;

		void Awake ()
		{
				myTrans = transform;
				myTrans.localScale = defaultScale;

				// defaultRatio is height over width of the default scale. It stays 1 if x is not
				// positive.
				if (defaultScale.x > 0f)
						defaultRatio = defaultScale.y / defaultScale.x;
		}

		void Update ()
		{
				if (defaultScale.x == 0f)
						return;

				UpdateScale ();
		}

		void UpdateScale ()
		{
				float currentRatio = (float)Screen.height / Screen.width;
				if (currentRatio > 0f) {
						// A wider screen widens x: a default of 10 by 10 on an 800-wide, 400-high
						// screen gives a ratio of 0.5 and an x of 20. A taller screen stretches y
						// instead.
						if (currentRatio < defaultRatio) {
								myTrans.localScale = new Vector3 (defaultScale.y / currentRatio, defaultScale.y, 0f);
						} else if (currentRatio > defaultRatio) {
								myTrans.localScale = new Vector3 (defaultScale.x, defaultScale.x * currentRatio, 0f);
						}
				}
		}
}
