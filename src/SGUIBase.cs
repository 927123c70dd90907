/*
 * Base widget. Start runs GUIStart, RefreshParent and Refresh in that order, and Refresh reaches
 * the overridable GUIRefresh through ____Refresh. SetData and GetData are value slots that
 * subclasses fill, and the tag helpers pass data to child widgets whose guiTag matches.
 */
using UnityEngine;
[System.Serializable]
public class SGUIBase : MonoBehaviour {




	public string guiTag = string.Empty; 


	public GameObject deligateObject;


	public int index;


	private Vector3 myBound;



	// Use this for initialization
	public virtual void Start () {


		GUIStart();
		RefreshParent();
		Refresh();


	}



	public virtual void OnDrawGizmos () {
		
		GUIGizmos();

	}
	
	

	public virtual void UpdateBound () {
	





	}




	/// <summary>
	/// Visits direct children only, using the first SGUIBase on each.
	/// </summary>
	public virtual void SetChildDataWithTag (string tag, object obj) {


		int childrenCount=transform.GetChildCount();
		for (int i=0;i<childrenCount;i++)
		{


			Transform childTransform=transform.GetChild(i);


			
			SGUIBase thisChild=childTransform.GetComponent(typeof(SGUIBase)) as SGUIBase;
			
			if(thisChild!=null && this!=thisChild && thisChild.guiTag==tag)
			{
				thisChild.SetData(obj);
			}

		}
	}

	public virtual void SetChildDataWithTagBroadcast (string tag, object obj) {

		
		int i=0;
		// GetComponentsInChildren includes this object and nested descendants, so the this check
		// keeps a widget from setting its own data.
		Component[] childers=transform.gameObject.GetComponentsInChildren(typeof(SGUIBase));
		while (i < childers.Length)
		{
			
			
			if((SGUIBase)childers[i]!=null	 && this!=((SGUIBase)childers[i]) && ((SGUIBase)childers[i]).guiTag==tag)
			{
				((SGUIBase)childers[i]).SetData(obj);
			}

			i++;
		}
		
	}





	
	public virtual object GetChildDataWithTag (string tag) {
		

		
		int childrenCount=transform.GetChildCount();
		for (int i=0;i<childrenCount;i++)
		{

			
			Transform childTransform=transform.GetChild(i);
			
			SGUIBase thisChild=childTransform.GetComponent(typeof(SGUIBase)) as SGUIBase;
		
			// Returns the first matching direct child; null means either no match or a child whose
			// GetData returns null.
			if(thisChild!=null && thisChild.guiTag==tag)
				return thisChild.GetData();
			
		}


		return null;

	}






	public virtual void OnDestroy () {
		GUIOnDestroy();
		RefreshParent();
	}
	
	public virtual void RefreshParent () {
		
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// The default calls Refresh, so a subclass that keeps it refreshes twice during Start.
	/// </summary>
	public virtual void GUIStart () {
		
		Refresh();
		
	}
	public virtual void Refresh () {
		
		
		
		  ____Refresh();
		
	}
	public virtual void ____Refresh () {
		
		
		
		GUIRefresh();
		
	}
	
	public virtual void GUIRefresh () {
		
		
	}
	
	public virtual void SetData (object obj) {
		
		
	
	}
	
	
	
	
	
	
	public virtual void BTN_INDEX (int i) {
		// The message name ends with guiTag: tag Shop sends BTN_INDEX_Shop with i.
		if(deligateObject!=null)deligateObject.SendMessage("BTN_INDEX_"+guiTag,i,SendMessageOptions.DontRequireReceiver);
		
		
	}


	public virtual object GetData () {
		
		return null;
	}

	
	public virtual void GUIOnDestroy () {
		
		
	}

	public virtual void OnChangeParent () {
		
		
		
	}
	public virtual void GUIGizmos () {
		
		
	}
	
}
