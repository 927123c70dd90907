/*
 * In Start, fills a two-sided sign's four text lines from the current map node. Unless beyneShahri
 * is set, the left and right sides show cityName_Text of the next node on branches 0 and 1, passed
 * through CC.p and split on '#'.
 */
using UnityEngine;

[System.Serializable] 
public class Tablo2Rahi :MonoBehaviour {
		
	public   TextMesh leftText_line1;
	public   TextMesh leftText_line2;
	public   TextMesh rightText_line1;
	public   TextMesh rightText_line2;
	

	virtual public 
void Start() {
		if( Chunk_Manager.P.map.GetCurrentMapNode().beyneShahri == false){
				var temp = CC.p(Chunk_Manager.P.map.GetCurrentMapNode()._nodes[0].nextNode.cityName_Text).Split('#');
				// With two parts, the second goes on the smaller top line and the first on the
				// larger line. With one part, the top line is left empty. Any other count leaves
				// the text unchanged.
				if(temp.Length == 2){
				leftText_line1.text = temp[1];
				leftText_line2.text = temp[0];
				}else if(temp.Length == 1){
					leftText_line2.text = temp[0];
					leftText_line1.text = string.Empty;
				}
			
				temp = CC.p(Chunk_Manager.P.map.GetCurrentMapNode()._nodes[1].nextNode.cityName_Text).Split('#');
				if(temp.Length == 2){
					rightText_line1.text = temp[1];
					rightText_line2.text = temp[0];
				}else if(temp.Length == 1){
					rightText_line2.text = temp[0];
					rightText_line1.text = string.Empty;
				}
				// Character size shrinks with text length: a 10-character bottom line gets
				// 0.45/(1+0.2) = 0.375, while an empty line keeps 0.45.
				rightText_line1.characterSize = .25f/(1+rightText_line1.text.Length*.02f);
				rightText_line2.characterSize = .45f/(1+rightText_line2.text.Length*.02f);
				leftText_line1.characterSize = .25f/(1+leftText_line1.text.Length*.02f);
				leftText_line2.characterSize = .45f/(1+leftText_line2.text.Length*.02f);
				
		}else{
				// For beyneShahri nodes, fixed labels go on the bottom lines, the top lines are
				// left empty, and character sizes are not touched.
				rightText_line1.text =string.Empty ;
					rightText_line2.text = CC.p("داخل شهر");
					leftText_line1.text = string.Empty;
					leftText_line2.text = CC.p("جاده کمربندی");
		}

	}
	
	
	virtual public void Main() {
	
	}
}
