/*
 * Shows the current map node's city name, up to its first '#', and the distance left on it, with
 * travelled distance floored to five.
 */
using UnityEngine;


[System.Serializable]
public class Tablo_Distance : MonoBehaviour
{
	public TextMesh cityText;
	public TextMesh num;
	
	public virtual void Start ()
	{
		cityText.text = CC.p(Chunk_Manager.P.map.GetCurrentMapNode().cityName_Text).Split('#')[0];
		int co = (int)(Chunk_Manager.P.GetMapMileage_01() * Chunk_Manager.P.map.GetCurrentMapNode().real_lengthWay);
		// Travelled distance is floored to a multiple of five, e.g. 0.3 × 47 = 14.1 → 14 → 10, so
		// 37 shows.
		co/=5;
		co*=5;
		co = (int)(Chunk_Manager.P.map.GetCurrentMapNode().real_lengthWay-co);
		num.text = co.ToString();
	}
}
