using System.Linq;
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
		Do("up", "wait 6.1");
		Assert.True(Engine.Find("DTubes").activeSelf);
		Pointer("down", At("DesignerTube2"));
		Do("up", "wait 9.1");
	}

	static GameObject PlaceOf(GameObject topping) { return (GameObject)Engine.Get(topping.GetComponent<ToppingScript>(), "PlaceHolder"); }

	[Fact]
	public void WholeRoundPlacesEveryToppingAndReturnsToMenu()
	{
		BakeBase("Tube3");
		Assert.True(Engine.Find("Base3").activeSelf && !Engine.Find("Base1").activeSelf);
		Assert.True(Engine.Find("Decoration8").activeSelf);
		var Toppings = Live<ToppingScript>();
		Assert.Equal(18, Toppings.Length);
		Assert.All(Toppings, t => Assert.StartsWith("Yellow", t.name));
		foreach (var Topping in Toppings)
		{
			var Place = PlaceOf(Topping);
			Drag(At(Topping), At(Place));
			Assert.Equal(At(Place), At(Topping));
			Assert.Same(Engine.Find("Plate").transform, Topping.transform.parent);
		}
		Assert.False(Engine.Find("Tray").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Said("Plate plays animation PlateMoveToCenter"));
		ReturnsToSelection(0.1f);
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
		Assert.All(Fruits, f => Assert.Equal(100f / 255f, f.GetComponent<FruitScript>().PlaceHolder.GetComponent<SpriteRenderer>().color.a, 3));
		Do("wait 3.5");
		Drag(At(TopFruit()), At(TopFruit().GetComponent<FruitScript>().PlaceHolder));
		Assert.Equal(9, Live<FruitScript>().Length);
		Do("wait 0.5");
		for (var Placed = 0; Placed < 9; Placed++)
		{
			var Place = TopFruit().GetComponent<FruitScript>().PlaceHolder;
			Drag(At(TopFruit()), new Vector2(At(Place).x + 0.3f, At(Place).y + 0.3f));
			Assert.Equal(1f, Place.GetComponent<SpriteRenderer>().color.a);
			Assert.Equal("Jump", Place.GetComponent<Animator>().State);
		}
		Do("wait 2.1");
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
		Do("move 0 4", "move 0 4");
		Assert.True(Vector2.Distance(new Vector2(0f, 4f), At(Fruit)) < 0.01f);
	}
}
