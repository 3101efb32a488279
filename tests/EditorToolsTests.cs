using System.Linq;
using UnityEngine;
using Xunit;
using static FrameworkWorld;
using Object = UnityEngine.Object;

public class EditorToolsTests
{
	[Fact]
	public void QClonesTheSourceInARow()
	{
		Launch("RateMeScene");
		var row = new GameObject("Fence");
		var src = new GameObject("Post");
		src.transform.SetParent(row.transform, false);
		src.transform.localPosition = new Vector3(7, 1, 3);
		var clone = new GameObject("Cloner").AddComponent<Clone>();
		clone.src = src;
		clone.count = 3;
		Host.PressKey(KeyCode.Q);
		Host.Step();
		Host.PressKey(KeyCode.Q);
		Host.Step();
		Assert.Equal(7, row.transform.childCount);
		Assert.Equal(new[] { 0f, 2, 4, 6, 8, 10 }, Enumerable.Range(1, 6).Select(i => row.transform.GetChild(i).localPosition.x));
		Assert.Equal(new Vector3(4, 1, 3), row.transform.Find("Post_2").localPosition);
	}

	[Fact]
	public void MeshesCombinePerMaterial()
	{
		Launch("RateMeScene");
		var stone = new Material(Shader.Find("Standard"));
		var moss = new Material(Shader.Find("Standard"));
		var rocks = new GameObject("Rocks");
		rocks.transform.position = new Vector3(5, 0, 0);
		Part(rocks, stone, new Vector3(6, 0, 0));
		Part(rocks, stone, new Vector3(5, 2, 0));
		Part(rocks, moss, new Vector3(5, 0, 3));
		rocks.AddComponent<MeshCombine>();
		Host.Step();
		Host.Step();
		var combined = rocks.GetComponentsInChildren<MeshFilter>();
		Assert.Equal(2, combined.Length);
		Assert.All(combined, f => Assert.Equal("Combined mesh", f.name));
		var stones = combined.Single(f => f.GetComponent<MeshRenderer>().sharedMaterial == stone).sharedMesh;
		Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(1.5f, 0, 0), new Vector3(0, 2, 0), new Vector3(0.5f, 2, 0) }, stones.vertices);
		Assert.Equal(new[] { 0, 1, 1, 2, 3, 3 }, stones.triangles);
	}

	[Fact]
	public void MergedMeshesSnapToATenthAndCollide()
	{
		Launch("RateMeScene");
		var ground = new GameObject("Ground");
		Part(ground, null, new Vector3(1.234f, 0, 0));
		Part(ground, null, new Vector3(0, 0.26f, -2.71f));
		ground.AddComponent<mergeMeshes>();
		Host.Step();
		var mesh = ground.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(new[] { new Vector3(1.2f, 0, 0), new Vector3(1.7f, 0, 0), new Vector3(0, 0.3f, -2.7f), new Vector3(0.5f, 0.3f, -2.7f) }, mesh.vertices);
		Assert.Same(mesh, ground.GetComponent<MeshCollider>().sharedMesh);
	}

	[Fact]
	public void ParticlesLeaveOneDecalWhereTheyHit()
	{
		Launch("RateMeScene");
		var target = new GameObject("Cow");
		target.transform.position = new Vector3(0, 0, 10);
		target.AddComponent<BoxCollider>();
		var spray = new GameObject("Blood");
		spray.AddComponent<ParticleSystem>();
		spray.AddComponent<ParticleCollision>().BloodDecal = Host.NewPrefab("Decal");
		Host.Run(0.2f);
		target.transform.position = new Vector3(0, 0, 12);
		Host.Run(0.2f);
		Assert.Equal(new[] { new Vector3(0, 0, 10), new Vector3(0, 0, 12) }, spray.transform.Cast<Transform>().Select(t => t.position));
	}

	[Fact]
	public void WaysDrawTheirGizmos()
	{
		Launch("Level_1_Easy");
		foreach (var way in Object.FindObjectsOfType<WayPath>())
		{
			way.SendMessage("OnDrawGizmos");
			way.SendMessage("OnDrawGizmosSelected");
		}
		Assert.Empty(Host.Errors);
	}

	// A child holding a half-unit wide triangle at the position.
	static void Part(GameObject parent, Material material, Vector3 position)
	{
		var part = new GameObject("Part");
		part.transform.SetParent(parent.transform, false);
		part.transform.position = position;
		part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(0.5f, 0, 0) }, triangles = new[] { 0, 1, 1 } };
		part.AddComponent<MeshRenderer>().sharedMaterial = material;
	}
}
