/*
 * Gives tests a base class whose constructor calls Engine.Reset, puts the public static fields of
 * three game classes back to values captured when the class first loaded, then calls Scenes.Setup.
 * Helpers load scenes, find objects by name, fake trigger entries and read labels. Parallel test
 * runs are turned off because this static state is shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new world: no objects, no saved prefs, the game's static state as at start,
/// and the example's scenes registered.
/// </summary>
public abstract class World
{
	/// <summary>
	/// Captured once, at type initialization; arrays are cloned so later element writes never reach
	/// the snapshot.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> start = new[] { typeof(GameContext), typeof(UserLevelMap), typeof(GameMananger) }
		.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object value)
	{
		Array array = value as Array;
		return array != null ? array.Clone() : value;
	}

	protected World()
	{
		Engine.Reset();
		// Cloning again keeps each test's writes out of the stored arrays.
		foreach (KeyValuePair<FieldInfo, object> field in start) field.Key.SetValue(null, Copy(field.Value));
		Scenes.Setup();
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static Vector3 Tile(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	protected static void EnterTile(string tile)
	{
		// Sends OnTriggerEnter to the object named PosBoom with the tile's collider, as if a
		// trigger entered that tile.
		GameObject.Find("PosBoom").SendMessage("OnTriggerEnter", Find<Collider>(tile));
	}

	protected static string Text(string label)
	{
		return Find<UILabel>(label).text;
	}

	protected static int Count(string name)
	{
		// Counts every Transform whose name matches exactly, including duplicates.
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
	}
}
