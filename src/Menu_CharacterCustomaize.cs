/*
 * Drives the menu's character selector: c picks forutan (0), goli (1) or moslemi (2), Next and
 * Prev wrap it, and a coroutine hides all three models before showing the chosen one. Each
 * character's cloth id is stored under Cloth_Char plus its index, loaded when it appears and saved
 * when changed, and each change is reported to CONNECTION_UI_TO_GAME_JS.
 */
using System.Collections;
using Boo.Lang.Runtime;
#pragma warning disable 219
#pragma warning disable 1591

using UnityEngine;

[System.Serializable()]
public partial class Menu_CharacterCustomaize : MonoBehaviour {
	public Human_Customaize char_goli;
	public Human_Customaize char_forutan;
	public Human_Customaize char_moslemi;
	public GameObject particle;
	
	public int c=0;
	public int currentCloth=0;
	
	bool left_right=true;
	/// <summary>
	/// Last cloth id applied through SetCloth(int,bool); starting at -1 lets the first call
	/// through.
	/// </summary>
	int lastC = -1;

	public Menu_CharacterCustomaize () {
	}

	public virtual void Start () {
		c=2;
		// Saved slots 0, 1 and 2 feed SetClothChar1, 2 and 3, matching the charId branches of
		// SetCloth.
		GameManager.P.SetClothChar1(CustomPlayerPrefs.GetInt("Cloth_Char0", 0));
		GameManager.P.SetClothChar2(CustomPlayerPrefs.GetInt("Cloth_Char1", 0));
		GameManager.P.SetClothChar3(CustomPlayerPrefs.GetInt("Cloth_Char2", 0));
	}

	public virtual void Update () {
	}

	public virtual void ShowCharacterMenu () {
		StartCoroutine_Auto(AnimUpdate());
		
		CONNECTION_UI_TO_GAME_JS._CameCharacter_id(c);
		CONNECTION_UI_TO_GAME_JS._CameCharacter_Cloth_id(currentCloth);
	}

	public virtual void Next () {
		left_right = true;
		++c;
		// Mathf.Repeat wraps the index, e.g. 2 steps to 3 and becomes 0; in Prev, 0 steps to -1
		// and becomes 2.
		c = (int)(Mathf.Repeat(c,3));
		StartCoroutine_Auto(AnimUpdate());
	}

	public virtual void Prev () {
		left_right = false;
		--c;
		c = (int)(Mathf.Repeat(c,3));
		StartCoroutine_Auto(AnimUpdate());
	}

	System.Collections.IEnumerator AnimUpdate () {
		char_goli.Vanish();
		char_forutan.Vanish();
		char_moslemi.Vanish();
		char_goli.Left_Right(left_right);
		char_forutan.Left_Right(left_right);
		char_moslemi.Left_Right(left_right);
		yield return new WaitForSeconds(0.1F);
		AnimUpdate2();
	}

	public virtual void AnimUpdate2 () {
		if(c == 0) {
			char_forutan.Appear();
		} else if(c == 1) {
			char_goli.Appear();
		} else if(c == 2) {
			char_moslemi.Appear();
		}
		OnAppearCharacter(c);
	}

	void OnAppearCharacter (int i) {
		// Loads the saved cloth without particle or voice; SetCloth then skips if the id matches
		// lastC.
		currentCloth = CustomPlayerPrefs.GetInt(RuntimeServices.op_Addition("Cloth_Char", i.ToString()), 0);
		SetCloth(currentCloth, false);
		
		CONNECTION_UI_TO_GAME_JS._OnAppearCharacter(i);
		CONNECTION_UI_TO_GAME_JS._CameCharacter_id(i);
		CONNECTION_UI_TO_GAME_JS._CameCharacter_Cloth_id(currentCloth);
	}

	public virtual void SetCloth (int clothId, bool isShowParticle) {
		// Repeated ids return early, so neither the apply nor the save runs.
		if(lastC==clothId) return;
		SetCloth(clothId,c, isShowParticle);
		IsSaveCloth(true);
		lastC = clothId;
	}

	public virtual void SetCloth (int clothId, int charId, bool isShowParticle) {
		if(charId == 1) {
			if(isShowParticle)	VocalManager.P.Play("Lebas", "goli");
			GameManager.P.SetClothChar2(clothId);
			char_goli.Act();
		} else if(charId == 0) {
			if(isShowParticle)	VocalManager.P.Play("Lebas", "frutan");
			GameManager.P.SetClothChar1(clothId);
			char_forutan.Act();
		} else if(charId == 2) {
			if(isShowParticle)	VocalManager.P.Play("Lebas", "moslemi");
			GameManager.P.SetClothChar3(clothId);
			char_moslemi.Act();
		}
		if(isShowParticle)	ShowEffect();
		currentCloth = clothId;
	}

	public virtual void ShowEffect () {
		particle.SetActive(false);
		particle.SetActive(true);
	}

	public virtual void IsSaveCloth (bool isSaveClothSelection) {
		if(isSaveClothSelection) {
			// Writes under the current c, so the key follows the character shown, e.g. Cloth_Char2
			// for moslemi.
			CustomPlayerPrefs.SetInt(RuntimeServices.op_Addition("Cloth_Char", c.ToString()), currentCloth);
			CustomPlayerPrefs.Save();
		}
	}
	
	public virtual void Show () {
		char_goli.gameObject.SetActive(true);
		char_forutan.gameObject.SetActive(true);
		char_moslemi.gameObject.SetActive(true);
		// Reshows the current character at once, without the vanish step or its delay.
		AnimUpdate2();
	}
	
	public virtual void Hide () {
		char_goli.gameObject.SetActive(false);
		char_forutan.gameObject.SetActive(false);
		char_moslemi.gameObject.SetActive(false);
	}
}
#pragma warning restore 1591
