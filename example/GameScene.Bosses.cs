// The bosses the city nodes send at their boss distance: the thrower car, the log truck, the cow, the donkey rider.
using UnityEngine;

public static partial class GameScene
{
	/// <summary>
	/// Builds the four boss prefabs and hands one to each city node at the end. The pot prefab
	/// comes first because both the thrower's rider and the donkey rider use it.
	/// </summary>
	static partial void BuildBosses()
	{
		var pot = Kit.Obj("hendone").Tagged("Hendone");
		pot.Box(1, 1, 1);
		pot.Body(false).drag = 10;
		pot.Add<Hendone>();
		Kit.Obj("Model", pot).Render();
		// This one "hendone" prefab is shared. It is the thrower rider's hendonePerfab and the
		// first of the donkey rider's items.
		var hendone = Kit.Prefab(pot);

		var thrower = BossCar("Boss_Car", actorType.Enamy);
		var rider = Kit.Obj("Rider", thrower, 0, 1.2f, -1);
		// The held pot starts inactive. Human_WM gets it as hendone, next to the prefab it throws.
		var held = Kit.Obj("Hendone", rider, 0, 0.8f, 0).Inactive();
		Kit.Obj("Model", held).Render();
		// The two clip events call the rider's EVENT method, one with "PickUp" and one with
		// "Shoot".
		rider.Add<Animator>(a => a.events = new[] { Kit.Event("Pickup", 0.3f, rider, "EVENT", "PickUp"), Kit.Event("Shoot", 0.2f, rider, "EVENT", "Shoot") });
		// The car field reads the Car_Motor that BossCar added to the thrower, so BossCar must run
		// before this line.
		rider.Add<Human_WM>(h => { h.car = thrower.GetComponent<Car_Motor>(); h.hendonePerfab = hendone; h.hendone = held; });
		var bossCar = Kit.Prefab(thrower);

		// This log copy gets its own Body, unlike the plain road item "log" that Items builds.
		// KamioneChob receives it as perfabWood.
		var log = Kit.Obj("log_truck").Tagged("Wood");
		log.Box(3, 1, 1, false, 0.5f);
		log.Body(false);
		log.Add<Wood>();
		Kit.Obj("Model", log, 0, 0.5f, 0).Render();
		var truck = BossCar("Boss_Truck", actorType.KamioneChob);
		// The wood on the truck bed sits 3 units behind the truck's origin. KamioneChob gets it as
		// the wood transform.
		var wood = Kit.Obj("Wood", truck, 0, 0.2f, -3);
		wood.Render();
		// The truck's Animation calls Step1 at 0.05 of the "pos" clip and Step3 at 0.5 of the
		// "fall" clip.
		truck.Add<Animation>(a => a.events = new[] { Kit.Event("pos", 0.05f, truck, "Step1"), Kit.Event("fall", 0.5f, truck, "Step3") });
		truck.Add<KamioneChob>(k => { k.wood = wood.transform; k.perfabWood = Kit.Prefab(log); });
		var bossTruck = Kit.Prefab(truck);

		var cow = Kit.Obj("Boss_Cow");
		var spine = Kit.Obj("spine1", cow);
		var body = Kit.Obj("Model", spine).Render();
		var cowEnamy = cow.Add<Cow_Enamy>(c =>
		{
			c.targetName = "Player"; c.spine1 = spine.transform; c.anim = cow.Add<Animator>();
			c.hotParticle = Kit.Obj("HotParticle", cow).Add<ParticleSystem>(); c.meshRenderer = body; c.coldColor = Color.white; c.hotColor = Color.red;
		});
		// Cow_Enamy_AI needs the Cow_Enamy instance that Add returned, so the cow component has to
		// be added first.
		cow.Add<Cow_Enamy_AI>(a => a.cowEnmay = cowEnamy);
		var bossCow = Kit.Prefab(cow);

		var donkey = Kit.Obj("Boss_Donkey");
		var donkeySpine = Kit.Obj("donkeySpine_0", donkey);
		Kit.Obj("Model", donkeySpine).Render();
		var donkeyRider = Kit.Obj("Rider", donkeySpine, 0, 1.2f, 0);
		var shoot = Kit.Obj("ShootSpine", donkeyRider, 0, -0.4f, -1);
		donkey.Add<DonkeyRider>(d =>
		{
			// The donkey rider picks from two items: the shared pot prefab and the prefab Perfab
			// returns for "cone".
			d.targetTag = "Player"; d.items = new[] { hendone, Perfab("cone") };
			d.shootSpine = shoot.transform; d.donkeySpine_0 = donkeySpine.transform; d.riderAnimator = donkeyRider.Add<Animator>();
		});
		donkey.Add<Donkey>();
		var bossDonkey = Kit.Prefab(donkey);

		// Each of the four cities gets one boss. tutorialNode gets none, so its bossPerfabs keeps
		// whatever Node left it.
		qom.bossInfo.bossPerfabs = new[] { bossCar };
		karajRoad.bossInfo.bossPerfabs = new[] { bossTruck };
		karaj.bossInfo.bossPerfabs = new[] { bossCow };
		tehran.bossInfo.bossPerfabs = new[] { bossDonkey };
	}

	/// <summary>A boss car that drives itself along the road: Car_AI of the given kind chasing the player, and its Car_Motor.</summary>
	static GameObject BossCar(string name, actorType type)
	{
		// The hierarchy is Root, then spine_0 through spine_3, then Body. The four spines and the
		// COM point at height 0.4 are handed to Car_Motor.
		var go = Kit.Obj(name);
		go.Body();
		var root = Kit.Obj("Root", go);
		var com = Kit.Obj("COM", go, 0, 0.4f, 0);
		var spines = new Transform[4];
		// Each spine is made a child of the previous one, and spine_0 a child of Root, so the
		// spines form a chain with Body at its tip.
		for (int i = 0; i < 4; i++) spines[i] = Kit.Obj("spine_" + i, i == 0 ? root : spines[i - 1].gameObject).transform;
		Kit.Obj("Body", spines[3].gameObject).Render();
		// The actor name is the object name given, such as "Boss_Car" or "Boss_Truck".
		go.Add<Car_AI>(a => { a.aiType = type; a.actorName = name; a.enamyTag = "Player"; });
		go.Add<Car_Motor>(m => { m.com = com.transform; m.spine_0 = spines[0]; m.spine_1 = spines[1]; m.spine_2 = spines[2]; m.spine_3 = spines[3]; });
		return go;
	}
}
