/*
 * Builds the cake level and hands its objects to the level manager. Plain and designer tubes are
 * made in parallel, three of each, and each tube's script gets the other two of its kind. Each
 * topping gets its own matching place on the plate. The designer tubes' parent, the decorations,
 * the bases, the toppings and the places all start inactive, so they are neither found by tag nor
 * started until something activates them.
 */
using UnityEngine;

/// <summary>
/// The MommyCake level: three plain tubes with their bases, three designer tubes, the decorations,
/// the plate and tray, and the three topping sets with the places they go to on the plate.
/// </summary>
public static class MommyCakeScene
{
	public static void Build()
	{
		Scenes.Camera("CakeMusic");
		var Manager = Scenes.LevelManager();
		var Plate = Scenes.Make("Plate", -4f, -1f).Draw("Plate").Add<Animator>();
		var Tubes = Scenes.Make("Tubes", 0f, 0f);
		// Inactive, so every designer tube under it is inactive in the hierarchy even though each
		// tube's own flag is true.
		var DTubes = Scenes.Make("DTubes", 0f, 0f, null, "Untagged", false);
		var Plain = new GameObject[3];
		var Designer = new GameObject[3];
		for (var i = 0; i < 3; i++)
		{
			Plain[i] = Scenes.Make("Tube" + (i + 1), -4f + 4f * i, 2f, Tubes).Draw("Tube" + (i + 1)).Add<Animator>().Sound("Squeeze").Box();
			Designer[i] = Scenes.Make("DesignerTube" + (i + 1), -4f + 4f * i, 2f, DTubes).Draw("DesignerTube" + (i + 1)).Add<Animator>().Sound("Squeeze").Box();
		}
		var Decorations = Scenes.Make("TubeDecorations", 0f, 0f, Plate, "Untagged", false).Sound("Pop");
		var Items = new GameObject[8];
		for (var i = 0; i < 8; i++)
		{
			// Eight decorations in a row under the inactive decorations parent, 0.5 apart: x runs
			// from -1.75 to 1.75 at y 0.5.
			Items[i] = Scenes.Make("Decoration" + (i + 1), -1.75f + 0.5f * i, 0.5f, Decorations, "Untagged", false).Draw("Decoration");
		}
		Decorations.Add<TubeDecorationsScript>("DecorationItems", Items);
		for (var i = 0; i < 3; i++)
		{
			// Each plain tube's Tube1 and Tube2 are the other two, wrapping round: for i = 0 they
			// are Plain[1] and Plain[2], for i = 2 they are Plain[0] and Plain[1]. BaseChoice
			// counts from 1, and each base sits inactive under the plate.
			Plain[i].Add<TubeScript>("Base", Scenes.Make("Base" + (i + 1), 0f, 0f, Plate, "Untagged", false).Draw("Base" + (i + 1)), "LevelManager", Manager, "BaseChoice", i + 1,
				"Tube1", Plain[(i + 1) % 3], "Tube2", Plain[(i + 2) % 3], "BaseClip", new AudioClip("BaseDone"), "OnHit", new AudioClip("Squeeze"));
			Designer[i].Add<DesignerTubeScript>("TubeDecorations", Decorations, "LevelManager", Manager, "Tube1", Designer[(i + 1) % 3], "Tube2", Designer[(i + 2) % 3]);
		}
		var Toppings = Scenes.Make("Toppings", 0f, 0f, null, "Untagged", false);
		var Particles = Scenes.Particles();
		var Sets = new GameObject[3];
		string[] Colours = { "Brown", "Red", "Yellow" };
		for (var s = 0; s < 3; s++)
		{
			Sets[s] = Scenes.Make(Colours[s] + "Toppings", 0f, 0f, Toppings, "Untagged", false);
			// The red set (s == 1) has 17 toppings and the other two have 18.
			for (var t = 0; t < (s == 1 ? 17 : 18); t++)
			{
				// Places fill rows of six using integer division. For t = 7: x = -2.5 + 1 = -1.5
				// and y = 1.5 - 1 = 0.5, while its topping goes to (1.5 + 1.2, 3 - 1.5) = (2.7,
				// 1.5).
				var Place = Scenes.Make(Colours[s] + "Place" + (t + 1), -2.5f + t % 6, 1.5f - t / 6, Plate, "Untagged", false).Draw(Colours[s] + "Place");
				// Each topping gets only the first celebration prefab; the manager gets the whole
				// array.
				Scenes.Make(Colours[s] + "Topping" + (t + 1), 1.5f + 1.2f * (t % 6), 3f - 1.5f * (t / 6), Sets[s]).Draw(Colours[s] + "Topping").Sound("Plop").Box()
					.Add<ToppingScript>("PlaceHolder", Place, "LevelManager", Manager, "PlateParent", Plate, "Particles", Particles[0]);
			}
		}
		Manager.Add<CakeLevelManagerScript>("Tubes", Tubes, "DTubes", DTubes, "Plate", Plate, "Toppings", Toppings,
			"Tray", Scenes.Make("Tray", -4f, -1.5f).Draw("Tray"), "BrownToppings", Sets[0], "RedToppings", Sets[1], "YellowToppings", Sets[2], "Particles", Particles);
	}
}
