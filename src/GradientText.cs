/*
 * UI vertex effect that colors a graphic with a two-color gradient. ModifyVertices finds the
 * lowest and highest vertex along y, or along x when horizonOpt is set. It then gives each vertex
 * a color interpolated by its relative position, with bottomColor at the low end and topColor at
 * the high end. It returns untouched when the effect is inactive or the mesh is empty.
 */
using UnityEngine;

using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class GradientText : BaseVertexEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;
    /// <summary>
    /// When true the gradient runs left to right, with bottomColor on the left, instead of bottom
    /// to top.
    /// </summary>
    public bool horizonOpt = false;
    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive())
        {
            return;
        }
        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }
        if (horizonOpt)
        {
            float leftX = vertexList[0].position.x;
            float rightX = vertexList[0].position.x;
            // The first vertex seeds both bounds, so a value that raised the maximum cannot also
            // be a new minimum, and the continue skips nothing.
            for (int i = 1; i < count; i++)
            {
                float x = vertexList[i].position.x;
                if (x > rightX)
                {
                    rightX = x;
                    continue;
                }
                if (x < leftX)
                {
                    leftX = x;
                }
            }
            // If every vertex shares one coordinate this is zero, and every vertex takes bottomColor.
            float uiElementWidth = rightX - leftX;
            for (int j = 0; j < count; j++)
            {
                UIVertex uiVertex = vertexList[j];
                uiVertex.color = Color32.Lerp(bottomColor, topColor, uiElementWidth == 0f ? 0f : (uiVertex.position.x - leftX) / uiElementWidth);
                vertexList[j] = uiVertex;
            }
        }
        else
        {
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;
            for (int i = 1; i < count; i++)
            {
                float y = vertexList[i].position.y;
                if (y > topY)
                {
                    topY = y;
                    continue;
                }
                if (y < bottomY)
                {
                    bottomY = y;
                }
            }
            float uiElementHeight = topY - bottomY;
            for (int j = 0; j < count; j++)
            {
                UIVertex uiVertex = vertexList[j];
                // Example: with vertices spanning y from -10 to 30, a vertex at y 10 gets t = 20 /
                // 40 = 0.5, halfway between the two colors.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, uiElementHeight == 0f ? 0f : (uiVertex.position.y - bottomY) / uiElementHeight);
                vertexList[j] = uiVertex;
            }
        }
    }
}
