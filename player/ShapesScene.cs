/*
 * Builds the shapes level: the dough with a transparent second dough as its child, the roller,
 * eight characters, eight biscuit prefabs, and five cutter combinations, each with two rows of
 * outlines. Shape names come from TagToCheck, so an index i, the tag Shapes[i] and each entry of
 * Choices all refer to the same enum member. All combinations and outline sets start inactive; the
 * manager receives the arrays.
 */
using System;
using UnityEngine;

/// <summary>
/// The Shapes level: the dough and roller, the drawer with a cutter combination and its outlines
/// for each of the manager's five choices, the eight characters and their biscuits.
/// </summary>
public static class ShapesScene
{
	/// <summary>The characters that ShapesLevelManagerScript.SelectCharacters picks for each choice.</summary>
	static readonly int[][] Choices = { new[] { 0, 1, 2, 3, 4 }, new[] { 3, 4, 5, 6, 7 }, new[] { 0, 2, 4, 6, 3 }, new[] { 1, 5, 7, 2, 3 }, new[] { 0, 2, 1, 6, 7 } };

	public static void Build()
	{
		// Names in declaration order, eight of them, matching the loops of 8; every value in
		// Choices must be below 8.
		var Shapes = Enum.GetNames(typeof(TagToCheck));
		Scenes.Camera("ShapesMusic");
		var Drawer = Scenes.Make("Drawer", 0f, 0f).Draw("Drawer").Add<Animator>();
		var Roller = Scenes.Make("Roller", 0f, 2f, null, "Roller").Draw("Roller").Add<Animator>().Add<Rigidbody2D>().Box(false).Add<RollerScript>();
		var Dough = Scenes.Make("Dough", 0f, -1f).Draw("Dough1").Sound("DoughDone").Box();
		var SecondDough = Scenes.Make("SecondDough", 0f, 0f, Dough).Draw("Dough2");
		// Alpha 0 makes the second dough invisible while it stays active.
		SecondDough.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		Dough.Add<DoughScript>("SecondDough", SecondDough, "DoughSprites", new[] { new Sprite("Dough1"), new Sprite("Dough2"), new Sprite("Dough3") });
		var Characters = new GameObject[8];
		var Biscuits = new GameObject[8];
		for (var i = 0; i < 8; i++)
		{
			// Each character is tagged with its shape name and starts inactive.
			Characters[i] = Scenes.Make("Character" + Shapes[i], 0f, -2.2f, null, Shapes[i], false).Draw("Character" + Shapes[i]).Add<Animator>().Add<Rigidbody2D>().Sound("Yum").Box().Add<CharScript>();
			// Biscuits are kept as prefabs, tagged by shape, with their colliders disabled.
			Biscuits[i] = Engine.Prefab(Scenes.Make("Biscuit" + Shapes[i], 0f, 0f, null, Shapes[i]).Draw("Biscuit" + Shapes[i]).Box(false).Sound("Crunch").Add<BuiscuitScript>());
		}
		var Combinations = new GameObject[5];
		var Outlines = new GameObject[5];
		for (var k = 0; k < 5; k++)
		{
			Combinations[k] = Scenes.Make("ShapeCombination" + (k + 1), 0f, 0f, Drawer, "Untagged", false);
			Outlines[k] = Scenes.Make("Outlines" + (k + 1), 0f, 0f, null, "Untagged", false);
			for (var c = 0; c < 5; c++)
			{
				// For example, k = 2 and c = 3 give Choices[2][3] = 6, which is Oval, and that
				// cutter is placed at x = -6 + 9 = 3.
				var Shape = Choices[k][c];
				var X = -6f + 3f * c;
				// The cutter's Animator starts disabled; its ObjectTag is the same enum member as
				// its index, and its biscuit is the prefab at that index.
				Scenes.Make("Cutter" + Shapes[Shape], X, 3.5f, Combinations[k]).Draw("Cutter" + Shapes[Shape]).Add<Animator>("enabled", false).Add<Rigidbody2D>().Sound("Cut").Box()
					.Add<ShapeScript>("ObjectTag", (TagToCheck)Shape, "Buiscuit", Biscuits[Shape]);
				// Two outlines per cutter, at y 1.5 and y 0, both tagged with the shape and named
				// with a suffix of 1 or 2.
				Scenes.Make("Outline" + Shapes[Shape] + "1", X, 1.5f, Outlines[k], Shapes[Shape]).Draw("Outline" + Shapes[Shape]).Box();
				Scenes.Make("Outline" + Shapes[Shape] + "2", X, 0f, Outlines[k], Shapes[Shape]).Draw("Outline" + Shapes[Shape]).Box();
			}
		}
		Scenes.LevelManager().Add<ShapesLevelManagerScript>(
			"Drawer", Drawer, "Roller", Roller, "Tray", Scenes.Make("Tray", 0f, -3.5f, null, "Untagged", false).Draw("Tray"), "Dough", Dough,
			"ShapeCombinations", Combinations, "Outlines", Outlines, "Characters", Characters, "Particles", Scenes.Particles());
	}
}
