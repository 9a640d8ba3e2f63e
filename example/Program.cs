// The start: does the engine's part for the game's scenes, a quarter of a second a frame.
using System;
using System.IO;
using UnityEngine;

// The first scene.
new GameObject ("Splash").AddComponent<SplashLoader> ();
while (Application.loadedLevelName != "MainMenu")
	Engine.Frame (0.25f);

// A level: the player walks toward the goal, under a flickering light.
GameObject player = new GameObject ("Player");
player.transform.position = new Vector3 (0, 0, 12);
new GameObject ("Goal").AddComponent<ProximityWinTrigger> ().player = player.transform;
Light light = new GameObject ("Lamp").AddComponent<Light> ();
light.intensity = 0.05f;
new GameObject ("Flicker").AddComponent<mertsaushiy_svet> ()._light = light;
FadeInOut fade = new GameObject ("Fade").AddComponent<FadeInOut> ();
while (Application.loadedLevelName != "win-1") {
	float intensity = light.intensity, alpha = fade.alpha;
	if (player.transform.position.z > 0)
		player.transform.position = new Vector3 (0, 0, player.transform.position.z - 0.5f);
	Engine.Frame (0.25f);
	if (light.intensity != intensity || fade.alpha != alpha)
		Console.WriteLine ("{0:0.00} s: player at {1}, light {2:0.00}, fade {3:0.00}", Time.time, player.transform.position.z, light.intensity, fade.alpha);
}

// The progress, saved and read back.
ES2Settings settings = new ES2Settings (Path.Combine (AppContext.BaseDirectory, "progress.sav"));
using (ES2Writer writer = ES2Writer.Create (settings)) {
	writer.Write (player.transform.position, "position");
	writer.Write (Application.loadedLevelName, "level");
	writer.Save ();
}
using (ES2Reader reader = ES2Reader.Create (settings))
	Console.WriteLine ("Saved position {0}, level {1}", reader.Read<Vector3> ("position"), reader.Read<string> ("level"));
