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

	/// <summary>Cuts a biscuit at each outline, then feeds each character its two biscuits.</summary>
	[Fact]
	public void WholeRoundFeedsFiveCharactersAndReturnsToMenu()
	{
		RollDough();
		Assert.Equal(5, Live<ShapeScript>().Length);
		foreach (var Cutter in Live<ShapeScript>())
		{
			Assert.Equal(2, Outlines(Cutter).Length);
			foreach (var Outline in Outlines(Cutter))
			{
				Drag(At(Cutter), At(Outline));
				Do("wait 2.5");
			}
		}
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
}
