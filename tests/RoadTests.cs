/*
 * Checks road building in the Game scene. For a straight chunk it checks the coins, trees, rails,
 * materials, pole and speed sign. It also covers flyable line items that show only while flying,
 * how the next chunk attaches to a curve, and the removal of the first chunk. Last come difficulty
 * chosen by mileage, and the fork choice, which picks the next node, gives the city-end rewards
 * and hands over to the map.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 3 and 7: the road built chunk by chunk from the chunk data, forks and cities.
public class RoadTests
{
	static Transform[] Items(Chunk_node chunk, string name)
	{
		// GetComponentsInChildren returns the chunk and all its descendants. Unity names instances
		// as the prefab name plus "(Clone)".
		return chunk.GetComponentsInChildren(typeof(Transform)).Cast<Transform>().Where(t => t.name == name + "(Clone)").ToArray();
	}

	[Fact]
	public void ChunksFollowEachOtherWithTheirItemsAndGoAwayBehindThePlayer()
	{
		using var s = new Session();
		s.R.Run(1);
		var chunk = Session.FindAll<Chunk_node>().First(c => c.name == "Chunk_F(Clone)" || c.name == "Chunk_F_Curve(Clone)");
		var node = Chunk_Manager.P.GetCurrentMapNode();
		var coins = Items(chunk, "coin");
		Assert.Equal(10, coins.Length);
		// Coins sit on the centre line, with an offset under 0.1, and trees sit 44 to 46 units out
		// on either side.
		Assert.All(coins, c => Assert.True(Mathf.Abs(Chunk_Manager.P.GetSideOfsetPosition(c.position, true)) < 0.1f));
		var trees = Items(chunk, "tree");
		Assert.Equal(6, trees.Length);
		Assert.All(trees, t => Assert.InRange(Mathf.Abs(Chunk_Manager.P.GetSideOfsetPosition(t.position, true)), 44, 46));
		// The left side shows rail 1 and the right side rail 2.
		Assert.True(chunk.transform.Find("Left_Rail/Rail1").gameObject.activeSelf && !chunk.transform.Find("Left_Rail/Rail2").gameObject.activeSelf);
		Assert.True(chunk.transform.Find("Right_Rail/Rail2").gameObject.activeSelf);
		Assert.Same(node.roadMaterial, chunk.transform.Find("Road").GetComponent<Renderer>().sharedMaterial);
		Assert.Same(node.grassMaterial, chunk.transform.Find("Terrain").GetComponent<Renderer>().sharedMaterial);
		Assert.Single(Items(chunk, "pole"), p => Vector3.Distance(p.localPosition, new Vector3(-10, 0, 60)) < 0.01f);
		Assert.Equal("120", chunk.transform.Find("Sign_Speed").GetComponent<TextMesh>().text);

		var hidden = new GameObject("Flyables").transform;
		// "fc,,fc" holds two entries with an empty one between them, giving 2 children. Both stay
		// hidden until fly time is set.
		Chunk_Manager.P.CreateRoadLineChunk("fc,,fc", 4, 0, chunk.GetPatchCurve(), hidden);
		Assert.Equal(2, hidden.childCount);
		Assert.All(Enumerable.Range(0, 2).Select(hidden.GetChild), f => Assert.False(f.gameObject.activeSelf));
		CarPlayer.P.fly_timerR = 3;
		s.R.Run(0.1f);
		Assert.All(Enumerable.Range(0, 2).Select(hidden.GetChild), f => Assert.True(f.gameObject.activeSelf));

		var first = GameObject.Find("Chunk_First");
		var way = node.chunkWayPerfabs[0];
		// Leaving only the curve in the first way's prefab list makes the chunks that follow
		// curves, so the chaining check below can find one.
		way.perfabs = way.perfabs.Where(p => p.name == "Chunk_F_Curve").ToArray();
		s.Play(12);
		// Chunk_First has been destroyed once the car leaves it behind.
		Assert.True(first == null);
		var chunks = Session.FindAll<Chunk_node>();
		Assert.True(chunks.Length >= 2);
		// The chunk after a curve starts at the curve's end point, turned on by the curve's 20 degrees.
		Assert.Contains(chunks, c => c.name == "Chunk_F_Curve(Clone)" && chunks.Any(n => Vector3.Distance(n.transform.position, c.GetEP().position) < 0.01f
			&& Mathf.Abs(Quaternion.Angle(n.transform.rotation, c.transform.rotation) - 20) < 0.1f));
	}

	[Fact]
	public void DifficultyFollowsMileageAndPicksTheChunkGroup()
	{
		using var s = new Session().Play(1);
		Chunk_Manager.P.mileage = 160;
		// Mileage 160 gives difficulty 1, and the next fork chunk carries at least one item from
		// the middle group.
		Assert.Equal(1, GameManager.P.GetDificulty());
		s.R.Run(0.1f);
		var fork = Session.FindAll<Chunk_node>().Single(c => c.name == "Chunk_2W(Clone)");
		string[] mid = { "obstacle", "cone", "Weapon", "Nitro", "chest_coin" };
		Assert.Contains(fork.GetComponentsInChildren(typeof(Transform)), t => mid.Any(m => t.name == m + "(Clone)"));
		// Speed comes from TimeToSpeed at the current mileage, and it is higher at 1000 than at 0.
		Assert.Equal(GameManager.P.TimeToSpeed(160), GameManager.P.GetSpeed());
		Assert.True(GameManager.P.TimeToSpeed(1000) > GameManager.P.TimeToSpeed(0));
	}

	[Fact]
	public void TheSideTakenAtTheForkPicksTheNextCityAndEndsTheLastOne()
	{
		using (var s = new Session().Play())
		{
			while (Session.FindAll<Tablo2Rahi>().Length == 0) s.R.Run(1);
			var sign = Session.Find<Tablo2Rahi>();
			Assert.Equal("Qom", sign.leftText_line1.text);
			Assert.Equal("\uFEE2\uFED7", sign.leftText_line2.text);
			Assert.Equal("Karaj Road", sign.rightText_line1.text);
			for (int i = 0; i < 15 && Chunk_Manager.P.map.currentName == "Tehran"; i++) s.R.Run(1);
			Assert.Equal("Qom", Chunk_Manager.P.map.currentName);
			// Tehran ends with 1 to 3 stars. The end message carries the fixed text, a comma and
			// that count, and the Stars total matches it.
			int stars = PlayerPrefs.GetInt("CityStar_Tehran", 0);
			Assert.InRange(stars, 1, 3);
			Assert.True(s.Saw("ui: OnEndCity تهران," + stars));
			Assert.Equal(stars, PlayerPrefs.GetInt("Stars", 0));
			Assert.True(PlayerPrefs.GetInt("HiScore_Tehran", 0) > 0);
			// Qom is queued in OpenCities with its trailing comma, and CurrentCity is cleared.
			// Loading Map later uses the queue and makes Qom current.
			Assert.Equal("Qom,", PlayerPrefs.GetString("OpenCities", ""));
			Assert.Equal("", PlayerPrefs.GetString("CurrentCity", ""));
			Assert.Contains(Session.FindAll<Tablo_wellcome>(), w => w.line2.text == "Qom");
			Assert.Contains(Session.FindAll<Tablo_Distance>(), d => d.cityText.text == "\uFEE2\uFED7" && d.num.text == "1000");
			s.R.Start("Map");
			s.R.Run(8);
			Assert.Equal("Qom", PlayerPrefs.GetString("CurrentCity", ""));
			Assert.True(Session.FindAll<MapPlace>().Single(p => p.cityName == "Qom").starInfo.particle.activeSelf);
		}
		using (var s = new Session().Play())
		{
			// Taking the right side leads to Karaj_Road, which ends no city and opens none.
			s.R.Key(KeyCode.RightArrow);
			for (int i = 0; i < 60 && Chunk_Manager.P.map.currentName == "Tehran"; i++) s.R.Run(1);
			Assert.Equal("Karaj_Road", Chunk_Manager.P.map.currentName);
			Assert.False(s.Saw("ui: OnEndCity"));
			Assert.Equal("", PlayerPrefs.GetString("OpenCities", ""));
		}
		// A saved city that names no node starts at Tehran and still ends it; an equal star count keeps the higher score.
		using (var s = new Session("Game", true, ("CurrentCity", "Shiraz"), ("CityStar_Tehran", "3"), ("HiScore_Tehran", "90000")).Play())
		{
			// Waits up to 60 one-second steps for the node to change.
			for (int i = 0; i < 60 && Chunk_Manager.P.map.currentName == "Tehran"; i++) s.R.Run(1);
			Assert.True(s.Saw("ui: OnEndCity تهران,3"));
			Assert.Equal(90000, PlayerPrefs.GetInt("HiScore_Tehran", 0));
		}
	}
}
