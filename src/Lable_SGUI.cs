/*
 * Keeps a string and writes it to the attached TextMesh on each refresh; SetData stores it and
 * refreshes.
 */
using UnityEngine;
[System.Serializable]
public class Lable_SGUI : SGUIBase {
	
	
	public string text;
	
	
	private TextMesh textMesh;
	
	
	
	/// <summary>
	/// Stores only; the TextMesh changes at the next Refresh.
	/// </summary>
	public virtual void SetTest (string s) {
		
		text=s;
		
	}
	
	public override void GUIStart () {
		
		textMesh = (TextMesh)GetComponent(typeof(TextMesh));
		
		
	}
	
	
	
	
	
	public override void GUIRefresh () {
		
		if(textMesh!=null)textMesh.text=text;
		
	}
	
	
	public override void SetData (object obj) {

		text=(string)obj;
		Refresh();
	}
	
	public override object GetData () {
		return text;
	}

	
	
}
