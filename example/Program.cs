using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The host: builds the scene, then runs one step for each line of standard input. A line holds
// KeyCode names for its frames, a frame count (1 if none) and X,Y for the mouse; "?" prints the
// scene instead. After each step the GUI boxes of its last frame are printed.
Scene.Build();
for (string line; (line = Console.ReadLine()) != null;) {
	if (line.Trim() == "?") {
		PrintScene();
		continue;
	}
	int frames = 1;
	var keys = new List<KeyCode>();
	foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
		string[] mouse = word.Split(',');
		if (int.TryParse(word, out int count))
			frames = count;
		else if (mouse.Length == 2)
			Input.mousePosition = new Vector3(float.Parse(mouse[0]), float.Parse(mouse[1]), 0f);
		else if (Enum.TryParse(word, true, out KeyCode key))
			keys.Add(key);
		else
			Console.WriteLine("Unknown key " + word);
	}
	Scene.Play(frames, keys.ToArray());
	foreach (var (rect, content) in GUI.drawn)
		Console.WriteLine("GUI box " + rect + ": " + content);
}

static void PrintScene() {
	foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
		string line = shown.name + " at " + shown.transform.position;
		if (shown.transform.localScale != Vector3.one)
			line += ", scale " + shown.transform.localScale;
		if (shown.GetComponent<RectTransform>() is RectTransform rect)
			line += ", size " + rect.sizeDelta;
		if (shown.GetComponent<Renderer>() is Renderer renderer)
			line += ", material " + renderer.material;
		if (shown.GetComponent<Projector>() is Projector projector)
			line += ", projector " + projector.material;
		if (shown.GetComponent<Light>() is Light light)
			line += ", light range " + light.range;
		if (shown.GetComponent<Image>() is Image image)
			line += ", sprite " + image.sprite?.name;
		if (shown.GetComponent<AudioSource>() is AudioSource sound)
			line += ", playing " + sound.isPlaying;
		if (shown.GetComponent<CanvasScaler>() is CanvasScaler scaler)
			line += ", scale mode " + scaler.uiScaleMode;
		Console.WriteLine(line);
	}
}
