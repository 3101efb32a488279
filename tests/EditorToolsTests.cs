/*
 * Checks level tools that act on scene objects: Q clones a fence post in a row, houses are
 * combined into one mesh per material, rocks are merged into one mesh snapped to a tenth with a
 * collider, and blood leaves a decal at each hit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static FrameworkWorld;

public class EditorToolsTests
{
	[Fact]
	public void QClonesTheSourceInARow()
	{
		Launch("Level_1_Easy");
		var fence = Find("Fence").transform;
		Find("Fence/Post").transform.localPosition = new Vector3(7, 1, 3);
		Host.PressKey(KeyCode.Q);
		Host.Step();
		Host.PressKey(KeyCode.Q);
		Host.Step();
		// The fence ends with 101 children, the source plus 100 clones; child 1 sits at x 0 and
		// each clone after it 2 further, up to 198 for child 100.
		Assert.Equal(101, fence.childCount);
		Assert.Equal(Enumerable.Range(0, 100).Select(i => i * 2f), Enumerable.Range(1, 100).Select(i => fence.GetChild(i).localPosition.x));
		// A clone takes the post's y and z but not its x of 7.
		Assert.Equal(new Vector3(4, 1, 3), fence.Find("Post_2").localPosition);
	}

	[Fact]
	public void HousesCombinePerMaterial()
	{
		// The level is loaded from another scene so the test can change its objects between frames
		// before checking the result.
		Launch("RateMeScene");
		SceneManager.LoadScene("Level_1_Easy");
		Host.Step();
		Find("Houses/Shed").AddComponent<BoxCollider>();
		Host.Step();
		// The shed keeps the collider added to it, while the meshes under Houses are all named
		// "Combined mesh", one for Brick and one for Wood.
		Assert.NotNull(Find("Houses/Shed").GetComponent<BoxCollider>());
		var combined = Find("Houses").GetComponentsInChildren<MeshFilter>();
		Assert.All(combined, f => Assert.Equal("Combined mesh", f.name));
		Assert.Equal(new[] { "Brick", "Wood" }, combined.Select(f => f.GetComponent<MeshRenderer>().sharedMaterial.name).OrderBy(n => n));
	}

	[Fact]
	public void MergedRocksSnapToATenthAndCollide()
	{
		Launch("RateMeScene");
		SceneManager.LoadScene("Level_1_Easy");
		Host.Step();
		// A rock dropped off the tenth grid before the level starts.
		Find("Rocks/Rock (1)").transform.position = new Vector3(1.234f, 0.26f, -2.71f);
		Host.Step();
		var rocks = Find("Rocks");
		var mesh = rocks.GetComponent<MeshFilter>().sharedMesh;
		// The moved rock's corners snap to a tenth: 1.234 gives 1.2, 0.26 gives 0.3 and -2.71
		// gives -2.7, with the other corners 1 away in x and z; the fifth vertex belongs to the
		// next rock.
		Assert.Equal(new[] { new Vector3(1.2f, 0.3f, -2.7f), new Vector3(1.2f, 0.3f, -1.7f), new Vector3(2.2f, 0.3f, -1.7f), new Vector3(2.2f, 0.3f, -2.7f),
			new Vector3(104, 0, 100) }, mesh.vertices.Take(5));
		Assert.Equal(12, mesh.vertices.Length);
		// The collider must use the same merged mesh object, not a copy.
		Assert.Same(mesh, rocks.GetComponent<MeshCollider>().sharedMesh);
	}

	[Fact]
	public void BloodLeavesOneDecalWhereItHits()
	{
		Launch("Level_1_Easy");
		Host.Run(0.2f);
		Find("Wall").transform.position = new Vector3(150, 0, 106);
		Host.Run(0.2f);
		// With the wall moved to z 106, a second decal appears there next to the first at 104.
		Assert.Equal(new[] { new Vector3(150, 0, 104), new Vector3(150, 0, 106) }, Find("Blood").transform.Cast<Transform>().Select(t => t.position));
	}
}
