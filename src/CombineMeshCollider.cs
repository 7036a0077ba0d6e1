using UnityEngine;

[RequireComponent(typeof(MeshCollider))]
public class CombineMeshCollider : MonoBehaviour
{
    void Start()
    {
        // Includes a MeshFilter on this object itself, as well as on all its children.
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        int i = 0;
        while (i < meshFilters.Length)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // Vertices are baked in this object's local space. The collider's own transform is applied on top of
            // that.
            combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
            i++;
        }
        Mesh mesh = new Mesh();
        // All meshes go into one submesh, since mergeSubMeshes defaults to true.
        mesh.CombineMeshes(combine);
        this.GetComponent<MeshCollider>().sharedMesh = mesh;
    }
}
