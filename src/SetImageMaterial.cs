/*
 * Assigns one material to every Image in the images array, switching how all of them render
 * together.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;

public class SetImageMaterial : MonoBehaviour {
    public UnityEngine.UI.Image[] images;

    public void SetRenderMat(Material mat) {
        for (int i = 0; i < images.Length; ++i) {
            images[i].material = mat;
        }
    }
}
