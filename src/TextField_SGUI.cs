/*
 * Text entry field. A tap that starts and ends with the same touch id clears the placeholder and
 * opens the on-screen keyboard. Update then mirrors the keyboard text into the TextMesh, cut to
 * length, until the keyboard is done or canceled.
 */
using UnityEngine;
[System.Serializable]
public class TextField_SGUI : SGUIBase {
	
		public TextMesh _textMesh;


	



		public int length=10;

	public TouchScreenKeyboardType type;





	private TouchScreenKeyboard keyboard;






	private string defText;

	private int lastIdTouch;



	/// <summary>
	/// Replaces SGUIBase.Start without calling it, so GUIStart and Refresh do not run here; the
	/// starting text becomes the placeholder.
	/// </summary>
	public override void Start () {
		defText=_textMesh.text;	

	}
	
	
	
	public virtual void MSG (string str) {
		
	
		if(str=="OpenKeyboard")OpenKeyboard();
		
	}
	
	
	
	public virtual void Update () {
		
		
		if(keyboard!=null)
		{
		
			if(keyboard.text.Length>length)keyboard.text=keyboard.text.Substring(0,length);
			
			
			_textMesh.text=keyboard.text;

			
		
			if (keyboard.done || keyboard.wasCanceled)keyboard=null;
			
		}

	
	}
	
	
	
	public virtual void OpenKeyboard () {
		
		keyboard = TouchScreenKeyboard.Open(_textMesh.text,type);

		
	}




	public virtual void C_TouchDown (int i) {

		lastIdTouch=i;
	}


	public virtual void C_TouchUp (int i) {
		
		// Sent from the root before selecting, so every field, this one included, clears
		// isSelected first.
		transform.root.BroadcastMessage("UnSelectedAllField",SendMessageOptions.DontRequireReceiver);
		if(lastIdTouch==i)
		{
			lastIdTouch=-100;
			

			isSelected=true;


			if(_textMesh.text == defText)_textMesh.text=string.Empty;


			OpenKeyboard();
				
			
		}
		
		
		
	}

	private bool isSelected;
	public virtual void UnSelectedAllField () {


		isSelected=false;
	}







	public override void SetData (object obj) {


		_textMesh.text=(string)obj;

		Refresh();
	}

	public override object GetData () {

		return _textMesh.text;
	}


}
