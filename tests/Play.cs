using System;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through player/'s commands, as a person at the keyboard would.</summary>
public abstract class Play
{
	protected Play() { Player.Start(); }

	protected static void Do(params string[] commands)
	{
		foreach (var Command in commands)
		{
			Player.Run(Command);
		}
	}

	protected static void Pointer(string verb, Vector2 at) { Player.Run(FormattableString.Invariant($"{verb} {at.x} {at.y}")); }

	/// <summary>Presses on one point, moves to another and lets go.</summary>
	protected static void Drag(Vector2 from, Vector2 to)
	{
		Pointer("down", from);
		Pointer("move", to);
		Do("up");
	}

	/// <summary>Drags a piece to a spot and lets go; gives where it was while held there.</summary>
	protected static Vector2 DropAt(GameObject piece, Vector2 spot)
	{
		Pointer("down", At(piece));
		Pointer("move", spot);
		var Held = At(piece);
		Do("up", "wait 1");
		return Held;
	}

	protected static Vector2 At(GameObject shown) { return shown.transform.position; }

	protected static Vector2 At(string name) { return At(Engine.Find(name)); }

	/// <summary>The active objects that carry a T, in the order they were made.</summary>
	protected static GameObject[] Live<T>() { return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<T>() != null).ToArray(); }

	protected static bool Said(string text) { return Engine.Lines.Any(l => l.Contains(text)); }

	protected static int Prefs(string key) { return PlayerPrefs.GetInt(key); }

	protected static void OpenLevel(string level) { Do("wait 1.1", "button MainMenu LoadLevel " + level, "wait 0.04"); Assert.Equal(level, Engine.SceneName); }

	/// <summary>The end of a round: particles, then after five seconds the level selection.</summary>
	protected static void ReturnsToSelection(float particlesIn)
	{
		var Interstitials = HZInterstitialAd.Shown;
		Do(FormattableString.Invariant($"wait {particlesIn}"));
		Assert.Contains(Engine.Objects, o => o.name.StartsWith("Particles"));
		Do("wait 5");
		Assert.Equal("MainMenu", Engine.SceneName);
		Do("wait 0.04");
		Assert.True(Engine.Find("LevelSelectionPanel").activeSelf);
		Assert.Equal(1, Prefs("NoOfPlays"));
		Assert.Equal(Interstitials + 1, HZInterstitialAd.Shown);
	}
}
