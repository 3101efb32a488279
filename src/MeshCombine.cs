/*
 * Merges the child meshes under this object at Start into one combined child mesh per material.
 * Only children with a mesh and exactly one material are taken, and their renderers and filters
 * are destroyed. Each group becomes a new child placed at this object's origin.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Combine Children")]
public class MeshCombine : MonoBehaviour {
	public MeshCombine() {}
	public void Start() {
		Combine();
	}
	public void Combine() {
		var oldFilters = new List<MeshFilter>();
		// get all meshes from objects children
		var allMeshFilters = GetComponentsInChildren<MeshFilter>();
		// Matrix to transform transforms to local space
		var myTransform = transform.worldToLocalMatrix;

		// Every non-null material of any child MeshRenderer gets an entry, including materials of
		// multi-material renderers skipped below, so such a material still gets a combined object
		// with nothing in it.
		var materialToMesh = new Dictionary<Material, List<CombineInstance>>();
		var meshRenderers = GetComponentsInChildren<MeshRenderer>();

		foreach (var meshRenderer in meshRenderers) {
			foreach (var material in meshRenderer.sharedMaterials) {
				if (material != null && !materialToMesh.ContainsKey(material)) {
					materialToMesh.Add(material, new List<CombineInstance>());
				}
			}
		}

		foreach (var meshFilter in allMeshFilters) {
			if (meshFilter.sharedMesh == null) {
				continue;
			}
			// A child with a mesh needs a Renderer beside its filter.
			var currRenderer = meshFilter.GetComponent<Renderer>();
			if (currRenderer.sharedMaterial == null) {
				continue;
			}
			if (currRenderer.sharedMaterials.Length > 1) {
				continue;
			}
			var combineInstance = new CombineInstance();
			combineInstance.mesh = meshFilter.sharedMesh;
			// The child's world matrix followed by this object's inverse world matrix gives the
			// mesh in this object's local space, which matches the new child's identity local
			// transform.
			combineInstance.transform = myTransform * meshFilter.transform.localToWorldMatrix;
			materialToMesh[currRenderer.sharedMaterial].Add(combineInstance);
			oldFilters.Add(meshFilter);
			// Destroy is deferred to the end of the frame, so the loops still see these
			// components.
			Destroy(currRenderer);
		}
		foreach (var meshFilter in oldFilters) {
			// Only the mesh goes; the object keeps its other components and children.
			Destroy(meshFilter);
		}
		foreach (var material in materialToMesh.Keys) {
			var go = new GameObject("Combined mesh");
			go.transform.parent = transform;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localPosition = Vector3.zero;
			var filter = go.AddComponent<MeshFilter>();
			// Passing true, true merges the meshes into one submesh and applies each instance's
			// matrix.
			filter.mesh.CombineMeshes(materialToMesh[material].ToArray(), true, true);
			var renderer = go.AddComponent<MeshRenderer>();
			renderer.material = material;
		}
	}
}
