/*
 * Drives the main menu. It publishes itself in the static P on Awake, restores the saved car and
 * per-car colors from CustomPlayerPrefs in Start, and pushes them into GameManager and the UI
 * bridge. The Goto_ coroutines move between the main view, the car view and character
 * customization by switching the camera, music volume, the isOpenDoor flag and animator bools in a
 * timed order. Car selection wraps over six indices, and each car's color is stored under
 * "Color_Car" plus the car index.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

[Serializable]
public class MenuManager : MonoBehaviour
{
    [NonSerialized]
    public static MenuManager P;

	public Menu_Cam_Manager menuCams;

	public Menu_CarViewer menu_CarViewer;

    public Animator animator_main;

	public GameObject menuAllTposGameObject;

    public ObjectSelector mainPlayerCarSelector;
    public Menu_CharacterCustomaize character_Customazie;

    /// <summary>
    /// Read every frame by Menu_sandogh to turn toward its open or closed angles; _Goto_Main sets
    /// it true and the other two Goto coroutines set it false.
    /// </summary>
    public bool isOpenDoor = false;

    public AnimationTransOffset fixedAnim;

    public MusicItem menuMusic;
    public virtual void Awake()
    {
        P = this;
    }

    public int currentCar;
    public int currentColor;
    public virtual void Start()
    {
        currentCar = CustomPlayerPrefs.GetInt("CurrentCar", 0);
        CONNECTION_UI_TO_GAME_JS._SetCurrentCar(currentCar);
        CONNECTION_UI_TO_GAME_JS._SetCurrentCarColor(CustomPlayerPrefs.GetInt("Color_Car" + currentCar.ToString(), 0));

        // Loads saved colors for car indices 0 through 4; a missing key falls back to color 0.
        for (int i = 0; i < 5; i++)
            GameManager.P.SetCarColor(i, CustomPlayerPrefs.GetInt("Color_Car" + i.ToString(), 0));

        GameManager.P.SetCar(currentCar);
        UpdateCar();
    }
    public virtual void Update()
    {

    }

	public virtual void Goto_ChangeCar()
	{
		StartCoroutine_Auto(_Goto_ChangeCar());
	}
	
	IEnumerator _Goto_ChangeCar()
	{
		CONNECTION_UI_TO_GAME_JS._OnAppearCar(currentCar);
        VocalManager.P.Stop();
        menuMusic._Volume =0.2f;
        isOpenDoor = false;
        menuAllTposGameObject.SetActive(true);
        menuCams.Set_Camera(0 + 2);
		menu_CarViewer.returnToBack = false;
        
        // The camera and door state change at once, while the Idle bool and fixedAnim wait 0.2
        // seconds; _Goto_Main waits the same time before undoing them.
        yield return new WaitForSeconds(0.2f);
        
        animator_main.SetBool("Idle", true);
        if (fixedAnim != null) fixedAnim.enabled = true;
    }

	public virtual void Goto_CharacterCustomize()
	{
        StartCoroutine_Auto(_Goto_CharacterCustomize());
	}
	IEnumerator _Goto_CharacterCustomize()
	{
        VocalManager.P.Stop();
        menuMusic._Volume = 0.2f;
        isOpenDoor = false;
		menuCams.Set_Camera(1);
        
        yield return new WaitForSeconds(0.2f);
        
        menu_CarViewer.returnToBack = true;

		yield return new WaitForSeconds(0.1f);
		
		character_Customazie.Show();
		menuAllTposGameObject.SetActive(false);
		
		
	}
	
	
	public virtual void Goto_Main()
	{
		StartCoroutine_Auto(_Goto_Main());
	}
	
	IEnumerator _Goto_Main()
	{
        // Rereads the saved car, so any index browsed with NextCar or PrevCar but never saved is
        // dropped on return to the main view.
        currentCar = CustomPlayerPrefs.GetInt("CurrentCar", 0);
        UpdateCar();
        menuMusic._Volume = 0.5f;

        menuAllTposGameObject.SetActive(true);        
        isOpenDoor = true;
		menuCams.Set_Camera(0);
		menu_CarViewer.returnToBack = true;
        

        yield return new WaitForSeconds(0.2f);
        if (fixedAnim != null) fixedAnim.enabled = false;
        animator_main.SetBool("Idle", false);

        yield return new WaitForSeconds(0.3f);
        character_Customazie.Hide();
    }

    public virtual void InMashinKarideShode()
    {
        // Persists currentCar under "CurrentCar", the key that Start and _Goto_Main read back.
        CustomPlayerPrefs.SetInt("CurrentCar", currentCar);
        CustomPlayerPrefs.Save();
    }

	public virtual void Set_CarDeltaRotation(float val)
	{
		menu_CarViewer.SetDelta(val);
	}

    public virtual void Show_Character(int id)
	{
		menu_CarViewer.returnToBack = true;
	}

    public virtual void _Show_Car(int id)
    {
    }
	
	IEnumerator ChangeCar()
	{
        // Holds the Change bool true for half a second, then clears it.
        animator_main.SetBool("Change", true);
        yield return new WaitForSeconds(0.5f);
        animator_main.SetBool("Change", false);
    }
	
	void NextChar()
	{
        character_Customazie.Next();
    }
	
	void PrevChar()
	{
        character_Customazie.Prev();
    }
	
	void NextCar()
	{
		currentCar++;
		// Mathf.Repeat wraps the index into 0 to 5: 5 + 1 becomes 0, and in PrevCar 0 - 1 becomes
		// 5.
		currentCar = (int)Mathf.Repeat(currentCar, 6);
		StartCoroutine_Auto(ChangeCar());
    }
	
	void PrevCar()
	{
		currentCar--;
		currentCar = (int)Mathf.Repeat(currentCar, 6);
		StartCoroutine_Auto(ChangeCar());
    }

	public virtual void SetCloth(int id)
	{
		character_Customazie.SetCloth(id, true);
	}
	
	public virtual void SaveCloth()
	{
	}

    public virtual void IsSave_CarColor(bool b)
    {
        if (b)
        {

            CustomPlayerPrefs.SetInt("Color_Car" + currentCar.ToString(), currentColor);
            CustomPlayerPrefs.Save();
        }
    }

    public virtual void SetCarColor(int id)
    {
        // Applies the color to the current car and saves it at once; for example, car 2 with color
        // 3 stores 3 under "Color_Car2".
        currentColor = id;
        GameManager.P.SetCarColor(currentCar, id,true);
        IsSave_CarColor(true);
    }

    public virtual void OnInside()
    {
        Debug.Log("OnInside");
        // Invoke finds VocalAudio by its name string after a 0.2 second delay, so renaming that
        // method breaks the call without a compile error.
        Invoke("VocalAudio", 0.2f);
        UpdateCar();
        CONNECTION_UI_TO_GAME_JS._OnAppearCar(currentCar);
    }
    void VocalAudio()
    {
        VocalManager.P.Play("TavizeMashin", "All");
    }

    void UpdateCar()
    {
        GameManager.P.SetCar(currentCar);
        GameManager.P.SetCarColor(currentCar, CustomPlayerPrefs.GetInt("Color_Car" + currentCar.ToString(), 0), false);
    }
}
