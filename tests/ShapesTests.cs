using System.Linq;
using UnityEngine;
using Xunit;

public class ShapesTests : Play
{
	/// <summary>Opens the level and rolls the dough 18 times, until the drawer opens with the cutters.</summary>
	static void RollDough()
	{
		OpenLevel("Shapes");
		Do("wait 3.1");
		var Dough = Engine.Find("Dough").GetComponent<SpriteRenderer>();
		Pointer("down", At("Roller"));
		for (var Pass = 1; Pass <= 18; Pass++)
		{
			Do("move 0 -1", "move 0 3");
			Assert.Equal(Pass < 6 ? "Dough1" : Pass < 12 ? "Dough2" : "Dough3", Dough.sprite.name);
		}
		Assert.True(Said("Roller plays animation RollerMoveBack"));
		Do("wait 2.6");
	}

	static GameObject[] Outlines(GameObject cutter) { return Engine.Objects.Where(o => o.activeInHierarchy && o.name.StartsWith("Outline") && o.tag == cutter.GetComponent<ShapeScript>().ObjectTag.ToString()).ToArray(); }

	/// <summary>Drags each cutter onto each of its outlines that is left, and waits for the biscuit.</summary>
	static void CutAll()
	{
		foreach (var Cutter in Live<ShapeScript>())
		{
			foreach (var Outline in Outlines(Cutter))
			{
				Drag(At(Cutter), At(Outline));
				Do("wait 2.5");
			}
		}
	}

	/// <summary>Cuts a biscuit at each outline, then feeds each character its two biscuits.</summary>
	[Fact]
	public void WholeRoundFeedsFiveCharactersAndReturnsToMenu()
	{
		RollDough();
		Assert.Equal(5, Live<ShapeScript>().Length);
		Assert.All(Live<ShapeScript>(), c => Assert.Equal(2, Outlines(c).Length));
		CutAll();
		Assert.Equal(10, Live<BuiscuitScript>().Length);
		Do("wait 1.6");
		Assert.False(Engine.Find("Drawer").activeSelf);
		Assert.Equal(3, Live<CharScript>().Length);
		for (var Fed = 0; Fed < 5;)
		{
			foreach (var Character in Live<CharScript>())
			{
				foreach (var Biscuit in Live<BuiscuitScript>().Where(b => b.tag == Character.tag))
				{
					Drag(At(Biscuit), At(Character));
				}
				Fed++;
			}
			Do("wait 1.6");
		}
		Assert.Empty(Live<CharScript>());
		ReturnsToSelection(1f);
	}

	/// <summary>Only a collider with a Rigidbody2D triggers: a biscuit dragged over its twin leaves it be.</summary>
	[Fact]
	public void BiscuitDraggedOverItsTwinFeedsTheCharacterAndLeavesTheTwin()
	{
		RollDough();
		CutAll();
		Do("wait 1.6");
		var Character = Live<CharScript>()[0];
		var Pair = Live<BuiscuitScript>().Where(b => b.tag == Character.tag).OrderByDescending(b => At(b).y).ToArray();
		var Lies = At(Pair[1]);
		Pointer("down", At(Pair[0]));
		Pointer("move", Lies);
		Pointer("move", At(Character));
		Do("up", "wait 1");
		Assert.True(Said(Character.name + " plays sound Yum"));
		Assert.False(Pair[0].activeSelf);
		Assert.True(Pair[1].activeSelf);
		Assert.Equal(Lies, At(Pair[1]));
	}

	/// <summary>A cutter that slides back over its outline stops there and bakes.</summary>
	[Fact]
	public void DroppedCuttersAndBiscuitsGoBackAndBiscuitsWaitForTheCharacters()
	{
		RollDough();
		var Spot = new Vector2(7.5f, -4f);
		var Cutter = Live<ShapeScript>()[0];
		var Start = At(Cutter);
		Assert.Equal(Spot, DropAt(Cutter, Spot));
		Assert.Equal(Start, At(Cutter));
		var Outline = Outlines(Cutter).OrderBy(o => At(o).y).First();
		DropAt(Cutter, new Vector2(Start.x, -4f));
		Assert.Equal(At(Outline), At(Cutter));
		Do("wait 2.5");
		var Biscuit = Live<BuiscuitScript>().Single();
		var Lies = At(Biscuit);
		Assert.Equal(At(Outline), Lies);
		Assert.Equal(Start, At(Cutter));
		Assert.Equal(Lies, DropAt(Biscuit, Spot));
		CutAll();
		Do("wait 1.6");
		Assert.Equal(Spot, DropAt(Biscuit, Spot));
		Assert.Equal(Lies, At(Biscuit));
	}
}
