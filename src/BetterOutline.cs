/*
 * Draws an outline around UI text or graphics by adding eight offset copies of the mesh in the
 * effect color behind the original. Four diagonal copies use 0.85 of the effect distance and four
 * straight copies use the full distance. The original vertices end up last in the stream, so they
 * draw on top. When the Text's material uses the "Text Effects/Fancy Text" shader, the uv1 of
 * every outline vertex is zeroed.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

[AddComponentMenu("UI/Effects/Better Outline")]
public class BetterOutline : Shadow
{
    //默认阴影偏移量，4个角落0.85偏移量
    private float offset = 0.85f;

    protected BetterOutline()
    { }

    //上下左右4个方向都产生黑边
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
            return;
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);
        // Original vertex count N, used later to tell outline vertices from the original ones.
        var neededCpacity = verts.Count;

        var start = 0;
        var end = 0;

        // Only pairs with both x and y non-zero pass, so this makes exactly the four diagonal
        // copies.
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x != 0 && y != 0)
                {
                    // Each pass duplicates only the block from the previous end: the block becomes
                    // a shadow and the copy appended at the tail stays original. With N=6, the
                    // first pass gives 12 verts, the second gives 18, and after all eight passes
                    // there are 54.
                    start = end;
                    end = verts.Count;
                    ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, x * effectDistance.x * offset, y * effectDistance.y * offset);
                }
            }
        }


        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0);
        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0);
        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y);
        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y);

        if (GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text"))
        {
            // verts.Count - N equals 8N, which is exactly the shadow vertices; the last N original
            // vertices keep their uv1.
            for (int i = 0; i < verts.Count - neededCpacity; i++)
            {
                UIVertex temp = verts[i];
                temp.uv1 = new Vector2(0, 0);
                verts[i] = temp;
            }
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}
