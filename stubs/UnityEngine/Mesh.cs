// Stand-in for Unity's Mesh, MeshFilter, CombineInstance, Renderer, MeshRenderer, Material and Shader: geometry and materials kept in memory, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

		// Every instance lands in the one sub-mesh this stand-in keeps; vertices go through the instance's
		// matrix when useMatrices is set, and triangle indices are offset by the vertices before them.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			var v = new List<Vector3>(); var t = new List<int>();
			foreach (var c in combine)
			{
				if (c.mesh == null) continue;
				var m = c.mesh; int offset = v.Count;
				foreach (var p in m.m_Vertices) v.Add(useMatrices ? c.transform.MultiplyPoint3x4(p) : p);
				foreach (var i in m.m_Triangles) t.Add(i + offset);
			}
			m_Vertices = v.ToArray(); m_Triangles = t.ToArray();
		}

		// No normals are kept: nothing is lit.
		public void RecalculateNormals() { }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		// As in Unity, reading mesh on a filter without one gives it a new empty mesh.
		public Mesh mesh { get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; } set { sharedMesh = value; } }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { }
		public Material(Material source) { name = source.name; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off }
}
