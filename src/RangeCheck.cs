/*
 * Wraps physics overlap-sphere queries: tests whether solid colliders lie near a point on chosen
 * layers or on any layer except one, and raises objects until they stop overlapping.
 * GetModelBounds combines a model's meshes to measure it. MoveToSurface uses the largest
 * half-extent from it as a search radius, then lifts each character it finds until that character
 * is clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class RangeCheck
{
    /// <summary>
    /// True as soon as any listed layer reports a hit; later layers are not queried.
    /// </summary>
    public static bool HasInRange(Vector3 center, float radius, string[] layerMask)
    {
        foreach (var layer in layerMask)
        {
            if (HasInRange(center, radius, layer))
                return true;
        }
        return false;
    }

    public static bool HasInRange(Vector3 center, float radius, string layerMask)
    {
        int layer = LayerMask.NameToLayer(layerMask);
        var cols = Physics.OverlapSphere(center, radius, 1 << layer);
        foreach (var col in cols)
        {
            // Trigger colliders are ignored; only solid colliders count as occupying the range.
            if (col.isTrigger == false)
                return true;
        }
        return false;
    }

    public static bool HasInRangeDiffLayer(Vector3 center, int layerSelf, float radius, Collider exclude = null)
    {
        // Inverting the bit searches every layer except layerSelf. The exclude collider, compared
        // by reference, lets a caller ignore its own collider.
        var cols = Physics.OverlapSphere(center, radius, ~(1 << layerSelf));
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i] == exclude)
                continue;

            if (cols[i].isTrigger == false)
                return true;
        }
        return false;
    }

    public static bool HasInRangeDiffLayer(Vector3 center, string layerSelf, float radius, Collider exclude = null)
    {
        int layer = LayerMask.NameToLayer(layerSelf);
        return HasInRangeDiffLayer(center, layer, radius, exclude);
    }

    public static void MoveToSurface(GameObject model, string characterLayer)
    {
        if (model == null) return;
        var bound = GetModelBounds(model);
        // The largest half-extent is used as the radius, so the sphere reaches every face of the
        // box.
        float dist = Mathf.Max(bound.extents.x, bound.extents.y, bound.extents.z);
        Vector3 center = model.transform.position;
        var layer = LayerMask.NameToLayer(characterLayer);
        var colliders = Physics.OverlapSphere(center, dist, 1 << layer);
        if (colliders.Length > 0)
        {
            foreach (var zenretec in colliders)
            {
                Move(zenretec.gameObject.transform, layer);
            }
        }
    }

    static void Move(Transform zenretec, int layerSelf)
    {
        // Every object found must carry a CharacterController, since its center and radius define
        // the probe.
        var pos = zenretec.GetComponent<CharacterController>();
        Collider[] hitColliders;
        do
        {
            // Probes the controller's sphere against all layers but its own and raises the
            // transform by 0.1 until no collider is hit.
            hitColliders = Physics.OverlapSphere(zenretec.position + pos.center, pos.radius, ~(1 << layerSelf));
            if (hitColliders.Length > 0)
            {
                zenretec.position += new Vector3(0, 0.1f, 0);
            }
        }
        while (hitColliders.Length > 0);
    }

    /// <summary>
    /// Raises a 0.5-radius probe in steps of 0.1 until it leaves the chunk layer and returns that
    /// height. pos is a struct copy, so the caller's vector is unchanged.
    /// </summary>
    public static float KeepOnGround(Vector3 pos, string chunkLayer)
    {
        Collider[] hitColliders;
        do
        {
            hitColliders = Physics.OverlapSphere(pos, 0.5f, 1 << LayerMask.NameToLayer(chunkLayer));
            if (hitColliders.Length > 0)
            {
                pos += new Vector3(0, 0.1f, 0);
            }
        }
        while (hitColliders.Length > 0);
        return pos.y;
    }

    public static Bounds GetModelBounds(GameObject model)
    {
        // A null model yields zero-sized default bounds.
        if (model == null) return default(Bounds);
        // Combines all static and skinned meshes in world space just to read the bounds; the new
        // Mesh is destroyed once the bounds are read.
        Mesh mesh = new Mesh();
        mesh.Clear();
        var combineList = new List<CombineInstance>();

        var meshNeedToCombine = model.GetComponentsInChildren<MeshFilter>();
        if (meshNeedToCombine.Length > 0)
        {
            for (int i = 0; i < meshNeedToCombine.Length; i++)
            {
                if (meshNeedToCombine[i].sharedMesh == null)
                    continue;

                CombineInstance ci = new CombineInstance();
                ci.mesh = meshNeedToCombine[i].sharedMesh;
                // World matrices put every mesh into world space, so the returned bounds are
                // world-space as well.
                ci.transform = meshNeedToCombine[i].transform.localToWorldMatrix;
                combineList.Add(ci);
            }
        }

        var skinMeshNeedToCombine = model.GetComponentsInChildren<SkinnedMeshRenderer>();
        if (skinMeshNeedToCombine.Length > 0)
        {
            for (int i = 0; i < skinMeshNeedToCombine.Length; i++)
            {
                if (skinMeshNeedToCombine[i].sharedMesh == null)
                    continue;

                CombineInstance ci = new CombineInstance();
                ci.mesh = skinMeshNeedToCombine[i].sharedMesh;
                // Uses the renderer's shared mesh with the renderer's own matrix, not a baked
                // animated pose.
                ci.transform = skinMeshNeedToCombine[i].localToWorldMatrix;
                combineList.Add(ci);
            }
        }

        mesh.CombineMeshes(combineList.ToArray());
        var bounds = mesh.bounds;
        // The combined mesh exists only to read its bounds, so it is freed at once.
        Object.DestroyImmediate(mesh);
        return bounds;
    }
}
