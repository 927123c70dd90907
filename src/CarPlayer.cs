/*
 * Tracks the player car's timed power-ups and hazards as countdown fields in seconds, where a
 * value above zero means the effect is active. Pickups, NitroOn and ShieldOn set a timer to its
 * full duration. Process1 runs from every Update, counts each timer down to zero and switches car
 * AI, magnet, shield, animations, particles and blinking as timers cross zero. Per-effect flags
 * make most start and end effects fire once per activation. Update then sends each timer to the UI
 * as a fraction of its full duration and slowly refills a nitro tank. Awake publishes the instance
 * in P, and Start looks up sibling components that Process1 uses.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarPlayer : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to whichever instance ran Awake last.
	/// </summary>
	[NonSerialized]
	public static CarPlayer P;
	public Animation carAnimHelper;
	public Human_InCar char_1;
	public Human_InCar char_2;
	public Human_InCar char_3;
	public Car_Player_Anim_Helper animSystem;
	private Car_AI carAI;
	private Player_Magnet player_Magnet;
	private Player_Shield player_shield;
	[HideInInspector]
	public PlayerHealth playerHealth;
	public ParticleSystem speedParticle;
	public GameObject stunParticle;
	public Transform rootSpine;
	public Animator separ;
	/// <summary>
	/// Countdown timers in seconds. Each IsX method treats a value above zero as active, and
	/// Process1 floors each one at zero.
	/// </summary>
	public float slowHazard_timerR;
	public float weapon_timerR;
	public float madnessRide_timerR;
	public float magnet_timerR;
	public float fly_timerR;
	public float score_Multiplier_timerR;
	public float nitro_timerR;
	public float shield_timerR;
	public float oill_timerR;
	public float badLuck_timerR;
	public float blinking_timerR;
	/// <summary>
	/// The score multiplier timers are only counted down here and read through IsScore_2X/4X/8X.
	/// </summary>
	public float score_2x_timer;
	public float score_4x_timer;
	public float score_8x_timer;
	public bool magicLamp;
	public GameObject nitroSignHUD;
	public GameObject shieldSignHUD;
	/// <summary>
	/// Full durations, used when an effect starts and as the divisor for the UI progress fractions.
	/// </summary>
	private float def_nitroTime;
	private float def_weaponTime;
	private float def_magnetTime;
	private float def_flyTime;
	private float def_shield_time;
	private float def_oill_time;
	private float def_badLuck_time;
	private float def_scoreMul_time;
	private float def_slow_time;
	/// <summary>
	/// Nitro charge in seconds, capped at def_nitroTime. It grows in Update and is spent by
	/// NitroOn.
	/// </summary>
	private float nitroTanker;
	/// <summary>
	/// These flags remember which state was last applied, so an effect's start or end actions run
	/// on the frame it changes rather than every frame.
	/// </summary>
	private bool wingFlag;
	private bool weaponFlag;
	private bool nitroFlag;
	private bool blinkingFlag;
	private bool shieldFlag;
	private bool oildFlag;
	private bool pancharShodanFlag;

	/// <summary>
	/// Defaults stay in force until LoadUpgradeTimes overwrites six of them.
	/// </summary>
	public CarPlayer()
	{
		def_nitroTime = 8f;
		def_weaponTime = 10f;
		def_magnetTime = 10f;
		def_flyTime = 10f;
		def_shield_time = 8f;
		def_oill_time = 6f;
		def_badLuck_time = 6f;
		def_scoreMul_time = 6f;
		def_slow_time = 6f;
	}

	/// <summary>
	/// Each duration is 8 seconds plus 5 per saved upgrade level, so level 2 gives 18 seconds. Oil,
	/// bad luck and slow keep their constructor values.
	/// </summary>
	public virtual void LoadUpgradeTimes()
	{
		def_nitroTime = 8 + CustomPlayerPrefs.GetInt("Resource_nitroUpgrade", 0) * 5;
		def_weaponTime = 8 + CustomPlayerPrefs.GetInt("Resource_gardUpgrade", 0) * 5;
		def_magnetTime = 8 + CustomPlayerPrefs.GetInt("Resource_magnetUpgrade", 0) * 5;
		def_flyTime = 8 + CustomPlayerPrefs.GetInt("Resource_flyUpgrade", 0) * 5;
		def_shield_time = 8 + CustomPlayerPrefs.GetInt("Resource_shieldUpgrade", 0) * 5;
		def_scoreMul_time = 8 + CustomPlayerPrefs.GetInt("Resource_multiUpgrade", 0) * 5;
	}

	public virtual void Awake()
	{
		P = this;
	}

	public virtual void Start()
	{
		// Process1 checks the magnet and shield for null but uses carAI unconditionally, so Car_AI
		// must be on this object.
		carAI = (Car_AI)GetComponent(typeof(Car_AI));
		player_Magnet = (Player_Magnet)GetComponent(typeof(Player_Magnet));
		player_shield = (Player_Shield)GetComponent(typeof(Player_Shield));
		playerHealth = (PlayerHealth)GetComponent(typeof(PlayerHealth));
	}

	/// <summary>
	/// Alternates every 0.1 s, a 0.2 s cycle, until Process1 stops it by name.
	/// </summary>
	public virtual IEnumerator BlinkingProcess()
	{
		while (true)
		{
			BroadcastMessage("Blinking_Off", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
			BroadcastMessage("Blinking_On", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual float GetDisFromGround()
	{
		return animSystem.GetDisFromGround();
	}

	public virtual void _parvazVocal()
	{
		VocalManager.P.Play("Parvaz", "All");
	}

	public virtual void _gardVocal()
	{
		VocalManager.P.Play("Gard", "All");
	}

	/// <summary>
	/// Process1 runs first, so the UI sees this frame's already decremented timers.
	/// </summary>
	public virtual void Update()
	{
		Process1();
		if (IsFlying())
		{
			if (!IsInvoking("_parvazVocal"))
			{
				// Random.Range with int arguments excludes the upper bound, so the line plays
				// after 2, 3 or 4 seconds. The IsInvoking check keeps only one pending call.
				Invoke("_parvazVocal", UnityEngine.Random.Range(2, 5));
			}
		}
		else if (IsInvoking("_parvazVocal"))
		{
			CancelInvoke("_parvazVocal");
		}
		// Each bar is the remaining time over the default duration. For example, 5 s of weapon
		// left out of 10 gives 0.5.
		CONNECTION_UI_TO_GAME_JS._GaurdProgress(weapon_timerR / def_weaponTime);
		CONNECTION_UI_TO_GAME_JS._StunProgress(oill_timerR / def_oill_time);
		CONNECTION_UI_TO_GAME_JS._SlowProgress(slowHazard_timerR / def_slow_time);
		CONNECTION_UI_TO_GAME_JS._BadLuckProgress(badLuck_timerR / def_badLuck_time);
		CONNECTION_UI_TO_GAME_JS._WingProgress(fly_timerR / def_flyTime);
		CONNECTION_UI_TO_GAME_JS._magnetProgress(magnet_timerR / def_magnetTime);
		// While nitro burns, the bar shows the remaining burn and the tank is emptied. Otherwise
		// the bar shows the tank refilling.
		if (IsNitro())
		{
			CONNECTION_UI_TO_GAME_JS._NitroProgress(nitro_timerR / def_nitroTime);
			nitroTanker = 0f;
		}
		else
		{
			CONNECTION_UI_TO_GAME_JS._NitroProgress(nitroTanker / def_nitroTime);
		}
		CONNECTION_UI_TO_GAME_JS._ShieldProgress(shield_timerR / def_shield_time);
		// The tank refills at 0.3 s per second, so an 8 s tank takes about 26.7 s to fill and
		// about 13.3 s to pass the half mark NitroOn needs.
		nitroTanker = Mathf.Min(def_nitroTime, nitroTanker + Time.deltaTime * 0.3f);
	}

	/// <summary>
	/// Each effect is evaluated before its timer is decremented, so a timer reaching zero this
	/// frame is handled on the next call.
	/// </summary>
	public virtual void Process1()
	{
		// The Show bool turns false once 0.5 s or less of weapon remains, so the animator hides
		// shortly before the weapon ends.
		if (weapon_timerR <= 0.5f)
		{
			if (separ.gameObject.active)
			{
				separ.SetBool("Show", false);
			}
		}
		else if (separ.gameObject.active)
		{
			separ.SetBool("Show", true);
		}
		weapon_timerR -= Time.deltaTime;
		weapon_timerR = Mathf.Max(weapon_timerR, 0f);
		// Runs every frame, so a slow hazard re-asserts Slow_On until its timer reaches zero.
		if (slowHazard_timerR > 0f)
		{
			PancharShodan(true);
			carAI.Slow_On();
		}
		else
		{
			PancharShodan(false);
			carAI.Slow_Off();
		}
		slowHazard_timerR -= Time.deltaTime;
		slowHazard_timerR = Mathf.Max(slowHazard_timerR, 0f);
		// The weapon takes priority over nitro. Starting it also sets nitroFlag so the nitro
		// branch does not fire while the weapon runs.
		if (weapon_timerR > 0f)
		{
			if (!IsInvoking("_gardVocal"))
			{
				// Like the flight vocal, this is scheduled 2 to 4 seconds ahead while the weapon
				// lasts.
				Invoke("_gardVocal", UnityEngine.Random.Range(2, 5));
			}
			if (!weaponFlag)
			{
				weaponFlag = true;
				nitroFlag = true;
				FXManager.P.Play("Guard");
				// The weapon boost passes 2 to Nitro_On, while plain nitro passes 1.5.
				carAI.Nitro_On(2f);
			}
		}
		else if (nitro_timerR > 0f)
		{
			if (!nitroFlag)
			{
				nitroFlag = true;
				FXManager.P.Play("Nitro");
				carAI.Nitro_On(1.5f);
			}
		}
		else if (nitroFlag)
		{
			// Shared end branch: once both weapon and nitro timers are zero, it turns off the
			// boost and starts 1.5 s of blinking via OnEndWeapon, even after plain nitro.
			nitroFlag = false;
			weaponFlag = false;
			carAI.Nitro_Off();
			OnEndWeapon();
		}
		// Speed particles emit only while a boost is active and the engine has started.
		speedParticle.enableEmission = (nitro_timerR > 0f || weapon_timerR > 0f) && carAI.IsStartEngine();
		nitro_timerR -= Time.deltaTime;
		nitro_timerR = Mathf.Max(nitro_timerR, 0f);
		if (fly_timerR > 0f)
		{
			if (!wingFlag)
			{
				wingFlag = true;
				Wing_On();
			}
		}
		else if (wingFlag)
		{
			wingFlag = false;
			Wing_Off();
		}
		fly_timerR -= Time.deltaTime;
		fly_timerR = Mathf.Max(fly_timerR, 0f);
		// Only decremented here; nothing in this class reads it.
		score_Multiplier_timerR -= Time.deltaTime;
		score_Multiplier_timerR = Mathf.Max(score_Multiplier_timerR, 0f);
		// Magnet on/off is re-sent every frame rather than only on change.
		if (player_Magnet != null)
		{
			if (magnet_timerR > 0f)
			{
				player_Magnet.Magnet_On();
			}
			else
			{
				player_Magnet.Magnet_Off();
			}
		}
		magnet_timerR -= Time.deltaTime;
		magnet_timerR = Mathf.Max(magnet_timerR, 0f);
		if (player_shield != null)
		{
			if (shield_timerR > 0f)
			{
				if (!shieldFlag)
				{
					player_shield.Shield_On();
					FXManager.P.Play("Shield");
					shieldFlag = true;
				}
			}
			else if (shieldFlag)
			{
				player_shield.Shield_Off();
				shieldFlag = false;
			}
		}
		shield_timerR -= Time.deltaTime;
		shield_timerR = Mathf.Max(shield_timerR, 0f);
		// The oil animation and stun particle start once per activation. The else branch clears
		// the flag each frame so the next hit retriggers them.
		if (oill_timerR > 0f)
		{
			if (!oildFlag)
			{
				oildFlag = true;
				OnOill();
				if (!stunParticle.active)
				{
					stunParticle.SetActive(true);
				}
			}
		}
		else
		{
			oildFlag = false;
			if (stunParticle.active)
			{
				stunParticle.SetActive(false);
			}
		}
		if (blinking_timerR > 0f)
		{
			if (!blinkingFlag)
			{
				blinkingFlag = true;
				// Started by name so StopCoroutine with the same name can stop it.
				StartCoroutine("BlinkingProcess");
			}
		}
		else if (blinkingFlag)
		{
			StopCoroutine("BlinkingProcess");
			// A final Blinking_Off leaves receivers in a known state wherever the loop was
			// stopped.
			BroadcastMessage("Blinking_Off", SendMessageOptions.DontRequireReceiver);
			blinkingFlag = false;
		}
		blinking_timerR -= Time.deltaTime;
		blinking_timerR = Mathf.Max(blinking_timerR, 0f);
		score_2x_timer -= Time.deltaTime;
		score_2x_timer = Mathf.Max(score_2x_timer, 0f);
		score_4x_timer -= Time.deltaTime;
		score_4x_timer = Mathf.Max(score_4x_timer, 0f);
		score_8x_timer -= Time.deltaTime;
		score_8x_timer = Mathf.Max(score_8x_timer, 0f);
		badLuck_timerR -= Time.deltaTime;
		badLuck_timerR = Mathf.Max(badLuck_timerR, 0f);
		oill_timerR -= Time.deltaTime;
		oill_timerR = Mathf.Max(oill_timerR, 0f);
	}

	/// <summary>
	/// Fills both the active burn and the tank to the full duration.
	/// </summary>
	public virtual void FullNitro()
	{
		nitro_timerR = def_nitroTime;
		nitroTanker = def_nitroTime;
	}

	public virtual void OnJumper()
	{
		// Stopping first and playing with StopAll makes the clip restart from its beginning even
		// if it was already playing.
		carAnimHelper.Stop();
		carAnimHelper.Play("jump_E1", PlayMode.StopAll);
	}

	public virtual void OnJumpedCar()
	{
		carAnimHelper.Stop();
		carAnimHelper.Play("jump", PlayMode.StopAll);
	}

	public virtual void OnOill()
	{
		carAnimHelper.Stop();
		carAnimHelper.Play("oill", PlayMode.StopAll);
	}

	public virtual void SetCarXPosition(float f)
	{
		carAI.GoToXPos(f);
	}

	public virtual int GetCarXPosition()
	{
		return carAI.GetXPos();
	}

	public virtual void StopEngine()
	{
		carAnimHelper.Stop();
	}

	/// <summary>
	/// Plays the same "oill" clip as OnOill.
	/// </summary>
	public virtual void StopEngineWithAnim()
	{
		carAnimHelper.Stop();
		carAnimHelper.Play("oill", PlayMode.StopAll);
	}

	public virtual void RootActive(bool s)
	{
		rootSpine.gameObject.SetActive(s);
	}

	public virtual void Wing_On()
	{
		SetWing(true);
	}

	public virtual void Wing_Off()
	{
		SetWing(false);
		// Wings ending grant 2.5 s of blinking, longer than the 1.5 s default.
		_Blinking_On(2.5f);
	}

	public virtual void OnEndWeapon()
	{
		_Blinking_On();
	}

	public virtual bool IsFlying()
	{
		return fly_timerR > 0f;
	}

	public virtual bool IsBlinking()
	{
		return blinking_timerR > 0f;
	}

	public virtual bool IsWeapon()
	{
		return weapon_timerR > 0f;
	}

	public virtual bool IsShield()
	{
		return shield_timerR > 0f;
	}

	public virtual bool IsbadLuck()
	{
		return badLuck_timerR > 0f;
	}

	public virtual bool IsOill()
	{
		return oill_timerR > 0f;
	}

	public virtual bool IsScore_2X()
	{
		return score_2x_timer > 0f;
	}

	public virtual bool IsScore_4X()
	{
		return score_4x_timer > 0f;
	}

	public virtual bool IsScore_8X()
	{
		return score_8x_timer > 0f;
	}

	/// <summary>
	/// Fires only when the tank holds more than half its capacity, and the burn lasts as long as
	/// the stored charge. With an 8 s capacity, a 5 s tank burns for 5 s and a 3 s tank does
	/// nothing. Update then empties the tank while the burn runs.
	/// </summary>
	public virtual void NitroOn()
	{
		if (nitroTanker > def_nitroTime * 0.5f)
		{
			nitro_timerR = nitroTanker;
		}
	}

	public virtual void ShieldOn()
	{
		// Ignored while a shield is active. Resource_Shield defaults to 3 when unset and is only
		// read here. Use is reported to the UI only after the tutorial has ended.
		if (!IsShield() && CustomPlayerPrefs.GetInt("Resource_Shield", 3) > 0)
		{
			shield_timerR = def_shield_time;
			if (TutorialManager.P.isEnded)
			{
				CONNECTION_UI_TO_GAME_JS._UsingShieldItem();
			}
		}
	}

	public virtual bool IsNitro()
	{
		return nitro_timerR > 0f;
	}

	public virtual bool IsSlow()
	{
		return slowHazard_timerR > 0f;
	}

	/// <summary>
	/// Counts flying, nitro and weapon only. Shield and magnet do not make this true.
	/// </summary>
	public virtual bool IsPowerUp()
	{
		bool result;
		result = IsFlying();
		if (!result)
		{
			result = IsNitro();
		}
		if (!result)
		{
			result = IsWeapon();
		}
		return result;
	}

	public virtual bool IsHazardUp()
	{
		bool result;
		result = IsSlow();
		if (!result)
		{
			result = IsbadLuck();
		}
		if (!result)
		{
			result = IsOill();
		}
		return result;
	}

	public virtual void Shield_Off()
	{
		shield_timerR = 0f;
	}

	/// <summary>
	/// Replaces the remaining blink time rather than adding to it.
	/// </summary>
	public virtual void _Blinking_On(float time)
	{
		blinking_timerR = time;
	}

	public virtual void _Blinking_On()
	{
		_Blinking_On(1.5f);
	}

	/// <summary>
	/// Zeroes every timer but leaves the flags and nitroTanker. On its next run, Process1 sees
	/// zeros and uses its end branches to switch effects off.
	/// </summary>
	public virtual void ResetSetting()
	{
		oill_timerR = 0f;
		magnet_timerR = 0f;
		weapon_timerR = 0f;
		fly_timerR = 0f;
		badLuck_timerR = 0f;
		blinking_timerR = 0f;
		nitro_timerR = 0f;
		shield_timerR = 0f;
		score_2x_timer = 0f;
		score_4x_timer = 0f;
		score_8x_timer = 0f;
		score_Multiplier_timerR = 0f;
		slowHazard_timerR = 0f;
		oill_timerR = 0f;
	}

	/// <summary>
	/// Cross-fades over 2 s only when the requested state differs from the last one applied.
	/// </summary>
	public virtual void PancharShodan(bool b)
	{
		if (b)
		{
			if (!pancharShodanFlag)
			{
				carAnimHelper.CrossFade("pancharShodan", 2f);
				pancharShodanFlag = true;
			}
		}
		else if (pancharShodanFlag)
		{
			carAnimHelper.CrossFade("idle", 2f);
			pancharShodanFlag = false;
		}
	}

	public virtual void SetWing(bool s)
	{
		if (s)
		{
			carAnimHelper.CrossFade("wing", 2f);
			// Starting wings re-activates every actor carrying the "Flayeable" string flag.
			Actor[] flyables = Actor.FindActorsByStrFlag("Flayeable");
			for (int i = 0; i < flyables.Length; i++)
			{
				flyables[i].MyTransform().gameObject.SetActive(true);
			}
		}
		else
		{
			carAnimHelper.CrossFade("idle", 0.5f);
		}
		// Only char_2 and char_3 get the wing state; char_1 is not passed it.
		if (char_2 != null)
		{
			char_2.SetWing(s);
		}
		if (char_3 != null)
		{
			char_3.SetWing(s);
		}
	}

	/// <summary>
	/// Clears nearby actors and all timers, then restores health to 3 and restarts the car. isLose
	/// is cleared last.
	/// </summary>
	public virtual void SaveMe()
	{
		DestroyActors();
		ResetSetting();
		playerHealth.SetHealth(3);
		playerHealth.AllJumpToCar();
		carAI.UnFreez();
		carAI.StartEngine();
		playerHealth.isLose = false;
	}

	/// <summary>
	/// Refreshes the actor list with FindAll, then destroys actors flagged destroyWithSaveMe that
	/// are within 90 units of the car.
	/// </summary>
	public virtual void DestroyActors()
	{
		Actor.FindAll();
		IEnumerator enumerator;
		enumerator = UnityRuntimeServices.GetEnumerator(GameManager.P.actors);
		while (enumerator.MoveNext())
		{
			object current;
			current = enumerator.Current;
			if (!(current is Actor))
			{
				// Elements that are not already Actor are converted at runtime before the cast.
				current = RuntimeServices.Coerce(current, typeof(Actor));
			}
			Actor actor;
			actor = (Actor)current;
			if (actor.destroyWithSaveMe && !(Vector3.Distance(transform.position, actor.MyTransform().position) >= 90f))
			{
				UnityEngine.Object.Destroy(actor.MyTransform().gameObject);
				UnityRuntimeServices.Update(enumerator, actor);
			}
		}
	}

	/// <summary>
	/// Same as DestroyActors, but without the distance limit.
	/// </summary>
	public virtual void DestroyAllActors()
	{
		Actor.FindAll();
		IEnumerator enumerator;
		enumerator = UnityRuntimeServices.GetEnumerator(GameManager.P.actors);
		while (enumerator.MoveNext())
		{
			object current;
			current = enumerator.Current;
			if (!(current is Actor))
			{
				current = RuntimeServices.Coerce(current, typeof(Actor));
			}
			Actor actor;
			actor = (Actor)current;
			if (actor.destroyWithSaveMe)
			{
				UnityEngine.Object.Destroy(actor.MyTransform().gameObject);
				UnityRuntimeServices.Update(enumerator, actor);
			}
		}
	}

	/// <summary>
	/// Dispatches on the pickup's string, and unknown strings do nothing. An active weapon blocks
	/// wings and all hazards, and flying blocks hazards. The weapon clears hazards and flight,
	/// while wings clear oil and slow but not bad luck.
	/// </summary>
	public virtual void OnPickup(string str)
	{
		if (str == "wing")
		{
			if (!IsWeapon())
			{
				fly_timerR = def_flyTime;
				MissionManager.P.Collect(KeyWords.Wing);
				CONNECTION_UI_TO_GAME_JS._Collect("Wing");
				oill_timerR = 0f;
				slowHazard_timerR = 0f;
				FXManager.P.Play("PowerUp");
			}
		}
		else if (str == "slow")
		{
			if (!IsWeapon() && !IsFlying())
			{
				// The slow hazard's length comes from def_oill_time, 6 s by default.
				slowHazard_timerR = def_oill_time;
				MissionManager.P.Collect(KeyWords.Slow);
				CONNECTION_UI_TO_GAME_JS._Collect("Slow");
				FXManager.P.Play("Hazard");
			}
		}
		else if (str == "gijKonande")
		{
			if (!IsWeapon() && !IsFlying())
			{
				// Oil uses a fixed 10 s rather than a default duration.
				oill_timerR = 10f;
				MissionManager.P.Collect(KeyWords.Oil);
				CONNECTION_UI_TO_GAME_JS._Collect("Oil");
				FXManager.P.Play("Hazard");
			}
		}
		else if (str == "Magnet")
		{
			magnet_timerR = def_magnetTime;
			MissionManager.P.Collect(KeyWords.Magnet);
			CONNECTION_UI_TO_GAME_JS._Collect("Magnet");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "coin")
		{
			FXManager.P.Play("Coin");
			ScoreManager.P.CollectACoin();
			MissionManager.P.Collect(KeyWords.Coin);
		}
		else if (str == "Gem")
		{
			CONNECTION_UI_TO_GAME_JS._Collect("Gem");
		}
		else if (str == "bag_coin")
		{
			ScoreManager.P.CollectABagCoins();
			MissionManager.P.Collect(KeyWords.Bag_coin);
			CONNECTION_UI_TO_GAME_JS._Collect("Bag_coin");
			FXManager.P.Play("ChestOfCoins");
		}
		else if (str == "chest_coin")
		{
			ScoreManager.P.CollectAChestCoins();
			MissionManager.P.Collect(KeyWords.Chest_coin);
			CONNECTION_UI_TO_GAME_JS._Collect("Chest_coin");
			FXManager.P.Play("ChestOfCoins");
		}
		else if (str == "Badshansi")
		{
			if (!IsWeapon() && !IsFlying())
			{
				badLuck_timerR = def_badLuck_time;
				MissionManager.P.Collect(KeyWords.BadLuck);
				CONNECTION_UI_TO_GAME_JS._Collect("BadLuck");
				FXManager.P.Play("Hazard");
			}
		}
		else if (str == "saveMe")
		{
			// Only reported here; SaveMe is not called.
			MissionManager.P.Collect(KeyWords.SaveMe);
			CONNECTION_UI_TO_GAME_JS._Collect("SaveMe");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "Weapon")
		{
			weapon_timerR = def_weaponTime;
			MissionManager.P.Collect(KeyWords.Weapon);
			CONNECTION_UI_TO_GAME_JS._Collect("Weapon");
			oill_timerR = 0f;
			badLuck_timerR = 0f;
			slowHazard_timerR = 0f;
			fly_timerR = 0f;
		}
		else if (str == "Nitro")
		{
			// A nitro pickup fills the tank and starts a full-length burn.
			FullNitro();
		}
		else if (str == "Score_2X")
		{
			score_2x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.Score_2X);
			CONNECTION_UI_TO_GAME_JS._Collect("Score_2X");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "PurpleDiamond")
		{
			// Each diamond type sets the same 2x timer as Score_2X.
			score_2x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.PurpleDiamond);
			CONNECTION_UI_TO_GAME_JS._Collect("PurpleDiamond");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "WhiteDiamond")
		{
			score_2x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.WhiteDiamond);
			CONNECTION_UI_TO_GAME_JS._Collect("WhiteDiamond");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "BlackDiamond")
		{
			score_2x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.BlackDiamond);
			CONNECTION_UI_TO_GAME_JS._Collect("BlackDiamond");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "Petrol")
		{
			MissionManager.P.Collect(KeyWords.Petrol);
			CONNECTION_UI_TO_GAME_JS._Collect("Petrol");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "MagicLamp")
		{
			MissionManager.P.Collect(KeyWords.MagicLamp);
			CONNECTION_UI_TO_GAME_JS._Collect("MagicLamp");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "Score_4X")
		{
			score_4x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.Score_4X);
			CONNECTION_UI_TO_GAME_JS._Collect("Score_4X");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "Score_8X")
		{
			score_8x_timer = def_scoreMul_time;
			MissionManager.P.Collect(KeyWords.Score_8X);
			CONNECTION_UI_TO_GAME_JS._Collect("Score_8X");
			FXManager.P.Play("PowerUp");
		}
		else if (str == "ActionTrigger")
		{
			// Tutorial triggers are forwarded only until the tutorial has ended.
			if (!TutorialManager.IsEnded())
			{
				TutorialManager.OnActionTrigger();
			}
		}
		else if (str == "BackTrigger")
		{
			if (!TutorialManager.IsEnded())
			{
				if (carAI != null)
				{
					// carAI is null-checked here, unlike in Process1.
					carAI.GoToForward();
				}
				TutorialManager.OnBackTrigger();
			}
		}
		else if (str == "EndTrigger")
		{
			if (!TutorialManager.IsEnded())
			{
				TutorialManager.OnEndTrigger();
			}
		}
		else if (str == "TimeoutTrigger" && !TutorialManager.IsEnded())
		{
			TutorialManager.OnTimeoutTrigger();
		}
	}
}
