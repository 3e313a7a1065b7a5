/*
 * Sets the assigned camera's orthographic size from the screen size on enable, and also every
 * frame when everyFrame is set; it runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MainCamSize : MonoBehaviour
{
    public Camera cam;

    public bool everyFrame = false;
    public float sizeOffset = 48f;

    public float offset = 1f;

    void OnEnable()
    {
        if (cam != null) {
            float sizeRate = Mathf.Pow (921600, 0.5f) / Mathf.Pow (Screen.height * Screen.width, 0.5f);
            // Screen width cancels, leaving height / (2 × sizeOffset × offset), which is then
            // scaled by sizeRate, a factor that falls as the screen's pixel area grows.
            cam.orthographicSize = (float)Screen.width / ((float)Screen.width / (float)Screen.height * 2 * sizeOffset * offset) * sizeRate;
        }
    }

    void Update()
    {
        if (everyFrame) {
            if (cam != null) {
                float sizeRate = Mathf.Pow (921600, 0.5f) / Mathf.Pow (Screen.height * Screen.width, 0.5f);
                cam.orthographicSize = (float)Screen.width / ((float)Screen.width / (float)Screen.height * 2 * sizeOffset * offset) * sizeRate;
            }
        }
    }
}
