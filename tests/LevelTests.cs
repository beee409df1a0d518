/*
 * Plays the MommyCake, FunnyStore, Silhouettes and Sorting levels end to end, plus a restart check
 * over all five levels, through Play's helpers, which turn presses, moves, releases, waits and
 * button calls into player commands. Each test starts with Player.Start from Play's constructor
 * and opens a level from the menu. It then checks the engine's objects, their parents and
 * positions, the animation and sound lines the stubs write, and the saved settings. Every check
 * depends on how much time was advanced before it, because the levels run on timers.
 */
using System.Linq;
using System.Reflection;
using Heyzap;
using UnityEngine;
using Xunit;

public class MommyCakeTests : Play
{
	/// <summary>Clicks a tube and a designer tube, until the toppings of that tube's base appear.</summary>
	static void BakeBase(string tube)
	{
		OpenLevel("MommyCake");
		Pointer("down", At(tube));
		Pointer("down", At("Tube1"));
		// Releasing and waiting 6.1 seconds must leave the DTubes group active, which the next
		// line asserts, before the designer tube can be pressed.
		Do("up", "wait 6.1");
		Assert.True(Engine.Find("DTubes").activeSelf);
		Pointer("down", At("DesignerTube2"));
		Do("up", "wait 9.1");
	}

	/// <summary>
	/// Reads ToppingScript's non-public PlaceHolder field by reflection. If that field is renamed
	/// or removed, GetField gives null and the call throws, so this helper has to follow the
	/// field's name.
	/// </summary>
	static GameObject PlaceOf(GameObject topping) { return (GameObject)typeof(ToppingScript).GetField("PlaceHolder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(topping.GetComponent<ToppingScript>()); }

	[Fact]
	public void WholeRoundPlacesEveryToppingAndReturnsToMenu()
	{
		BakeBase("Tube3");
		Assert.True(Engine.Find("Base3").activeSelf && !Engine.Find("Base1").activeSelf);
		Assert.True(Engine.Find("Decoration8").activeSelf);
		// Live lists active objects that carry the component, in the order they were made; with
		// Tube3 the base brings 18 toppings, all named from Yellow.
		var Toppings = Live<ToppingScript>();
		Assert.Equal(18, Toppings.Length);
		Assert.All(Toppings, t => Assert.StartsWith("Yellow", t.name));
		// Each topping dragged onto its own placeholder must land exactly on it and be re-parented
		// under Plate.
		foreach (var Topping in Toppings)
		{
			var Place = PlaceOf(Topping);
			Drag(At(Topping), At(Place));
			Assert.Equal(At(Place), At(Topping));
			Assert.Same(Engine.Find("Plate").transform, Topping.transform.parent);
		}
		// Once the last topping is placed, the tray's renderer is off and the plate's
		// move-to-centre animation line has been written.
		Assert.False(Engine.Find("Tray").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Said("Plate plays animation PlateMoveToCenter"));
		// The end particles are expected 0.1 seconds later, then the menu after 5 more seconds,
		// with one play counted and one more interstitial shown.
		ReturnsToSelection(0.1f);
	}

	[Fact]
	public void DroppedToppingGoesBackAndTheCountFollowsTheBase()
	{
		BakeBase("Tube2");
		var Toppings = Live<ToppingScript>();
		Assert.Equal(17, Toppings.Length);
		// The level manager's count must match the live toppings: 17 for Tube2, against 18 for
		// Tube3 in the test above.
		Assert.Equal(17, Engine.Find("LevelManager").GetComponent<CakeLevelManagerScript>().ToppingsCount);
		var Start = At(Toppings[0]);
		Pointer("down", Start);
		Assert.True(PlaceOf(Toppings[0]).activeSelf);
		// The pointer goes to (0, -4), away from the placeholder, before release; after a second
		// the topping must be back exactly at its start and its placeholder hidden again.
		Do("move 0 -4", "up", "wait 1");
		Assert.Equal(Start, At(Toppings[0]));
		Assert.False(PlaceOf(Toppings[0]).activeSelf);
	}
}

public class FunnyStoreTests : Play
{
	/// <summary>The topmost fruit still in the cart: the last one made.</summary>
	static GameObject TopFruit() { return Live<FruitScript>().Last(); }

	[Fact]
	public void WholeRoundPlacesNineFruitsAndReturnsToMenu()
	{
		OpenLevel("FunnyStore");
		var Fruits = Live<FruitScript>();
		Assert.Equal(9, Fruits.Length);
		Assert.Equal(3, Fruits.Select(f => f.GetComponent<SpriteRenderer>().sprite.name).Distinct().Count());
		Assert.Equal(3, Fruits.Select(f => f.transform.localScale.x).Distinct().Count());
		// Placeholders start faded at alpha 100/255, about 0.392, compared to three decimals;
		// placing a fruit raises its placeholder to 1.
		Assert.All(Fruits, f => Assert.Equal(100f / 255f, f.GetComponent<FruitScript>().PlaceHolder.GetComponent<SpriteRenderer>().color.a, 3));
		// At 3.5 seconds the level is not ready: the drop below leaves all nine fruits live, so it
		// placed nothing.
		Do("wait 3.5");
		Drag(At(TopFruit()), At(TopFruit().GetComponent<FruitScript>().PlaceHolder));
		Assert.Equal(9, Live<FruitScript>().Length);
		Do("wait 0.5");
		for (var Placed = 0; Placed < 9; Placed++)
		{
			var Place = TopFruit().GetComponent<FruitScript>().PlaceHolder;
			// The drop lands 0.3 units right of and above the placeholder, so a near miss must
			// still snap.
			Drag(At(TopFruit()), new Vector2(At(Place).x + 0.3f, At(Place).y + 0.3f));
			Assert.Equal(1f, Place.GetComponent<SpriteRenderer>().color.a);
			Assert.Equal("Jump", Place.GetComponent<Animator>().State);
		}
		Do("wait 2.1");
		// 2.1 seconds after the ninth fruit, every live object named from Placeholder must be in
		// its OnComplete state.
		Assert.All(Live<Animator>().Where(o => o.name.StartsWith("Placeholder")), p => Assert.Equal("OnComplete", p.GetComponent<Animator>().State));
		ReturnsToSelection(0f);
	}

	[Fact]
	public void DroppedFruitGoesBackAndFollowsTheNextDrag()
	{
		OpenLevel("FunnyStore");
		Do("wait 4.1");
		var Fruit = TopFruit();
		var Start = At(Fruit);
		Drag(Start, new Vector2(0f, 4f));
		Do("wait 1");
		Assert.True(Vector2.Distance(Start, At(Fruit)) < 0.01f);
		Pointer("down", Start);
		// Both moves go to the same point, and the fruit must end on (0, 4), so after a failed
		// drop the next drag still follows the pointer.
		Do("move 0 4", "move 0 4");
		Assert.True(Vector2.Distance(new Vector2(0f, 4f), At(Fruit)) < 0.01f);
	}
}

public class SilhouettesTests : Play
{
	/// <summary>Picks up the vegetable that the hand brings and washes it under the water.</summary>
	static GameObject Wash()
	{
		var Veg = Live<VegScript>().Single();
		Pointer("down", At(Veg));
		Pointer("move", At("Water"));
		Do("wait 2");
		// Two seconds over the water must hide the vegetable's first child and show Boy.
		Assert.False(Veg.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Engine.Find("Boy").activeSelf);
		return Veg;
	}

	[Fact]
	public void WholeRoundWashesAndPlacesThreeVegetablesAndReturnsToMenu()
	{
		OpenLevel("Silhouettes");
		for (var Placed = 0; Placed < 3; Placed++)
		{
			Do("wait 3.1");
			Assert.True(Engine.Find("Hand").activeSelf);
			var Place = Wash().GetComponent<VegScript>().PlaceHolder;
			Assert.True(Said("WaterParticles plays particles"));
			Pointer("move", At(Place));
			Do("up");
			// Once a washed vegetable is released on its placeholder, no vegetable is live and the
			// placeholder is fully opaque.
			Assert.Empty(Live<VegScript>());
			Assert.Equal(1f, Place.GetComponent<SpriteRenderer>().color.a);
		}
		Do("wait 1");
		Assert.True(Said("Silhouette1 plays animation POnLevelComplete"));
		ReturnsToSelection(1f);
	}

	/// <summary>A tap while the vegetable glides back starts no new drag.</summary>
	[Fact]
	public void DirtyVegetableDoesNotSnapAndGoesBackIntoTheHand()
	{
		OpenLevel("Silhouettes");
		Do("wait 2.1");
		var Veg = Live<VegScript>().Single();
		var Place = Veg.GetComponent<VegScript>().PlaceHolder;
		var Start = At(Veg);
		// An unwashed vegetable dropped on its placeholder must not end on it.
		Drag(Start, At(Place));
		Assert.NotEqual(At(Place), At(Veg));
		Do("wait 0.1");
		// The press comes 0.1 seconds into the glide back; per the summary it starts no drag, so
		// after 1.5 seconds the vegetable is within 0.1 of its start and back under Hand.
		Drag(At(Veg), new Vector2(0f, -4f));
		Do("wait 1.5");
		Assert.True(Vector2.Distance(Start, At(Veg)) < 0.1f);
		Assert.True(Engine.Find("Hand").activeSelf);
		Assert.Same(Engine.Find("Hand").transform, Veg.transform.parent);
		Wash();
		// A washed vegetable released at (-3, -3), away from its placeholder, must also stay under
		// Hand and stay live.
		Pointer("move", new Vector2(-3f, -3f));
		Do("up", "wait 1.5");
		Assert.Same(Engine.Find("Hand").transform, Veg.transform.parent);
		Assert.Contains(Veg, Live<VegScript>());
	}
}

public class SortingTests : Play
{
	static GameObject TruckFor(GameObject item, bool same)
	{
		// Single throws unless exactly one truck matches, so calls with both true and false for
		// one item require exactly two trucks, one with the item's TagToMatch and one without.
		return Live<TruckScript>().Single(t => (t.GetComponent<TruckScript>().TagToMatch == item.GetComponent<SortingItemScript>().TagToMatch) == same);
	}

	/// <summary>
	/// Items placed on a truck are parented to it, so only the unparented ones count as on the
	/// belt.
	/// </summary>
	static GameObject[] OnBelt() { return Live<SortingItemScript>().Where(i => i.transform.parent == null).ToArray(); }

	[Fact]
	public void TwoWholeRoundsSortTheItemsAndReturnToMenu()
	{
		OpenLevel("Sorting");
		for (var Round = 0; Round < 2; Round++)
		{
			// After 7.5 seconds, six items must be on the belt, each within 0.1 of its
			// placeholder.
			Do("wait 7.5");
			Assert.Equal(6, OnBelt().Length);
			Assert.All(OnBelt(), i => Assert.True(Vector2.Distance(At(i), At(i.GetComponent<SortingItemScript>().PlaceHolder)) < 0.1f));
			foreach (var Truck in Live<TruckScript>())
			{
				var Item = OnBelt().First(i => i.GetComponent<SortingItemScript>().TagToMatch == Truck.GetComponent<TruckScript>().TagToMatch);
				// Each truck's icon sprite is named "Icon" followed by the name of the first child
				// of an item with the truck's tag.
				Assert.Equal("Icon" + Item.transform.GetChild(0).name, Engine.Find(Truck.name + "Icon").GetComponent<SpriteRenderer>().sprite.name);
			}
			foreach (var Item in OnBelt())
			{
				Drag(At(Item), At(TruckFor(Item, true)));
				Do("wait 0.3");
				Assert.Same(TruckFor(Item, true).transform, Item.transform.parent);
			}
			Assert.True(Said("Shutter plays animation ShutterOpen"));
			// The shutter opens once all six items are placed; 4.1 seconds later the first truck
			// is past x = -10 and the shutter has closed, and the loop repeats this for a second
			// round.
			Do("wait 4.1");
			Assert.True(At(Live<TruckScript>()[0]).x < -10f);
			Assert.True(Said("Shutter plays animation ShutterClose"));
		}
		Assert.Empty(OnBelt());
		ReturnsToSelection(0.5f);
	}

	[Fact]
	public void WrongTruckOrElsewhereSendsTheItemBackToTheBelt()
	{
		OpenLevel("Sorting");
		Do("wait 7");
		foreach (var Target in new[] { "wrong truck", "elsewhere" })
		{
			var Item = OnBelt()[0];
			// The same check runs for a drop on the other truck and a drop at (0, 0); both must
			// leave the item unparented, within 0.2 of its slot, and still moving along x 0.2
			// seconds later.
			Drag(At(Item), Target == "elsewhere" ? new Vector2(0f, 0f) : At(TruckFor(Item, false)));
			Do("wait 1");
			var Slot = Item.GetComponent<SortingItemScript>().PlaceHolder;
			Assert.Null(Item.transform.parent);
			Assert.True(Vector2.Distance(At(Slot), At(Item)) < 0.2f, Target);
			var Before = At(Item).x;
			Do("wait 0.2");
			Assert.NotEqual(Before, At(Item).x);
		}
	}

	[Fact]
	public void ItemSlidingBackOverItsTruckIsPlacedOnIt()
	{
		OpenLevel("Sorting");
		Do("wait 7");
		var Item = OnBelt()[0];
		var Truck = At(TruckFor(Item, true));
		var Slot = At(Item.GetComponent<SortingItemScript>().PlaceHolder);
		// The drop point lies beyond the truck on the line from the slot, 30% of their distance
		// further: with the slot at (0, 0) and the truck at (2, 0) it is (2.6, 0), so the item
		// slides back across the truck and must be placed on it.
		DropAt(Item, new Vector2(Truck.x + (Truck.x - Slot.x) * 0.3f, Truck.y + (Truck.y - Slot.y) * 0.3f));
		Assert.Same(TruckFor(Item, true).transform, Item.transform.parent);
		Assert.Equal("ItemOnPlaced", Item.transform.GetChild(0).GetComponent<Animator>().State);
	}
}

public class RestartTests : Play
{
	[Fact]
	public void RestartCountsAPlayShowsAnInterstitialAndReloadsTheSameLevel()
	{
		foreach (var Level in new[] { "Shapes", "MommyCake", "FunnyStore", "Silhouettes", "Sorting" })
		{
			// Player.Start runs again for each level, and NoOfPlays is expected to be 1 after each
			// restart, so each level is counted from that start.
			Player.Start();
			OpenLevel(Level);
			var Interstitials = HZInterstitialAd.Shown;
			// 0.04 seconds after Restart, the same scene must be loaded again, with one more
			// interstitial and LoadFromPrevious at 0.
			Do("wait 1", "button LevelManager Restart", "wait 0.04");
			Assert.Equal(Level, Engine.SceneName);
			Assert.Equal(1, Prefs("NoOfPlays"));
			Assert.Equal(Interstitials + 1, HZInterstitialAd.Shown);
			Assert.Equal(0, Prefs("LoadFromPrevious"));
		}
	}
}
