using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at a level built by the example's level builders.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset(typeof(World).Assembly);
	}

	/// <summary>
	/// Loads the level and plays its first second, as a player would have seen it by then.
	/// </summary>
	protected static void Start(int level)
	{
		Levels.Start(level);
		Host.Run(1);
	}

	protected static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static Transform Player
	{
		get { return Find("Player").transform; }
	}

	protected static void Go(string place)
	{
		Player.position = Find(place).transform.position;
		Host.Run(0.1f);
	}

	protected static int PlayedCount(string clip)
	{
		return Host.Played.Count(c => c == clip);
	}

	protected static bool Drew(string what)
	{
		return Host.Drawn.Any(d => d.what == what);
	}

	protected static void Click(string caption)
	{
		var button = Host.Drawn.Last(d => d.kind == "button" && d.what == caption);
		Host.Click(button.rect.x + 1, button.rect.y + 1);
		Host.Frame();
		Host.Frame();
	}
}
