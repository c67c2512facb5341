/*
 * On Awake, when Enabled is set, merges child meshes into fewer draw objects. It collects every
 * child MeshFilter whose MeshRenderer is enabled and has at least one shared material, grouping
 * them by their material arrays. Each group becomes one combined mesh on the next GameObject from
 * MergedObjects, and the group's original renderers are then hidden. Groups past the end of
 * MergedObjects, or whose slot is null, keep their original renderers visible.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Rendering;

public class MeshCombiner : MonoBehaviour
{
    public bool Enabled = false;
    public bool CorrectScales = false;
    public GameObject[] MergedObjects;

    void Awake()
    {
        if (!Enabled) return;

        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        MeshRenderer[] meshRenderers = new MeshRenderer[meshFilters.Length];
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        // The custom comparer groups by array contents, not by reference, so separate renderers
        // holding the same materials share a group. Order matters: [A,B] and [B,A] form two
        // groups.
        Dictionary<Material[], List<MeshFilter>> filters = new Dictionary<Material[], List<MeshFilter>>(new MyEqualityComparer());
        for (int i = 0; i < meshFilters.Length; i++)
        {
            MeshRenderer mr = meshFilters[i].GetComponent<MeshRenderer>();
            if (mr != null && mr.enabled)
            {
                Material[] meshMaterials = mr.sharedMaterials;
                // Renderers with no materials are never grouped, so they are neither combined nor
                // hidden.
                if (meshMaterials != null && meshMaterials.Length > 0)
                {
                    if (filters.ContainsKey(meshMaterials))
                    {
                        List<MeshFilter> mfs = filters[meshMaterials];
                        mfs.Add(meshFilters[i]);
                        filters[meshMaterials] = mfs;
                    }
                    else
                    {
                        List<MeshFilter> mfs = new List<MeshFilter>();
                        mfs.Add(meshFilters[i]);
                        filters.Add(meshMaterials, mfs);
                    }
                }
            }
        }


        // idx walks MergedObjects in step with the groups, so which group lands on which target
        // follows the dictionary's enumeration order.
        int idx = 0;
        foreach (var pair in filters)
        {
            CombineInstance[] cis = new CombineInstance[pair.Value.Count];

            for (int i = 0; i < pair.Value.Count; i++)
            {
                cis[i].mesh = pair.Value[i].sharedMesh;
                // The local-to-world matrix bakes each source's world placement into the combined
                // vertices.
                cis[i].transform = pair.Value[i].transform.localToWorldMatrix;
            }

            // Stopping here leaves this group and all later groups untouched and still rendered by
            // their originals.
            if (idx >= MergedObjects.Length) break;
            GameObject goCombine = MergedObjects[idx];
            if (goCombine == null)
            {
                Debug.Log("Meshcombiner error merged objects is null in " + gameObject.name);
                // A null slot still consumes its index, so the next group moves on to the next
                // target.
                ++idx;
                continue;
            }

            MeshFilter meshFilter = goCombine.AddComponent<MeshFilter>();
            MeshRenderer meshRenderer = goCombine.AddComponent<MeshRenderer>();

            if (meshRenderer == null || meshFilter == null)
            {
                Debug.Log("Meshcombiner mr or mf is null in " + gameObject.name);
                ++idx;
                continue;
            }

            // Sources are hidden only after the target has its components, so a failed target
            // leaves the originals visible.
            for (int i = 0; i < pair.Value.Count; i++)
                pair.Value[i].gameObject.GetComponent<Renderer>().enabled = false;

            meshRenderer.receiveShadows = false;
            meshRenderer.shadowCastingMode = ShadowCastingMode.Off;

            meshFilter.mesh = new Mesh();
            // With both flags true, all sources merge into one submesh and each mesh is
            // transformed by its matrix from cis.
            meshFilter.mesh.CombineMeshes(cis, true, true);
            meshRenderer.materials = pair.Key;


            // The vertices are in world space, so the target's transform is set from its own
            // world-to-local matrix, decomposed into local position, rotation and scale.
            Matrix4x4 m = meshFilter.transform.worldToLocalMatrix;
            goCombine.transform.localPosition = DRAVATROSingletone<DRAVATROUtils>.Instance.GetPosition(m);
            goCombine.transform.localRotation = DRAVATROSingletone<DRAVATROUtils>.Instance.GetRotation(m);
            goCombine.transform.localScale = DRAVATROSingletone<DRAVATROUtils>.Instance.GetScale(m);

            // Negates x and y but keeps z; for example, a scale of (1,1,1) becomes (-1,-1,1).
            if (CorrectScales)
            {
                goCombine.transform.localScale = new Vector3(-goCombine.transform.localScale.x,
                                                    -goCombine.transform.localScale.y,
                                                    goCombine.transform.localScale.z);
            }


            ++idx;
        }

        transform.gameObject.SetActive(true);
        Enabled = false;
    }

    /// <summary>
    /// Equals checks lengths, then compares each slot by reference through Unity's != operator.
    /// GetHashCode folds the slots in order, so [A,B] hashes to (17*23+hA)*23+hB. A null slot adds
    /// 0, and equal arrays always get equal hashes.
    /// </summary>
    class MyEqualityComparer : IEqualityComparer<Material[]>
    {
        public bool Equals(Material[] x, Material[] y)
        {
            if (x.Length != y.Length)
                return false;

            for (int i = 0; i < x.Length; ++i)
            {
                if (x[i] != y[i])
                    return false;
            }

            return true;
        }

        public int GetHashCode(Material[] obj)
        {
            int hash = 17;

            for (int i = 0; i < obj.Length; ++i)
            {
                hash = hash * 23 + (obj[i] == null ? 0 : obj[i].GetHashCode());
            }

            return hash;

        }
    }

}
