/*
 * Drives scene scripts through Engine.Frame at 0.25 s a frame and checks what they change. The
 * constructor runs before each test and calls LoadLevel, which clears earlier behaviours and
 * coroutines and sets the level name to "level".
 */
using UnityEngine;
using Xunit;

public class ScriptTests
{
	public ScriptTests ()
	{
		Application.LoadLevel ("level");
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame (0.25f);
	}

	[Fact]
	public void SplashLoadsMainMenuAfterOneSecond ()
	{
		new GameObject ().AddComponent<SplashLoader> ();
		Frames (4);
		Assert.Equal ("level", Application.loadedLevelName);
		Frames (1);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (5f, true)]
	[InlineData (6f, false)]
	public void WinLoadsFourSecondsAfterThePlayerComesNear (float distance, bool wins)
	{
		// The fade fields are static, so values left by earlier tests are reset first.
		FadeInOut.fadeDir = 0;
		FadeInOut.fadeSpeed = 0;
		GameObject player = new GameObject ();
		player.transform.position = new Vector3 (0, 0, distance);
		new GameObject ().AddComponent<ProximityWinTrigger> ().player = player.transform;
		Frames (16);
		Assert.Equal (wins ? 1 : 0, FadeInOut.fadeDir);
		Assert.Equal (wins ? 0.2f : 0f, FadeInOut.fadeSpeed);
		Assert.Equal ("level", Application.loadedLevelName);
		// At 5 the first frame starts dead with resumeAt 4 s after that frame's time. Fifteen more
		// frames add only 3.75 s, so the seventeenth frame resumes it and loads "win-1". At 6 the
		// strict < never triggers.
		Frames (1);
		Assert.Equal (wins ? "win-1" : "level", Application.loadedLevelName);
	}

	// lightDelay is 1 s, and a change waits until Time.time has passed it.
	[Fact]
	public void LightFlickersAtMostOncePerDelay ()
	{
		Light light = new GameObject ().AddComponent<Light> ();
		light.intensity = 0.05f;
		new GameObject ().AddComponent<mertsaushiy_svet> ()._light = light;
		Frames (1);
		Assert.Equal (0.15f, light.intensity, 4);
		Frames (4);
		Assert.Equal (0.15f, light.intensity, 4);
		Frames (1);
		Assert.Equal (0.05f, light.intensity, 4);
		Frames (5);
		Assert.Equal (0.15f, light.intensity, 4);
	}

	[Fact]
	public void FadeRisesAtItsSpeedAndStopsAtOne ()
	{
		FadeInOut fade = new GameObject ().AddComponent<FadeInOut> ();
		FadeInOut.fadeDir = 1;
		FadeInOut.fadeSpeed = 0.2f;
		Frames (4);
		// Four frames give 4 × 0.2 × 0.25 = 0.2. Twenty more would give 1.2, and the clamp holds
		// it at 1.
		Assert.Equal (0.2f, fade.alpha, 4);
		Frames (20);
		Assert.Equal (1f, fade.alpha);
	}
}
