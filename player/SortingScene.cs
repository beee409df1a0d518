/*
 * Builds the sorting level and wires its manager. Each item prefab carries its collider and script
 * on a parent and its sprite on a child. Two inactive trucks start off to the right, each with a
 * body, an item point, an icon and two tyres. Four belt segments each point to the next, wrapping
 * round.
 */
using UnityEngine;

/// <summary>
/// The Sorting level: ten item prefabs, their slots on the belt, the two trucks with their icons,
/// the shutter and the belt's segments.
/// </summary>
public static class SortingScene
{
	static readonly string[] Kinds = { "Apple", "Ball", "Car", "Duck", "Fish", "Book", "Shoe", "Cup", "Hat", "Star" };

	public static void Build()
	{
		Scenes.Camera("SortingMusic");
		var Items = new GameObject[10];
		var Icons = new Sprite[10];
		for (var i = 0; i < 10; i++)
		{
			// Collider, sounds and script go on the parent tagged Item; the sprite and Animator go
			// on a child named for the kind. Prefab removes both.
			var Item = Scenes.Make("Item" + Kinds[i], 0f, 0f, null, "Item").Sound("Pick").Box()
				.Add<SortingItemScript>("OnPickedUp", new AudioClip("Pick"), "OnPlaced", new AudioClip("Placed"));
			Scenes.Make(Kinds[i], 0f, 0f, Item).Draw(Kinds[i]).Add<Animator>();
			Items[i] = Engine.Prefab(Item);
			Icons[i] = new Sprite("Icon" + Kinds[i]);
		}
		var Placeholders = new GameObject[6];
		for (var i = 0; i < 6; i++)
		{
			// Six inactive slots, all made at (-8, -4).
			Placeholders[i] = Scenes.Make("ItemSlot" + (i + 1), -8f, -4f, null, "Untagged", false).Add<SIPlaceholderScript>();
		}
		var Trucks = new GameObject[2];
		var TruckIcons = new GameObject[2];
		for (var n = 0; n < 2; n++)
		{
			// Trucks start at x = 15, inactive, with a disabled 4 by 2 collider.
			var Truck = Trucks[n] = Scenes.Make("Truck" + (n + 1), 15f, 0f, null, "Truck", false).Add<Rigidbody2D>().Box(false, 4f, 2f);
			Scenes.Make("Body", 0f, 0f, Truck).Draw("TruckBody1");
			Scenes.Make("ItemPoint", -1.5f, 0f, Truck);
			TruckIcons[n] = Scenes.Make("Truck" + (n + 1) + "Icon", 0f, 1.3f, Truck).Draw(null);
			// Truck 1 targets (-4, 1.5) and truck 2 targets (4, 1.5); Index counts from 1.
			Truck.Add<TruckScript>("TargetPos", new Vector2(n == 0 ? -4f : 4f, 1.5f), "Index", n + 1,
				"TruckBody", new[] { new Sprite("TruckBody1"), new Sprite("TruckBody2"), new Sprite("TruckBody3") },
				"Tyre1", Scenes.Make("Tyre1", -1f, -1f, Truck).Draw("Tyre").Add<Animator>(), "Tyre2", Scenes.Make("Tyre2", 1f, -1f, Truck).Draw("Tyre").Add<Animator>());
		}
		var Belts = new GameObject[4];
		for (var i = 0; i < 4; i++)
		{
			// Eight-wide segments at x = -13, -5, 3 and 11.
			Belts[i] = Scenes.Make("Belt" + (i + 1), -13f + 8f * i, -4.6f).Draw("Belt", 8f);
		}
		// A second loop is needed because Belts[(i + 1) % 4] must already exist: Belt1 points to
		// Belt2, and Belt4 wraps round to Belt1.
		for (var i = 0; i < 4; i++)
		{
			Belts[i].Add<BeltScript>("PredecessorBelt", Belts[(i + 1) % 4]);
		}
		// Made directly rather than through Scenes.LevelManager, so this manager has no
		// level-complete AudioSource.
		Scenes.Make("LevelManager", 0f, 0f, null, "LevelManager").Add<SortingLevelManagerScript>("Items", Items, "Placeholders", Placeholders, "Particles", Scenes.Particles(),
			"ItemIcons", Icons, "Shutter", Scenes.Make("Shutter", 0f, 4f).Draw("Shutter").Add<Animator>(), "Truck1", Trucks[0], "Truck2", Trucks[1],
			"Truck1Icon", TruckIcons[0], "Truck2Icon", TruckIcons[1]);
	}
}
