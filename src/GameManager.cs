/*
 * A singleton that drives the run lifecycle: starting from the menu, replaying, losing, continuing
 * through save-me, and applying car and character choices. RePlayGame stores a "ReplayGame" key
 * and reloads the "Game" scene. Start consumes that key and runs ReplayGame directly; otherwise it
 * keeps the player car root inactive. isStartedGame is set by StartGame, ReplayGame and OnSaveMe
 * and cleared by OnLose. Difficulty and speed come from curves evaluated at the current mileage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class GameManager : MonoBehaviour
{
	[NonSerialized]
	public static GameManager P = null;
	public GameObject first_Cam;
	public Car_AI playerCarAI;
	public CarPlayer playerCar;
	public GameObject mainModel;
	public GameObject main3D;
	public AnimationCurve dificulty_Curve;
	public AnimationCurve speed_Curve;
	public System.Collections.Generic.List<Actor> actors;
	public CameraPoint exitCamera_Cp;
	public Animation exitCamera_Anim;
	public Animator mainAnim;
	public bool isStartedGame = false;


	public ObjectSelector[] char_ObjSelect_char1;
	public ObjectSelector[] char_ObjSelect_char2;
	public ObjectSelector[] char_ObjSelect_char3;
	public ObjectSelector[] car_ObjSelect;
	public MaterialSelector[] car_ColorSelect_1;
	public MaterialSelector[] car_ColorSelect_2;
	public MaterialSelector[] car_ColorSelect_3;
	public MaterialSelector[] car_ColorSelect_4;
	public MaterialSelector[] car_ColorSelect_5;
	public MaterialSelector[] car_ColorSelect_6;



	public virtual void Awake()
	{
		P = this;
	}

	public virtual void Start()
	{
		// Time scale persists across scene loads, so it is restored here.
		Time.timeScale = 1;
		if(CustomPlayerPrefs.HasKey("ReplayGame"))
		{
			// The key is deleted at once, so only the next load after RePlayGame replays.
			CustomPlayerPrefs.DeleteKey("ReplayGame");
			CustomPlayerPrefs.Save();
			StartCoroutine_Auto(ReplayGame());
		}
		else
		{
			playerCar.RootActive(false);
		}


	}



	public virtual void Update()
	{
	}


	public virtual void SetMainCarCamera()
	{	
		_SetMainCarCamera();
	}

	public virtual void _SetMainCarCamera()
	{	
		CarCamera_Cntrl.P.SetCamera(3);
		playerCarAI.StartEngineForce();
		

	}

	public virtual float TimeToDificulty(float val)
	{
		// The value is truncated to an integer, so a curve value of 2.8 returns 2.
		int tmp = (int)dificulty_Curve.Evaluate(val);
		return tmp;
	}

	public virtual float TimeToSpeed(float val)
	{
		int tmp = (int)speed_Curve.Evaluate(val);
		return tmp;
	}

	public virtual float GetDificulty()
	{
		return TimeToDificulty(Chunk_Manager.P.GetMileage());
	}

	public virtual float GetSpeed()
	{
		return TimeToSpeed(Chunk_Manager.P.GetMileage());
	}

	public virtual void ChangeCar()
	{
		StartCoroutine_Auto(_ChangeCar());
	}

	public virtual IEnumerator _ChangeCar()
	{
		// Unfreezes the car, activates its root and starts the engine before hiding the menu
		// model; Optimaze(false) follows 0.1 seconds later and main3D is hidden after 2 more
		// seconds.
		playerCarAI.UnFreez();
		playerCar.RootActive(true);
		playerCarAI.StartEngineForce();
		mainModel.SetActive(false);

		yield return new WaitForSeconds(0.1f);
		playerCarAI.Optimaze(false);
		
		yield return new WaitForSeconds(2);
		main3D.SetActive(false);
	}


	public virtual void RePlayGame()
	{
		// Start reads this key after the scene reloads.
		CustomPlayerPrefs.SetString("ReplayGame", "OK");
		CONNECTION_UI_TO_GAME_JS._OnReplayGame();
		print("oomad inja: ");
		Application2.LoadLevel("Game");
	}

	public virtual IEnumerator ReplayGame()
	{
		// Saves mission progress before the replayed run begins.
		MissionManager.P.Save();

		isStartedGame = true;
		CarCamera_Cntrl.P.SetCamera(-1);
		audioEngine.StartEngine2();
		ScoreManager.P.CheackStarGame();
		yield return null;
		yield return null;

		playerCarAI.UnFreez();
		playerCarAI.StartEngineForce();
		CarPlayer.P.LoadUpgradeTimes();

		MenuManager.P.isOpenDoor = false;

		Chunk_Manager.P.DayNightProcess();
		MusicManager.P.SetMusic(1);

		mainModel.SetActive(false);
		yield return new WaitForSeconds(0.1f);

		playerCarAI.Optimaze(false);

		yield return new WaitForSeconds(2);
		main3D.SetActive(false);
	}

	public virtual void StartGame()
	{
		ScoreManager.P.CheackStarGame();
		// The menu start runs StartEngine as a coroutine, while ReplayGame calls StartEngine2
		// directly.
		StartCoroutine_Auto(audioEngine.StartEngine());
		CarPlayer.P.LoadUpgradeTimes();
		MenuManager.P.isOpenDoor = false;
		isStartedGame = true;
		VocalManager.P.Stop();
		mainAnim.SetBool("StartGame", true);
		Chunk_Manager.P.DayNightProcess();

		MusicManager.P.SetMusic(1);

	}

	public virtual void OnStartExit()
	{
		// Sends Set(-1) to the first camera and its children, with no error if nothing handles it.
		first_Cam.BroadcastMessage("Set", -1, SendMessageOptions.DontRequireReceiver);
		exitCamera_Cp.Set();
		exitCamera_Anim.Play();
		
	}
	


	public virtual void OnLose()
	{

		// Mission results are saved before the flag is cleared, and the UI lose callback waits 1.3
		// seconds behind the camera shake.
		MissionManager.P.OnEndGame();
		MissionManager.P.Save();
		isStartedGame = false;
		StartCoroutine_Auto(_OnLose());
	}



	IEnumerator _OnLose()
	{
		CameraCollection.P.Shake(15);
		CarCamera_Cntrl.P.hit = true;
		yield return new WaitForSeconds(1.3f);
		CONNECTION_UI_TO_GAME_JS._OnLose();
	}



	public virtual bool IsStartedGame()
	{
		return isStartedGame;
		
	}


	public virtual void AddActor(Actor a)
	{
		// List.Add accepts duplicates, and Remove deletes only the first match.
		actors.Add(a);
	}

	public virtual void RemoveActor(Actor a)
	{
		actors.Remove(a);
	}



	public virtual void OnSaveMe()
	{
		// Undoes the lose state: the run flag returns and the camera hit flag set in _OnLose is
		// cleared.
		isStartedGame = true;
		CarCamera_Cntrl.P.hit = false;
		CameraCollection.P.ShowParticle();
		CarPlayer.P.SaveMe();
		CarPlayer.P._Blinking_On();
		FXManager.P.Play("ReSpawn");
	}



	public Car_EngineAudio audioEngine;
	/// <summary>
	/// Applies the same index to every selector of character 1; the methods for the other
	/// characters and the car do the same for their own arrays.
	/// </summary>
	public virtual void SetClothChar1(int i)
	{
		var  a = char_ObjSelect_char1;
		int count = a.Length;
		for(int index = 0; index < count; index++)
		{
			ObjectSelector objectSelector = a[index];
			objectSelector.SetObjectSelector(i);
		}
	}

	public virtual void SetClothChar2(int i)
	{
		var  a = char_ObjSelect_char2;
		int count = a.Length;
		for(int index = 0; index < count; index++)
		{
			ObjectSelector objectSelector = a[index];
			objectSelector.SetObjectSelector(i);
		}
	}

	public virtual void SetClothChar3(int i)
	{
		var  a = char_ObjSelect_char3;
		int count = a.Length;
		for(int index = 0; index < count; index++)
		{
			ObjectSelector objectSelector = a[index];
			objectSelector.SetObjectSelector(i);
		}
	}

	public virtual void SetCar(int i)
	{
		var  a = car_ObjSelect;
		int count = a.Length;
		for(int index = 0; index < count; index++)
		{
			ObjectSelector objectSelector = a[index];
			objectSelector.SetObjectSelector(i);
		}
	}

	public virtual void SetCarColor(int i, int j)
	{
		SetCarColor(i, j, false);
	}

	/// <summary>
	/// i chooses one of six colour groups, 0 to 5, and any other value changes nothing; j is passed
	/// to each selector in that group.
	/// </summary>
	public virtual void SetCarColor(int i, int j, bool sound)
	{
		if(sound)
		{
			FXManager.P.Play("Gas");
		}
		MaterialSelector b = null;

		var iter = i;
		if(iter == 0)
		{
			foreach (MaterialSelector   item in car_ColorSelect_1)
			{
				b = item;
				b.SetMaterialSelector(j);
			}
		}
		else if(iter == 1)
		{
			foreach (MaterialSelector   item2 in car_ColorSelect_2)
			{
				b = item2;
				b.SetMaterialSelector(j);
			}
		}
		else if(iter == 2)
		{
			foreach (MaterialSelector   item3 in car_ColorSelect_3)
			{
				b = item3;
				b.SetMaterialSelector(j);
			}
		}
		else if(iter == 3)
		{
			foreach (MaterialSelector   item4 in car_ColorSelect_4)
			{
				b = item4;
				b.SetMaterialSelector(j);
			}
		}
		else if(iter == 4)
		{
			foreach (MaterialSelector   item5 in car_ColorSelect_5)
			{
				b = item5;
				b.SetMaterialSelector(j);
			}
		}
		else if(iter == 5)
		{
			foreach (MaterialSelector   item6 in car_ColorSelect_6)
			{
				b = item6;
				b.SetMaterialSelector(j);
			}
		}
	}
}
