/*
 * Handlers that forward menu animation moments to GameManager, MenuManager, FXManager and
 * VocalManager, restart a particle, and sometimes play a character voice line before the game
 * starts.
 */
#pragma warning disable 1591

using UnityEngine;

[System.Serializable()]
public partial class Menu_AllTpos_anim : MonoBehaviour {
	public GameObject pancharShodanParticle;
	
	/// <summary>
	/// Which of the three vocal handlers may speak next; Random.Range(1,4) with int bounds gives 1,
	/// 2 or 3.
	/// </summary>
	public int c;

	public Menu_AllTpos_anim () {
	}

	public virtual void StartExit () {
		GameManager.P.OnStartExit();
	}

	public virtual void ChangeCar () {
		GameManager.P.ChangeCar();
	}

	public virtual void OnInside () {
		MenuManager.P.OnInside();
	}

	public virtual void PancherShodan () {
		// Toggling off then on restarts the particle object even when it is already active.
		if(pancharShodanParticle!=null) {
			pancharShodanParticle.SetActive(false);
			pancharShodanParticle.SetActive(true);
		}
	}

	public virtual void Start () {
		c = UnityEngine.Random.Range(1,4);
	}

	public virtual void MoslemiAnimVocal () {
		if(GameManager.P.isStartedGame) return;
		if(c==1) {
			// Plays half the time; c is rerolled either way, so a new roll of 3 means only
			// GoliAnimVocal can speak next.
			if(UnityEngine.Random.Range(0.0f,1.0f)>0.5f) {
				VocalManager.P.Play("Tolombe", "moslemi");
			}
			c = UnityEngine.Random.Range(1,4);
		}
	}

	public virtual void FrutanAnimVocal () {
		if(GameManager.P.isStartedGame) return;
		if(c==2) {
			if(UnityEngine.Random.Range(0.0f,1.0f)>0.5f) {
				VocalManager.P.Play("Chamedon", "frutan");
			}
			c = UnityEngine.Random.Range(1,4);
		}
	}

	public virtual void GoliAnimVocal () {
		if(GameManager.P.isStartedGame) return;
		if(c==3) {
			if(UnityEngine.Random.Range(0.0f,1.0f)>0.5f) {
				VocalManager.P.Play("TamizKardan", "goli");
			}
			c = UnityEngine.Random.Range(1,4);
		}
	}

	public virtual void Elevaror_Start () {
		FXManager.P.Play("Elevaror_Start");
	}

	public virtual void Elevaror_Stop () {
		FXManager.P.Play("Elevaror_Stop");
	}

	public virtual void Elevaror_Mid () {
		FXManager.P.Play("Elevaror_Mid");
	}

}
#pragma warning restore 1591
