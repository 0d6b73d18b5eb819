/*
 * Checks the prop workflow: adding props from the menu, switching to prop mode, tap selection,
 * move, turn and scale drags, and parenting a prop to a joint. P finds a prop by its clone name,
 * so P("box") looks up box_prop(Clone). Positions are compared as Unity's one-decimal vector
 * strings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropTests : Drive
{
	static PropScript P(string n) { return Obj(n + "_prop(Clone)").GetComponent<PropScript>(); }

	[Fact]
	public void PropModeMovesTurnsScalesAndTapSelects()
	{
		Run("click Add Prop", "click Box", "click Add Prop", "click Sword", "click Manipulate Props", "frames");
		Assert.Contains("Manipulate Char.", Shown);
		var b = At("box_prop(Clone)");
		Run($"tap {b.x:0} {b.y:0}");
		Assert.True(P("box").selected);
		Assert.False(P("sword").selected);
		// Moving 50 px right and up shifts the box by 0.5 on x and y. A 20 px turn gives 10
		// degrees, and a 50 px upward scale drag adds 0.5 to y.
		Run("drag 400 300 450 250", "click Rot.", "drag 400 300 420 300", "click Scl.", "drag 400 300 400 250");
		Transform t = P("box").transform;
		Assert.Equal("(0.5, 0.5, 0.0)", t.position.ToString());
		Assert.Equal(10, t.eulerAngles.x, 2);
		Assert.Equal("(1.0, 1.5, 1.0)", t.localScale.ToString());
		Assert.Equal("(0.0, 2.5, 0.0)", P("sword").transform.position.ToString());
		Run("click Manipulate Char.", "drag 400 300 450 300");
		Assert.DoesNotContain("Trans.", Shown);
		Assert.Equal("(0.5, 0.5, 0.0)", t.position.ToString());
	}

	[Fact]
	public void AddSixPropsParentFollowUnparentDelete()
	{
		foreach (string p in new[] { "Box", "Ball", "Sword", "Gun", "Chair", "Tablet" }) Run("click Add Prop", "click " + p);
		GameObject[] props = GameObject.FindGameObjectsWithTag("Prop");
		Assert.Equal(new[] { 0, 0, 2.5f, 2, 0, 0 }, props.Select(o => o.transform.position.y));
		Assert.All(props, o => Assert.True(o.GetComponent<PropScript>().selected));
		Assert.All(props.Skip(4), o => Assert.Equal("(270.0, 180.0, 0.0)", o.transform.eulerAngles.ToString()));
		Run("click Parent", "click MainMover", "click Manipulate Props", "frames", "click Manipulate Char.", "drag 400 300 450 300");
		// Parented to MainMover, the sword follows its 0.5 move while keeping its 2.5 height.
		Assert.Equal("(0.5, 2.5, 0.0)", P("sword").transform.position.ToString());
		Run("click Unparent", "drag 400 300 450 300");
		Assert.Equal(1, Obj("MainMover").transform.position.x, 3);
		Assert.Equal(0.5f, P("sword").transform.position.x, 3);
		var s = At("sword_prop(Clone)");
		Run("click Manipulate Props", $"tap {s.x:0} {s.y - 30:0}", "click Delete Prop", "frames");
		Assert.Null(Obj("sword_prop(Clone)"));
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Prop").Length);
	}
}
