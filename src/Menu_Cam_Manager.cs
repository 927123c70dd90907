/*
 * Switches the menu view by calling Set(12) on one of three CameraPoint targets chosen by id.
 */
using UnityEngine;

[System.Serializable()]
#pragma warning disable 1591
public partial class Menu_Cam_Manager : MonoBehaviour {
	public CameraPoint main_Cam;
	public CameraPoint character_Customize;
	public CameraPoint car_Selection;

	public Menu_Cam_Manager () {
	}

	public virtual void Start () {
	}

	public virtual void Update () {
	}

	public virtual void Set_Camera (int id) {
		// Id 0, 1 or 2 picks main, customize or car selection; other ids change nothing.
		int n=id;
		if(n == 0) {
			main_Cam.Set(12); // menu camera
		} else if(n == 1) {
			character_Customize.Set(12); // Customize camera (in main menu)
		} else if(n == 2) {
			car_Selection.Set(12);
		} else {
		}
	}

}
#pragma warning restore 1591
