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
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_Uv = new Vector2[0];
		int[] m_Triangles = new int[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }

		// Every instance lands in the one sub-mesh this stand-in keeps; vertices (and normals) go through the
		// instance's matrix when useMatrices is set, and triangle indices are offset by the vertices before them.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			var v = new List<Vector3>(); var n = new List<Vector3>(); var uvs = new List<Vector2>(); var t = new List<int>();
			bool withNormals = true, withUv = true;
			foreach (var c in combine)
			{
				if (c.mesh == null) continue;
				var m = c.mesh; int offset = v.Count;
				foreach (var p in m.m_Vertices) v.Add(useMatrices ? c.transform.MultiplyPoint3x4(p) : p);
				foreach (var p in m.m_Normals) n.Add(useMatrices ? c.transform.MultiplyVector(p).normalized : p);
				uvs.AddRange(m.m_Uv);
				withNormals &= m.m_Normals.Length == m.m_Vertices.Length;
				withUv &= m.m_Uv.Length == m.m_Vertices.Length;
				foreach (var i in m.m_Triangles) t.Add(i + offset);
			}
			m_Vertices = v.ToArray(); m_Triangles = t.ToArray();
			m_Normals = withNormals ? n.ToArray() : new Vector3[0];
			m_Uv = withUv ? uvs.ToArray() : new Vector2[0];
		}

		public void RecalculateNormals()
		{
			var n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				var f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			m_Normals = n;
		}

		public void RecalculateBounds() { }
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
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
