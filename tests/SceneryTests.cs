/*
 * Checks scenery in a running Game scene. It covers the current node's sky layer and how its
 * symbols swap on a stage change, small animated props over 0.3 s, and the car's shadow, wheel
 * dust, flare, eyelids and blinking.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	/// <summary>
	/// Single fails unless exactly one sky layer has the tag.
	/// </summary>
	static ChunkSky Layer(string tag) { return Session.FindAll<ChunkSky>().Single(c => c._tag == tag); }
	/// <summary>
	/// The name of each symbol's child when it has exactly one, otherwise empty text.
	/// </summary>
	static string[] Symbols() { return Session.FindAll<SkySymbol>().Select(s => s.transform.childCount == 1 ? s.transform.GetChild(0).name : "").ToArray(); }

	[Fact]
	public void TheCurrentNodesSkyLayerRisesWithItsSymbols()
	{
		using var s = new Session().Play();
		var tehran = Layer("Tehran").eD_spine;
		Assert.True(tehran.gameObject.activeSelf);
		// The Tehran layer is on and has risen into -75 to 0, while the road layer is off.
		Assert.InRange(tehran.localPosition.y, -75, 0);
		Assert.False(Layer("Road").eD_spine.gameObject.activeSelf);
		// Expects four symbols, two of each Tehran kind. They are sorted by name first, so the
		// order in the scene does not matter.
		Assert.Equal(new[] { "Tehran_Symbol1(Clone)", "Tehran_Symbol1(Clone)", "Tehran_Symbol2(Clone)", "Tehran_Symbol2(Clone)" }, Symbols().OrderBy(n => n));
		float top = tehran.localPosition.y;
		// After GotoNextStage(false) the road layer shows within 0.5 s, the city symbol plays its
		// change and every symbol is a Karaj_Road one.
		Chunk_Manager.P.map.GotoNextStage(false);
		s.R.Run(0.5f);
		Assert.True(Layer("Road").eD_spine.gameObject.activeSelf);
		Assert.True(Session.Find<SkyCitySymbol>().animator.GetBool("change"));
		Assert.All(Symbols(), n => Assert.StartsWith("Karaj_Road_Symbol", n));
		s.R.Run(3);
		Assert.True(tehran.localPosition.y < top, "the old layer sinks");
		Assert.False(Session.Find<SkyCitySymbol>().animator.GetBool("change"));
	}

	[Fact]
	public void SmallAnimatorsMoveTheirProps()
	{
		using var s = new Session().Play();
		var coin = Session.Find<Rotator>().transform;
		var tree = Session.Find<RotateAnim>().transform;
		var cam = CameraCollection.P.transform.position;
		// A bubble more than 60 units from the camera must keep its scale. The Model of the tree
		// spawned at (10, 9) is the near bubble, and it must change.
		var far = Session.FindAll<BubbleAnim>().First(b => Vector3.Distance(b.transform.position, cam) > 60).transform;
		var bubble = Session.Spawn("tree", 10, 9).transform.Find("Model");
		var smoke = Session.Find<Kaf>();
		var donkey = Session.Find<Donkey>().transform;
		// Snapshot of eight values taken before 0.3 s of play; Item1 to Item8 follow this order.
		var before = (coin.localEulerAngles, coin.localPosition, tree.localEulerAngles, bubble.localScale, smoke.transform.localPosition, smoke.renderer.material.color.a, donkey.position, far.localScale);
		s.R.Run(0.3f);
		Assert.NotEqual(before.Item1, coin.localEulerAngles);
		Assert.NotEqual(before.Item2, coin.localPosition);
		Assert.NotEqual(before.Item3, tree.localEulerAngles);
		Assert.NotEqual(before.Item4, bubble.localScale);
		Assert.Equal(before.Item8, far.localScale);
		Assert.NotEqual(before.Item5, smoke.transform.localPosition);
		Assert.NotEqual(before.Item6, smoke.renderer.material.color.a);
		// The donkey moves about 7 units per second: 7 × 0.3 = 2.1, compared to one decimal place.
		Assert.Equal(7 * 0.3f, Vector3.Distance(before.Item7, donkey.position), 1);
		var chicks = Session.Find<Jooje>();
		Assert.Contains(chicks.renderer.material.mainTexture, chicks.frames);
		Assert.Contains(Session.Find<SetRndMaterial>().renderer.material.name, new[] { "HouseA", "HouseB", "HouseC" });
		var rock = Session.Find<ReformTransform>().transform;
		// The rock's scale is set somewhere in 0.7 to 1.5 and is not left at 1.
		Assert.InRange(rock.localScale.x, 0.7f, 1.5f);
		Assert.NotEqual(1, rock.localScale.x);
		Assert.Equal(CarPlayer.P.transform.position.x, Session.Find<RoadAlignment>().transform.position.x, 1);
		// RoadAlignment keeps the car's x, and ScreenClamper sits exactly on the camera.
		Assert.Equal(CameraCollection.P.transform.position, Session.Find<ScreenClamper>().transform.position);
	}

	[Fact]
	public void TheCarsShadowDustFlareEyelidsAndBlinkingFollowIt()
	{
		using var s = new Session().Play();
		var car = CarPlayer.P.transform;
		var shadow = Session.Find<Shadow>().transform;
		// The shadow sits 0.05 above the car and shares its yaw.
		Assert.Equal(car.position + Vector3.up * 0.05f, shadow.position);
		Assert.Equal(car.eulerAngles.y, shadow.eulerAngles.y, 1);
		Assert.All(Session.FindAll<wheelParticle>(), w => Assert.True(Vector3.Dot(w.transform.forward, car.forward) > 0.9f, "dust faces the way the car goes"));
		var flare = Session.Find<flare>();
		// The flare faces along the camera's yaw and is nearly transparent, with alpha at most
		// 0.1.
		Assert.Equal(CameraCollection.P.GetYRotation(), flare.spine.eulerAngles.y, 1);
		Assert.InRange(flare._renderer.material.GetColor("_TintColor").a, 0, 0.1f);
		var pelk = Session.Find<Pelk>();
		bool open = false;
		// Waits up to 250 × 0.02 = 5 s for the left lid's scale to reach one.
		for (int i = 0; i < 250 && !open; i++) { s.R.Run(0.02f); open = pelk.lSpine.localScale == Vector3.one; }
		Assert.True(open, "the eyelids blink");
		var body = Session.Find<blinking>().gameObject;
		CarPlayer.P._Blinking_On(0.5f);
		// The 20 samples cover 0.4 s of the 0.5 s blink. The body must be seen on both
		// TransparentFX and layer 0, and afterwards it stays on 0.
		var layers = Enumerable.Range(0, 20).Select(i => { s.R.Run(0.02f); return body.layer; }).ToArray();
		Assert.Contains(LayerMask.NameToLayer("TransparentFX"), layers);
		Assert.Contains(0, layers);
		s.R.Run(0.5f);
		Assert.Equal(0, body.layer);
	}
}
