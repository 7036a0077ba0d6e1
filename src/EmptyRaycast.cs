/*
 * Maskable UI graphic whose mesh is always cleared, so it draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyRaycast : MaskableGraphic
{

    protected EmptyRaycast()
	{
        useLegacyMeshGeneration = false;
	}

	protected override void OnPopulateMesh(VertexHelper toFill)
	{
		toFill.Clear();
	}
}
