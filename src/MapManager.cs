/*
 * Drives the city-selection map screen. On Start it replays the reveal of every city queued in
 * "OpenCities". For each entry it finds the road from the current city, pans the camera, pops the
 * earned stars, animates the road's dots and flashes the new city. It then moves "CurrentCity"
 * forward, so the next entry starts from there. The shared canCntrl flag blocks city taps while
 * this runs and while an info panel is open: MapPlace.MSG clears it, OnCloseInfoPanel restores it,
 * and GoToGame keeps it off while the "Game" scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last MapManager awakened; MapPlace reads canCntrl, ui_collider and
    /// selectCityName through it.
    /// </summary>
    [System.NonSerialized]
    public static MapManager P ;
    public Animator              cam_abr_animation ;
    public bool                  canCntrl          = true ;
    [HideInInspector]
    public string                selectCityName ;
    public Collider              ui_collider ;
    public MapPlace[]            allPlaces ;
    public MapCamera             mapCamera ;
    
    public virtual  void  Awake (){
        P = this ;
    }
    
    public virtual  void  Start (){
        Time.timeScale = 1 ;
        StartCoroutine( "OpenCitiesProcess");
    }
    

    /// <summary>
    /// On Open City :
    /// </summary>
    private         MapPlace         __FromPlace ;
    /// <summary>
    /// __FromPlace, __ToPlace and __way hold the road chosen by OpenCitiesProcess and are read by
    /// OpenCityProcess, so they must be set before that coroutine starts.
    /// </summary>
    private         MapPlace         __ToPlace ;
    private         Map_Way          __way ;
    public virtual  IEnumerator  OpenCitiesProcess ()
    {
        canCntrl      = false ;
        
        if(CustomPlayerPrefs.GetString("OpenCities" , "") != ""){
            
            yield return new WaitForSeconds(1);
            
            string   openCities = CustomPlayerPrefs.GetString("OpenCities" , "");
            
            // The loop reparses the copy taken above, not the live key, so removals made inside
            // the loop do not shift the indexes. A stored value such as "A,B," splits into "A",
            // "B" and an empty last entry, and that empty entry ends the loop.
            for(int i = 0 ; i < openCities.Split(",".ToCharArray()).Length ; i++){
                
                string[] _t = openCities.Split(",".ToCharArray());
                
                if(_t[i].Trim() == ""){
                    break ;
                }
                
                // A "CityOpenEffect_" value of "OK" means the reveal for that city has already
                // played, so the entry is skipped.
                if(CustomPlayerPrefs.GetString("CityOpenEffect_"+_t[i] , "no") == "no"){
                    
                    __FromPlace = FindPalce(CustomPlayerPrefs.GetString("CurrentCity" , "Tehran"));
                    
                    
                    
                    if(__FromPlace != null){
                        // When the opened city is the left or right neighbour of the current one,
                        // the road to it is used. Otherwise __way stays null and OpenCityProcess
                        // returns at once, so only the keys are updated.
                        if(__FromPlace.lPlace.cityName == _t[i]){
                            
                            __ToPlace = __FromPlace.lPlace ;
                            __way     = __FromPlace.lWay ;
                            
                        }else 
                        if(__FromPlace.rPlace.cityName == _t[i]){
                            
                            __ToPlace = __FromPlace.rPlace ;
                            __way     = __FromPlace.rWay ;
                            
                        }else{
                            __ToPlace = FindPalce( _t[i]) ;
                            __way     = null ;
                        }
                    }
                    
                    if(__FromPlace != null ){
                        CustomPlayerPrefs.SetString("CityOpenEffect_"+__FromPlace.cityName , "OK");
                    }
                    
                    
                    if(__ToPlace != null){
                        CustomPlayerPrefs.SetString("CityOpenEffect_"+__ToPlace.cityName , "OK");
                        
                        // Making the revealed city current means a later entry in the same list is
                        // reached from it; e.g. with "A,B," the road to B is looked up from A.
                        CustomPlayerPrefs.SetString("CurrentCity" , __ToPlace.cityName);
                        CustomPlayerPrefs.SetString("OpenCities" , CustomPlayerPrefs.GetString("OpenCities" , "").Replace(_t[i]+"," , ""));
                        CustomPlayerPrefs.Save();
                        
                        yield return StartCoroutine(OpenCityProcess());
                        
                        yield return new WaitForSeconds(.5f);
                    }
                }
            }
            // Clears the list, including entries that were skipped or had no matching place.
            CustomPlayerPrefs.SetString("OpenCities" , "");
            CustomPlayerPrefs.Save();
        }
        
        
        
        // When "Map_GoToGame" is present, the key is removed and the game scene loads without
        // control being handed back to the map.
        if(CustomPlayerPrefs.HasKey("Map_GoToGame")){
            yield return new WaitForSeconds(1.7f);
            CustomPlayerPrefs.DeleteKey("Map_GoToGame");
            CustomPlayerPrefs.Save();
            GoToGame();
            yield break ;
        }
        
        
        
        
        // Control comes back only when the game is not started from here.
        canCntrl      = true ;
    }
    
    
    
    
    /// <summary>
    /// Runs in three camera phases. The first pan lasts about 0.5 s because t rises by 2 per
    /// second; its lerp factor grows with t, so the camera starts slowly and speeds up. The stars
    /// saved for the source city are then shown one by one. Next the road animation runs while the
    /// camera follows its newest dot. A final pan of about 1.25 s (t rises by 0.8 per second,
    /// factor at least 0.4) reaches the target before the open effect plays.
    /// </summary>
    public virtual  IEnumerator  OpenCityProcess (){
        
        if(__FromPlace == null || __ToPlace == null || __way == null) yield break ;
        
        float  t = 0 ;
        while(t < 1){
            
            mapCamera.cp.SetPosition(Vector3.Lerp(mapCamera.cp.GetPosition() , __FromPlace.transform.position , Time.deltaTime*  3f * t ));
            t += Time.deltaTime * 2 ;
            
            yield return null ;
        }
        
        // The star count, 0 to 3, sets how many of the three star blocks below run; with 2, stars
        // 1 and 2 show, after waits of 0.1 s and then 0.3 s.
        int    star = CustomPlayerPrefs.GetInt("CityStar_" + __FromPlace.cityName , 0);
        
        if(__FromPlace.cityName != "Tehtan"){
            if(star >= 1){
                
                mapCamera.SetFov(25);
                
                yield return new WaitForSeconds(.1f);
                CameraCollection.P.Shake(2);
                __FromPlace.ShowStar(1);
                FXManager.P.Play("Star");
                CONNECTION_UI_TO_GAME_JS._Refresh_Stars();
            }
            if(star >= 2){
                yield return new WaitForSeconds(.3f);
                CameraCollection.P.Shake(2);
                __FromPlace.ShowStar(2);
                FXManager.P.Play("Star");
                CONNECTION_UI_TO_GAME_JS._Refresh_Stars();
            }
            if(star >= 3){
                yield return new WaitForSeconds(.3f);
                CameraCollection.P.Shake(2);
                __FromPlace.ShowStar(3);
                FXManager.P.Play("Star");
                CONNECTION_UI_TO_GAME_JS._Refresh_Stars();
            }
            
            yield return new WaitForSeconds(.8f);
        }
        
        // ShowAnim runs as its own coroutine, so this loop only polls GetProgress, which reaches 1
        // once the last dot has started.
        StartCoroutine(__way.ShowAnim());
        while(__way.GetProgress() < 1){
            mapCamera.cp.SetPosition(Vector3.Lerp(mapCamera.cp.GetPosition() , __way.GetCurentPosition() , Time.deltaTime *  3f * __way.GetProgress() ));
            yield return null ;
        }
        
        
        t = 0  ;
        while(t < 1){
            mapCamera.cp.SetPosition(Vector3.Lerp(mapCamera.cp.GetPosition() , __ToPlace.transform.position , Time.deltaTime * 3f * (t + .4f)  ));
            t += Time.deltaTime * .8f;
            
            yield return null ;
        }
        
        
        

        
        FXManager.P.Play("OpenEffect");
        mapCamera.SetFov(41);
        CameraCollection.P.Shake(5);
        __ToPlace.ShowOpenParticle();
        __ToPlace.starInfo.canShow = true ;
        
    }
    
    
    /// <summary>
    /// Linear search by cityName; returns the first match or null.
    /// </summary>
    public virtual  MapPlace  FindPalce ( string cityName  ){
        for(int i = 0 ; i < allPlaces.Length ; i++){
            if(allPlaces[i].cityName == cityName){
                return allPlaces[i] ;
            }
        }
        return null ;
    }
    
    
    
    
    public virtual  void  OnCloseInfoPanel (){
        selectCityName = selectCityName ;
        canCntrl       = true ;
        ui_collider.enabled  = false ;
        
    }
    
    
    public virtual  void  GoToGame (){
        StartCoroutine(_GotoGame());
    }
    
    
    public virtual  IEnumerator  _GotoGame (){
        
        // An empty selectCityName leaves the stored "CurrentCity" unchanged.
        if(selectCityName !=  "") CustomPlayerPrefs.SetString("CurrentCity" , selectCityName );
        canCntrl      = false ;
        
        cam_abr_animation.SetBool("Show" , true );
        // The two waits give the camera animator 0.4 s in total before the scene changes.
        yield return new WaitForSeconds(.3f);
        
        yield return new WaitForSeconds(.1f);
        
        Application2.LoadLevel("Game") ;
    }
    
}
