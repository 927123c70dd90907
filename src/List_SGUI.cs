/*
 * Stacks SGUIBase children vertically, distanceItem apart, ordered by descending index. GUIStart
 * gathers the existing children and AddItem clones a template under the list. Update restarts Sort
 * whenever the previous run has finished, so a sort-and-slide pass runs continuously. Each pass
 * orders the list in one frame, then eases items toward their slots over later frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class List_SGUI : SGUIBase {

	public List<SGUIBase> items;



	public float distanceItem=1;

	private bool isSorting=false;



	public override void GUIStart () {

		items=new List<SGUIBase>();

		int childrenCount=transform.GetChildCount();
		for (int i=0;i<childrenCount;i++)
		{

			Transform thisChild=transform.GetChild(i);
		


			SGUIBase thisSGUIBase=thisChild.GetComponent(typeof(SGUIBase)) as SGUIBase;

			if(thisSGUIBase!=null &&  thisChild!=transform )
			AddItem(thisSGUIBase,false);
		


		}

	}


	public override void GUIRefresh () {



		int itemIndex=0;


		foreach (SGUIBase item in items) 
		{
			if(item!=null)
			{ 


				item.transform.localPosition=new UnityEngine.Vector3(0,-itemIndex*distanceItem,0);


				itemIndex++;


			}
			
		}





	}

	public virtual void Update () {


		Sort();

	}





	public virtual SGUIBase AddItem (SGUIBase item) {
		return AddItem(item,true);
	}


	public virtual SGUIBase AddItem (SGUIBase item, bool isInit) {
		
		SGUIBase thisSGUI;
		
		if(isInit)
		{
			
			UnityEngine.GameObject iobj=item.gameObject;
			
			UnityEngine.GameObject obj=(UnityEngine.GameObject)UnityEngine.Object.Instantiate(iobj, transform.position, transform.rotation);
			
			SGUIBase bz=obj.GetComponent(typeof(SGUIBase)) as SGUIBase;
			
			
			obj.transform.parent=transform;
			
			// A new clone gets the current count as its index, so the newest item has the highest
			// index and sorts to the top; children found in GUIStart keep their own index.
			bz.index=items.Count;
			
			items.Add(bz);
			
			
			thisSGUI=bz;
			
		}
		else
		{
			
			items.Add(item);
			thisSGUI=item;
			
		}



		return thisSGUI;

	}



	public virtual void RemoveItem (SGUIBase item) {
		
		items.Remove(item);
		
		if(item!=null && item.gameObject!=null)UnityEngine.Object.Destroy(item.gameObject);
	}



	public virtual SGUIBase SelectItem (int i) {
		
		return items[i];
	}


	public virtual void Clear () {


		foreach (SGUIBase item in items) 
		{
			if(item!=null)
			{ UnityEngine.Object.Destroy(item.gameObject);


			}

		}


		items.Clear();
	}

	public virtual int GetLength () {
		
		return items.Count;
	}









	public virtual void Sort () {



		if(!isSorting)StartCoroutine(_Sort());



	}




	public virtual IEnumerator _Sort () {
		isSorting=true;


		for(int min = 0; min < items.Count-1; min++) 
		{   
			
			
			for (int i = min+1; i < items.Count; i++) {
				
				// Swaps when the later item has a higher index, giving descending order: indices
				// 0,1,2 become 2,1,0. Destroyed items test false and are not moved.
				if(items[min] != null &&  items[i] &&  items[min].index < items[i].index)
				{					
					SGUIBase tmp =null; 
					
					tmp = items[i];
					items[i] = items[min];
					items[min] = tmp;
				}


			}

		}


		float time=0;


		float timeWeight1=0;
		float timeWeight2=0;


		while (time<1)
		{

			int itemIndex=0;


			foreach (SGUIBase item in items) 
			{

				if(item!=null)
				{ 


					UnityEngine.Vector3 trans=item.transform.localPosition;

					float dis=-itemIndex*distanceItem-trans.y;
					trans.y=UnityEngine.Mathf.Lerp(trans.y,-itemIndex*distanceItem,time);


					// x eases toward twice the remaining vertical gap, so items swing sideways
					// while moving and settle back to x 0 as the gap closes.
					trans.x=UnityEngine.Mathf.Lerp(trans.x,dis*2,time);



					item.transform.localPosition=trans;


					itemIndex++;


				}

			}


			// timeWeight2 chases 1.5 at a rate scaled by timeWeight1, which grows slowly, so the
			// blend speeds up and the loop ends once it passes 1.
			timeWeight1=Mathf.Lerp(timeWeight1,1.5f,Time.deltaTime*1);

			timeWeight2=Mathf.Lerp(timeWeight2,1.5f,Time.deltaTime*5*timeWeight1);


			time=timeWeight2;


			yield return null;
		}




		isSorting=false;
	}

}
