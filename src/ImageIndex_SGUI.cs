/*
 * Shows the texture in pics at the index passed to SetData, hides the renderer for null slots, and
 * returns that index from GetData.
 */
using UnityEngine;
[System.Serializable]
public class ImageIndex_SGUI : SGUIBase {


	public Texture[] pics;
	public int img_Index;	
	
	private Renderer render;


	
	public override void GUIStart () {
		
		render = GetComponent(typeof(Renderer)) as Renderer;
	}
	



	public override void SetData (object obj) {




		int dataNumber = (int)obj;
		render.material.mainTexture=pics[dataNumber];
		render.enabled=pics[dataNumber]!=null;
		img_Index=dataNumber;
		
	}


	public override object GetData () {
		
		return img_Index;
	}





}
