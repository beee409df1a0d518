/*
 * Registers each level's build method under its scene name and supplies the helpers that the scene
 * builders chain. Make creates and places an object. Add, Draw, Sound and Box attach a component,
 * set its fields by reflection through Engine.Set, and return the same GameObject, so further
 * calls keep adding to that object. Camera, LevelManager and Particles make the pieces that
 * several levels share.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as the scene files would: blank placeholder sprites named after
/// what they show, the serialized fields set, and the tags that the scripts look for.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("SplashScreen", SplashScreen);
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("Shapes", ShapesScene.Build);
		Engine.Register("MommyCake", MommyCakeScene.Build);
		Engine.Register("FunnyStore", FunnyStoreScene.Build);
		Engine.Register("Silhouettes", SilhouettesScene.Build);
		Engine.Register("Sorting", SortingScene.Build);
	}

	static void SplashScreen()
	{
		Make("SplashScreen", 0f, 0f).Draw("SplashLogo").Add<SplashScreenScript>();
		Make("ADM", 0f, 0f, null, "ADM").Add<HeyZapScript>("HeyZapID", "made-up-heyzap-id");
	}

	static void MainMenu()
	{
		Camera("MenuMusic");
		Make("Background", 0f, 0f).Draw("MenuBackground").Add<BackgroundImageScript>();
		var Menu = Make("MainMenu", 0f, 0f).Sound("Click");
		var Settings = Make("SettingsPanel", 0f, 0f, null, "Untagged", false).Add<Animator>();
		var Rateus = Make("RateusPanel", 0f, 0f, null, "Untagged", false).Draw("RateusPanel").Sound("RateUs");
		Menu.Add<MainMenuScript>(
			"LevelSelectionPanel", Make("LevelSelectionPanel", 0f, 0f, null, "Untagged", false).Draw("LevelSelectionPanel"),
			"RateusPanel", Rateus,
			"SettingsPanel", Settings,
			"SettingsButton", Make("SettingsButton", 7f, 4f, Menu).Add<Animator>(),
			"MusicButton", Make("MusicButton", -1f, 0f, Settings).Add<Image>(),
			"SoundButton", Make("SoundButton", 1f, 0f, Settings).Add<Image>(),
			"MusicON", new Sprite("MusicON"), "MusicOFF", new Sprite("MusicOFF"),
			"SoundON", new Sprite("SoundON"), "SoundOFF", new Sprite("SoundOFF"));
	}

	/// <summary>An object at x, y from its parent.</summary>
	public static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		// An object made inactive is skipped, along with its children, by tag searches, clicks,
		// triggers and Start/Update until it is activated.
		var Made = new GameObject(name) { tag = tag, activeSelf = active };
		Made.transform.SetParent(parent?.transform);
		// Set after SetParent, which keeps the world position, so x and y end up relative to the
		// parent. A child at (0, 0) under a parent at (1.5, 2.5) sits at world (1.5, 2.5).
		Made.transform.localPosition = new Vector2(x, y);
		return Made;
	}

	/// <summary>Adds a component and sets its fields, given as name, value pairs.</summary>
	public static GameObject Add<T>(this GameObject target, params object[] fields) where T : Component, new()
	{
		var Added = target.AddComponent<T>();
		// Fields must come in name, value pairs: an odd count throws on fields[i + 1], and a name
		// that is not a field of T makes GetField give null and Set throw.
		for (var i = 0; i < fields.Length; i += 2)
		{
			Engine.Set(Added, (string)fields[i], fields[i + 1]);
		}
		// Returns the object, not the component, so chained calls keep adding components to the
		// same object.
		return target;
	}

	public static GameObject Draw(this GameObject target, string sprite, float width = 1f)
	{
		// A null name gives a renderer with no sprite, which is how the blank slots are made.
		return target.Add<SpriteRenderer>("sprite", sprite == null ? null : new Sprite(sprite, width));
	}

	public static GameObject Sound(this GameObject target, string clip)
	{
		return target.Add<AudioSource>("clip", new AudioClip(clip));
	}

	public static GameObject Box(this GameObject target, bool enabled = true, float width = 1f, float height = 1f)
	{
		return target.Add<BoxCollider2D>("enabled", enabled, "size", new Vector2(width, height));
	}

	/// <summary>MainCamera with its music.</summary>
	public static void Camera(string music)
	{
		// Moved to z = -10 after Make, which only sets x and y.
		var Made = Make("MainCamera", 0f, 0f, null, "MainCamera").Add<Camera>().Sound(music);
		Made.transform.position = new Vector3(0f, 0f, -10f);
	}

	public static GameObject LevelManager()
	{
		// Tagged LevelManager and carrying the level-complete sound; each scene adds its own
		// manager script to it.
		return Make("LevelManager", 0f, 0f, null, "LevelManager").Sound("LevelComplete");
	}

	/// <summary>The six celebration prefabs, each gone a few seconds after it appears.</summary>
	public static GameObject[] Particles()
	{
		var Made = new GameObject[6];
		for (var i = 0; i < 6; i++)
		{
			// Taken out of the scene list, so these neither start nor update until copied; each
			// copy is set to destroy itself after a TTL of 3.
			Made[i] = Engine.Prefab(Make("Particles" + (i + 1), 0f, 0f).Add<ParticleSystem>().Add<GenericObjectDestroyerScript>("DestroyDelayed", true, "TTL", 3));
		}
		return Made;
	}
}
