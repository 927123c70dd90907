/*
 * Tracks the player's position on a graph of Map_Node entries and stores city progress in
 * CustomPlayerPrefs. Awake restores the current node from the "CurrentCity" key. GotoNextStage
 * then steps along the left or right branch of the current node. When a step lands on a node whose
 * beyneShahri flag is false, OnEndCity closes the city entered before and OnStartCity opens the
 * new one. OnStartCity either queues the new city in "OpenCities" for the map screen or stores it
 * as "CurrentCity".
 */
using System;
using UnityEngine;

[System.Serializable]
public class Map : MonoBehaviour
{
    public  Map_Node[]    _allNode ;
    
    public  Map_Node      currentNode   ;
    [HideInInspector]
    public  string        currentName ;
    [HideInInspector]
    public  string           startNode = ""; 
    
    public  string       temp2 ;
    
    
    [HideInInspector]
    public  Map_Node     endCityTmep ;
    public  virtual  void  Awake (){
        
        temp2       = CustomPlayerPrefs.GetString("OpenCities", "");
        
        
        // If the stored name matches no entry in _allNode, the currentNode assigned in the
        // Inspector is kept.
        Map_Node _node2 = StrToNode(CustomPlayerPrefs.GetString("CurrentCity", "Tehran"));
        if(_node2 != null) currentNode = _node2  ;
        currentName = currentNode.name ;
        startNode   = currentName ;
        
        // Tracks the city being left so OnEndCity can be given it later.
        endCityTmep = currentNode ;
    }
    
    public virtual  void  Start (){
        // Expects cityName_Text to contain a '#'; the text after the first '#' is trimmed and sent
        // as the displayed city name.
        CONNECTION_UI_TO_GAME_JS._CityNameFa(currentNode.cityName_Text.Split("#".ToCharArray())[1].Trim());
    }
    
    public virtual  void  Update (){
        
    }
    
    /// <summary>
    /// The str argument is not used; the result is the node named by the current node's first
    /// branch, or null if _allNode has no node with that name.
    /// </summary>
    public virtual  Map_Node  GetNextChunk ( string str ){
        
        Map_Node   _node = StrToNode(currentNode._nodes[0].nextNode.GetName());
        
        return _node ;
    }
    
    public  virtual  Map_Node  GetCurrentMapNode (){
        return currentNode ;
    }
    
    
    /// <summary>
    /// Left takes _nodes[0] and right takes _nodes[1], so a node with only one branch must only be
    /// left by the left side.
    /// </summary>
    public virtual  void  GotoNextStage ( bool isLeftWay  ){
        Map __self__ = this ;
        Map_Node _curNode = null;
        
        _curNode = GetCurrentMapNode();
        
        
        // go TO a Node
        if(isLeftWay){
            currentNode = _curNode._nodes[0].nextNode;
            currentName = _curNode._nodes[0].nextNode.GetName();
            
        }else{
            currentNode = _curNode._nodes[1].nextNode;
            currentName = _curNode._nodes[1].nextNode.GetName();
        }
        
        
        // Only nodes with beyneShahri false count as cities; stepping onto any other node moves
        // the position without touching the progress keys.
        if(currentNode.beyneShahri == false){
            __self__.OnEndCity(endCityTmep);
            __self__.OnStartCity(currentNode);
        }
        
    }
    
    
    /// <summary>
    /// Appends the name and a comma to "L_OpenCities", so the key grows as a comma-terminated list,
    /// e.g. "A," then "A,B,", and a city's name is added again each time it is left.
    /// </summary>
    private  void  OnEndCity ( Map_Node city ){
        
        CustomPlayerPrefs.SetString("L_OpenCities" , CustomPlayerPrefs.GetString("L_OpenCities", "") + city.name+"," );
        ScoreManager.P.OnEndCity(city);
    }
    
    private  void  OnStartCity ( Map_Node city ){
        
        endCityTmep = city ;
        
        // The IS_OPEN flag ensures each city is queued in "OpenCities" only once; the map screen
        // animates and empties that list, and makes a newly opened city current once it has shown it.
        if(CustomPlayerPrefs.GetInt("IS_OPEN_"+city.name , 0 ) == 0){
            Debug.Log("On Open new City...................:"+city.name);
            CustomPlayerPrefs.SetString("OpenCities" , CustomPlayerPrefs.GetString("OpenCities", "") + city.name+"," );
            CustomPlayerPrefs.SetInt("IS_OPEN_"+city.name , 1);
            CustomPlayerPrefs.Save();
            MissionManager.P.Unlock(KeyWords.City);
        }
        else
        CustomPlayerPrefs.SetString("CurrentCity" , city.name );
    }
    
    
    
    
    /// <summary>
    /// Linear search by GetName; the first match wins, and null is returned when nothing matches.
    /// </summary>
    public virtual  Map_Node  StrToNode ( string str ){
        for(int i =0  ; i < _allNode.Length ; i++){
            if(_allNode[i].GetName() == str){
                return _allNode[i] ;
            }
        }
        return null ;
    }
}
