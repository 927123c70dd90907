/*
 * Represents one city on the map screen. It holds the city's display texts, plus links to its left
 * and right neighbour places and the roads to them, which MapManager uses to animate unlocks. On
 * Start it restores the saved star count and focuses the camera if it is the stored current city.
 * When MSG is called while MapManager allows control, it sends every text to the UI panel, locks
 * further taps and stores the city as current.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MapPlace : MonoBehaviour
{
    public string                cityName ;
    public int                   star     = 0 ;
    public string                fa_cityName ; 
    public string                fa_comment ;
    public Texture2D             cityBanner ;
    
    
    public string  markaz_fa ;
    public string  jamiat_fa ;
    public string  masahat_fa ;
    public string  aboHava_fa ;
    public string  soghati_fa ; 
    public string  jazebeha1_fa ;
    public string  jazebeha2_fa ;
    public string  jazebeha3_fa ;
    
    
    public Animation_SGUI        anim ;
    public ObjectSelector        objSelector ;
    public Map_StarInfo          starInfo ;
    
    /// <summary>
    /// lWay leads to lPlace and rWay to rPlace; MapManager pairs them this way when it picks the
    /// road to animate.
    /// </summary>
    public Map_Way              lWay ;
    public Map_Way              rWay ;
    
    public MapPlace             lPlace ;
    public MapPlace             rPlace ;
    
    
    public virtual  void  Start (){
        objSelector.SetObjectSelector(0);
        starInfo.txtCityName.text = CC.p(fa_cityName);
        
        // With the default "Tehran", that place gets the camera when no current city is stored.
        if(CustomPlayerPrefs.GetString("CurrentCity" , "Tehran") == cityName){
            MapCamera.P.MoveTo( transform.position , 5 );
        }
        
        starInfo.canShow = true ;
        
        ShowStars( CustomPlayerPrefs.GetInt("CityStar_"+cityName , 0) );
    }
    
    
   
    
    
    
    /// <summary>
    /// Shows the highest star first; e.g. i = 2 calls ShowStar(2) then ShowStar(1), and any value
    /// above 3 acts like 3.
    /// </summary>
    public virtual  void  ShowStars ( int i ){
        if(i >=  3){
            starInfo.ShowStar(3);
        }
        
        if(i >=  2){
            starInfo.ShowStar(2);
        }
        
        if(i >=  1){
            starInfo.ShowStar(1);
        }
    }
    
    /// <summary>
    /// Stores a "CityStarEffect_" marker for this city before animating star i.
    /// </summary>
    public virtual  void  ShowStar ( int i ){
        CustomPlayerPrefs.SetString("CityStarEffect_" + cityName , "OK");
        CustomPlayerPrefs.Save();
        starInfo.ShowStar(i);
    }
    
    
    /// <summary>
    /// Always returns true, so only MapManager.canCntrl gates taps in MSG.
    /// </summary>
    public virtual  bool  IsOpen (){
        return true ;
    }
    
    
    
    
    public virtual  void  ShowOpenParticle (){
        starInfo.ShowParticle();
    }
    
    
    
    
    public virtual  void  MSG ( string str ){
        if(MapManager.P.canCntrl && IsOpen()){

            // Turning control off here stops a second tap from overwriting the open panel;
            // MapManager.OnCloseInfoPanel turns it back on.
            MapManager.P.canCntrl   = false ;
            MapManager.P.ui_collider.enabled = true ;
            MapManager.P.selectCityName        = cityName ;
            
            
            
            CONNECTION_UI_TO_GAME_JS._Map_SetCityName(cityName);
            CONNECTION_UI_TO_GAME_JS._Map_SetCityNameFa(fa_cityName );
            CONNECTION_UI_TO_GAME_JS._Map_SetCityTexture(cityBanner);
            CONNECTION_UI_TO_GAME_JS._Map_SetInfoFa(fa_comment);
            
            CONNECTION_UI_TO_GAME_JS._Map_SetMarkazFa( markaz_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetJamiatFa( jamiat_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetMasahatFa( masahat_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetAboHavaFa( aboHava_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetSoghatiFa( soghati_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetSoghatiFa( soghati_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetJazebeha1Fa( jazebeha1_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetJazebeha2Fa( jazebeha2_fa );
            CONNECTION_UI_TO_GAME_JS._Map_SetJazebeha3Fa( jazebeha3_fa );
            
            CONNECTION_UI_TO_GAME_JS._Map_OnOpenCityPanel();
            
            anim.SetData("Select");
            CustomPlayerPrefs.SetString("CurrentCity" , cityName);
            CustomPlayerPrefs.Save();
        }
    }
    
    
    public virtual  void  Main (){}
}
