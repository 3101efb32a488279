/*
 * Combines every active child mesh into one mesh on this object at Start, snaps its vertices to a
 * 0.1 grid, recalculates normals and gives it a MeshCollider.
 */
using UnityEngine;

public class mergeMeshes : MonoBehaviour
{
    [TextArea(3, 10)]
    public string Note = "Read/Write Enabled must be set to true on the import settings of each mesh";


    void Start()
    {
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // Instances are combined in world space but used as this object's local mesh, so the
            // result lines up only when this object has an identity world transform. The source
            // children stay in place.
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
        }

        var combinedFilter = gameObject.AddComponent<MeshFilter>();
        combinedFilter.mesh = new Mesh();
        combinedFilter.mesh.CombineMeshes(combine);

        var combinedSnapping = combinedFilter.mesh;
        var combinedMeshVertices = combinedSnapping.vertices;

        for (int i = 0; i < combinedMeshVertices.Length; i++)
        {
            // Each axis is rounded to one decimal: 1.234 becomes 12.34, then 12, then about 1.2.
            var x = combinedMeshVertices[i].x;
            x *= 10;
            x = Mathf.Round(x);
            x *= 0.1f;

            var y = combinedMeshVertices[i].y;
            y *= 10;
            y = Mathf.Round(y);
            y *= 0.1f;

            var z = combinedMeshVertices[i].z;
            z *= 10;
            z = Mathf.Round(z);
            z *= 0.1f;

            combinedMeshVertices[i] = new Vector3(x, y, z);
        }

        // The vertices array is a copy, so it must be written back for the snapping to take
        // effect.
        combinedSnapping.vertices = combinedMeshVertices;
        combinedFilter.mesh.RecalculateNormals();


        MeshCollider mc = gameObject.AddComponent<MeshCollider>();
        // Cleared before assignment so the collider takes the mesh as a newly assigned one.
        mc.sharedMesh = null;
        mc.sharedMesh = transform.GetComponent<MeshFilter>().mesh;
    }
}
