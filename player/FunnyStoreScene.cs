using UnityEngine;

/// <summary>
/// The FunnyStore level: the cart that rolls in, twelve fruit prefabs and nine outlines, each under
/// a parent of its own.
/// </summary>
public static class FunnyStoreScene
{
	static readonly string[] Names = { "Apple", "Banana", "Cherry", "Grapes", "Lemon", "Mango", "Orange", "Pear", "Pineapple", "Plum", "Strawberry", "Watermelon" };

	public static void Build()
	{
		Scenes.Camera("StoreMusic");
		var Fruits = new GameObject[12];
		for (var i = 0; i < 12; i++)
		{
			Fruits[i] = Engine.Prefab(Scenes.Make(Names[i], 0f, 0f).Draw(Names[i]).Add<Rigidbody2D>().Box().Sound("Pop").Add<FruitScript>());
		}
		var Placeholders = new GameObject[9];
		for (var i = 0; i < 9; i++)
		{
			var Parent = Scenes.Make("PlaceholderParent" + (i + 1), 1.5f + 2.5f * (i % 3), 2.5f - 2.5f * (i / 3));
			Placeholders[i] = Scenes.Make("Placeholder" + (i + 1), 0f, 0f, Parent).Draw(null).Add<Animator>();
		}
		Scenes.LevelManager().Add<FunnyStoreLevelManagerScript>("Cart", Scenes.Make("Cart", -15f, -2.15f).Draw("Cart").Add<CartScript>(),
			"Fruits", Fruits, "Placeholders", Placeholders, "Particles", Scenes.Particles());
	}
}
