/*
 * Reads commands from standard input, one per line, and turns each into an engine call. The first
 * whitespace-separated word picks the action. Game time moves only through Engine.Step, which runs
 * once per pointer command and as many times as a wait asks for.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, loads the first one, then runs typed commands, one a line.
/// </summary>
public static class Player
{
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene("SplashScreen");
	}

	public static void Run(string line)
	{
		var Words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (Words.Length == 0)
		{
			return;
		}
		// A missing word gives IndexOutOfRangeException and an unreadable number gives
		// FormatException; both are reported as a bad command. Any other exception, including one
		// from a method called through "button", propagates out of Run.
		try
		{
			switch (Words[0])
			{
				case "wait":
					// Seconds are turned into whole frames: "wait 0.5" gives 0.5 / 0.02 = 25
					// frames. Math.Round rounds halves to even, so "wait 0.01" gives 0.5, which
					// rounds to 0 frames, and no step is taken.
					for (var Frames = (int)Math.Round(Number(Words[1]) / Engine.FrameLength); Frames > 0; Frames--)
					{
						Engine.Step();
					}
					return;
				case "down":
					Engine.Press(new Vector2(Number(Words[1]), Number(Words[2])));
					return;
				case "move":
					Engine.Move(new Vector2(Number(Words[1]), Number(Words[2])));
					return;
				case "up":
					Engine.Release();
					return;
				case "button":
					Button(Words[1], Words[2], Words.Skip(3).ToArray());
					return;
				case "seed":
					UnityEngine.Random.InitState(int.Parse(Words[1]));
					return;
				case "show":
					Console.WriteLine(Engine.Describe());
					return;
			}
			Console.WriteLine("unknown command: " + line);
		}
		catch (Exception Error) when (Error is IndexOutOfRangeException || Error is FormatException)
		{
			Console.WriteLine("bad command: " + line);
		}
	}

	/// <summary>What a UI button's OnClick does: calls a public method on the object's behaviours.</summary>
	static void Button(string name, string method, object[] args)
	{
		var Target = Engine.Find(name);
		if (Target == null)
		{
			Console.WriteLine("no object named " + name);
			return;
		}
		var Called = false;
		foreach (var Behaviour in Target.GetComponents<MonoBehaviour>())
		{
			// Every behaviour on the object with a public instance method of that name and
			// parameter count is called. The arguments stay strings, so a method with non-string
			// parameters throws, and overloads sharing the name make GetMethod throw.
			var Method = Behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
			if (Method != null && Method.GetParameters().Length == args.Length)
			{
				Method.Invoke(Behaviour, args);
				Called = true;
			}
		}
		if (!Called)
		{
			Console.WriteLine(name + " has no button method " + method);
		}
	}

	/// <summary>
	/// Invariant culture, so "1.5" parses the same whatever the machine's locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Main()
	{
		Start();
		string Line;
		while ((Line = Console.ReadLine()) != null)
		{
			Run(Line);
		}
	}
}
