/*
 * A UI mesh effect that colors each vertex between bottomColor and topColor according to its
 * height within the graphic.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color topColor = Color.white;
    public Color bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        var vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

		// The stream is a flat list of triangle vertices, so the mesh is rebuilt from it as
		// triangles.
		vh.Clear();
		vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }
        var bottomY = vertexList[0].position.y;
        var topY = vertexList[0].position.y;

        // The first vertex seeds both extremes, so checking either the top or the bottom per
        // vertex is enough.
        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        var uiElementHeight = topY - bottomY;

        for (int j = 0; j < count; j++)
        {
            UIVertex uiVertex = vertexList[j];
            // The fraction is 0 at the lowest vertex and 1 at the highest; for example, with a
            // bottom of -50 and a top of 50, a vertex at 0 gets the midpoint color.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[j] = uiVertex;
        }
    }
}
