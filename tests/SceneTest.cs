using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is one, as in Unity: tests take turns with it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the example's scene and plays it through the player loop, as the host does;
/// what the scripts log is kept.
/// </summary>
public abstract class SceneTest {
	protected readonly StringWriter log = new StringWriter();

	protected SceneTest() {
		Console.SetOut(log);
		PlayerLoop.Clear();
		Scene.Build();
	}

	protected string[] Lines(string part) => log.ToString().Split('\n').Where(line => line.Contains(part)).ToArray();

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
