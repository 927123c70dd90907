/*
 * Runs the Game scene to check the day-night value. During play it moves away from 0 and drives
 * the skybox blend, moon height, sun intensity, ambient light, fog and the lamps. A value set to
 * 0.5 before play is expected to stay where it is, with the lamps on.
 */
using UnityEngine;
using Xunit;

public class DayNightTests
{
	[Fact]
	public void NightFallsDuringPlayAndPropsFollow()
	{
		using var s = new Session().Play();
		var cm = Chunk_Manager.P;
		var moon = GameObject.Find("Moon").transform;
		Assert.Equal(0, cm.GetDayNightTime());
		Assert.All(Session.FindAll<DayNightRendereEnable>(), l => Assert.False(l.renderer.enabled));
		// After 33 s of play the time is expected to be between 0.55 and 0.65.
		s.R.Run(33);
		float t = cm.GetDayNightTime();
		Assert.InRange(t, 0.55f, 0.65f);
		var lamps = Session.FindAll<DayNightRendereEnable>();
		Assert.NotEmpty(lamps);
		Assert.All(lamps, l => Assert.True(l.renderer.enabled));
		Assert.Equal(t, cm.skyBoxMaterial.GetFloat("_Blend"), 2);
		// Moon height follows Lerp(-100, 150, t). At t = 0.6 that is -100 + 250 × 0.6 = 50, and
		// the moon may sit up to 1 below it.
		Assert.InRange(moon.localPosition.y, Mathf.Lerp(-100, 150, t) - 1, Mathf.Lerp(-100, 150, t));
		Assert.True(cm.sunLight.intensity < 0.95f, "sun dims: " + cm.sunLight.intensity);
		Assert.True(RenderSettings.ambientLight.r < 0.78f && RenderSettings.fogEndDistance < 298, "ambient and fog darken");
	}

	[Fact]
	public void HalfwayTimeKeepsTheCycleOff()
	{
		using var s = new Session();
		s.R.Run(0.1f);
		// The value is set before Play, and it must still read 0.5 after a second of play.
		Chunk_Manager.P.dayNightTime = 0.5f;
		s.Play(1);
		Assert.Equal(0.5f, Chunk_Manager.P.GetDayNightTime());
		Assert.All(Session.FindAll<DayNightRendereEnable>(), l => Assert.True(l.renderer.enabled));
	}
}
