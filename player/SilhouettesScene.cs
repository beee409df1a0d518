/*
 * Builds the silhouettes level: the water, its particles and the tray, each tagged by its own
 * name; twelve vegetable prefabs, each carrying a Dirt child; three silhouette slots under their
 * own parents; and the hand and boy, which start inactive. The level manager receives them all.
 */
using UnityEngine;

/// <summary>
/// The Silhouettes level: the hand that brings each dirty vegetable, the water, the boy, twelve
/// vegetable prefabs with their dirt, and three silhouettes, each under a parent of its own.
/// </summary>
public static class SilhouettesScene
{
	static readonly string[] Names = { "Carrot", "Potato", "Tomato", "Onion", "Cabbage", "Cucumber", "Eggplant", "Pumpkin", "Radish", "Pepper", "Corn", "Broccoli" };

	public static void Build()
	{
		Scenes.Camera("SilhouettesMusic");
		Scenes.Make("Water", 0f, 2f, null, "Water").Draw("Water", 2f).Add<Rigidbody2D>().Box(true, 2f, 2f);
		Scenes.Make("WaterParticles", 0f, 3f, null, "WaterParticles").Add<ParticleSystem>().Sound("Splash");
		Scenes.Make("Tray", 4f, -4.2f, null, "Tray").Draw("Tray");
		var Veggies = new GameObject[12];
		for (var i = 0; i < 12; i++)
		{
			var Veg = Scenes.Make(Names[i], 0f, 0f).Draw(Names[i]).Add<Animator>("enabled", false).Sound("Pick").Box()
				.Add<VegScript>("AudioOnCleaned", new AudioClip("Cleaned"), "AudioOnPicked", new AudioClip("Picked"));
			// Made before Prefab, so Prefab removes the Dirt child along with its vegetable. Its
			// Veg field points at the original, and Clone remaps that to the copy on Instantiate.
			Scenes.Make("Dirt", 0f, 0f, Veg).Draw("Dirt").Add<DirtScript>("Veg", Veg);
			Veggies[i] = Engine.Prefab(Veg);
		}
		var Placeholders = new GameObject[3];
		for (var i = 0; i < 3; i++)
		{
			// Parents sit 2.5 apart, at x = 1.5, 4 and 6.5 on y = -2.5.
			var Parent = Scenes.Make("SilhouetteParent" + (i + 1), 1.5f + 2.5f * i, -2.5f);
			Placeholders[i] = Scenes.Make("Silhouette" + (i + 1), 0f, 0f, Parent).Draw(null).Add<Animator>().Sound("Ding");
		}
		Scenes.LevelManager().Add<SilhouettesLevelManagerScript>(
			"Hand", Scenes.Make("Hand", -6f, 2f, null, "Untagged", false).Draw("Hand").Add<Animator>(),
			"Boy", Scenes.Make("Boy", 6f, 3f, null, "Untagged", false).Draw("Boy").Add<Animator>(),
			"Veggies", Veggies, "Placeholders", Placeholders, "Particles", Scenes.Particles());
	}
}
