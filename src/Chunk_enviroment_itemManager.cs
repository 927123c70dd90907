/*
 * Activates tagged child items when it receives a message. The message carries an object array of
 * the form [manager tag, item tag], and Chunk_node.SetItemByTag broadcasts it.
 */
using UnityEngine;


[System.Serializable] 
public partial class Chunk_enviroment_itemManager:MonoBehaviour {


	public string _tag;
	[System.Serializable] 
	class _item{
		public string _tag;
		public GameObject _gameObject;
		}
	[SerializeField] _item[] items;
 	 virtual public    void Start() {
	
	}
	
	// Update is called once per frame
	 virtual public void Update () {
	
	}
	 virtual public   void Set_Chunk_enviroment_ByTag (object[] obj)
	{
		string _useTag= (string)obj[1];
		
		// The static Equals compares obj[0] as an object, so it matches only when obj[0] is a
		// string equal to _tag.
		if(Equals(_tag, obj[0]))
		{
			for(int i = 0;i<items.Length;i++){
				if(items[i]._tag == _useTag){
						if(items[i]._gameObject != null)
					items[i]._gameObject.SetActive(true);
				}
			}
		}
		
	}
}
