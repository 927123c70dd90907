/*
 * Acts as a message hub between game code and UI. Game code calls the static underscore methods,
 * which use SendMessage to broadcast a named message to every component on the hub's GameObject.
 * The instance methods go the other way and hand calls on to game-side singletons such as
 * MapManager, MissionManager and MenuManager. Every static method reaches the hub through P, so
 * Awake must have run before any of them is called.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class CONNECTION_UI_TO_GAME_JS : MonoBehaviour
{
	/// <summary>
	/// Holds the single instance set in Awake; if there is more than one hub in the scene, the last
	/// one to wake wins.
	/// </summary>
	[NonSerialized]
	public static CONNECTION_UI_TO_GAME_JS P;
	public CONNECTION_UI_TO_GAME_JS()
{
}
	
	/// <summary>
	/// Registers the hub before any Start runs, so other components can use the static senders from
	/// Start onward.
	/// </summary>
	public virtual void Awake (){
		P = this;
	}
	public virtual void Start (){
	}
	public static void _PickUpCoin (Vector2 coord){
		// With DontRequireReceiver, a message that has no matching handler does nothing, so a
		// missing handler is never reported.
		P.gameObject.SendMessage("PickUpCoin", coord, SendMessageOptions.DontRequireReceiver);
	}
	public static void _SetCoin (int val){
		P.gameObject.SendMessage("SetCoin", val, SendMessageOptions.DontRequireReceiver);
	}
	public static void _OnLose (){
		P.gameObject.SendMessage("OnLose", SendMessageOptions.DontRequireReceiver);
	}
	public static void _OnReplayGame (){
		P.gameObject.SendMessage("OnReplayGame", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialJump (){
		P.gameObject.SendMessage("ToturialJump", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialRight (){
		P.gameObject.SendMessage("ToturialRight", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialLeft (){
		P.gameObject.SendMessage("ToturialLeft", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialTabRight (){
		P.gameObject.SendMessage("ToturialTabRight", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialTabLeft (){
		P.gameObject.SendMessage("ToturialTabLeft", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Sends the same ToturialTabLeft message as _ToturialTabLeft, so handlers get no separate
	/// double-tap message; _ToturialDoubleTabRight likewise reuses ToturialTabRight.
	/// </summary>
	public static void _ToturialDoubleTabLeft (){
		P.gameObject.SendMessage("ToturialTabLeft", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialDoubleTabRight (){
		P.gameObject.SendMessage("ToturialTabRight", SendMessageOptions.DontRequireReceiver);
	}
	public static void _ToturialHideUI (){
		P.gameObject.SendMessage("ToturialHideUI", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Forwards the selected id as the single message argument, so the handlers must take an int.
	/// </summary>
	public static void _CameCharacter_id (int i){
		P.gameObject.SendMessage("CameCharacter_id", i, SendMessageOptions.DontRequireReceiver);
	}
	public static void _CameCharacter_Cloth_id (int i){
		P.gameObject.SendMessage("CameCharacter_Cloth_id", i, SendMessageOptions.DontRequireReceiver);
	}
	public static void _CameCar_id (int i){
		P.gameObject.SendMessage("CameCar_id", i, SendMessageOptions.DontRequireReceiver);
	}
	public static void _CameCar_Color_id (int i){
		P.gameObject.SendMessage("CameCar_Color_id", i, SendMessageOptions.DontRequireReceiver);
	}
	public static void _OnAppearCharacter (int i){
		P.gameObject.SendMessage("OnAppearCharacter", i, SendMessageOptions.DontRequireReceiver);
	}
	public static void _OnAppearCar (int i){
		P.gameObject.SendMessage("OnAppearCar", i, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Forwards to MapManager; like the other instance methods here, it takes no parameters and
	/// calls straight into a game-side singleton.
	/// </summary>
	public virtual void OnCloseInfoPanel (){
		MapManager.P.OnCloseInfoPanel();
	}
	public virtual void OpenAwardPanel (){
		// Opening the award panel only asks MissionManager to sync its state to the UI.
		MissionManager.P.SyncToUI();
	}
	public virtual void GoToGame (){
		MapManager.P.GoToGame();
	}
	/// <summary>
	/// The Map_ senders push city details to the UI one field at a time, each as its own message.
	/// </summary>
	public static void _Map_OnOpenCityPanel (){
		P.gameObject.SendMessage("Map_OnOpenCityPanel", SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetCityName (String str){
		P.gameObject.SendMessage("Map_SetCityName", str, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetCityNameFa (String str){
		P.gameObject.SendMessage("Map_SetCityNameFa", str, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Passes the Texture2D reference itself as the message argument.
	/// </summary>
	public static void _Map_SetCityTexture (Texture2D texture){
		P.gameObject.SendMessage("Map_SetCityTexture", texture, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetInfoFa (String @string){
		P.gameObject.SendMessage("Map_SetInfoFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetMarkazFa (String @string){
		P.gameObject.SendMessage("Map_SetMarkazFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetJamiatFa (String @string){
		P.gameObject.SendMessage("Map_SetJamiatFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetMasahatFa (String @string){
		P.gameObject.SendMessage("Map_SetMasahatFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetAboHavaFa (String @string){
		P.gameObject.SendMessage("Map_SetAboHavaFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetSoghatiFa (String @string){
		P.gameObject.SendMessage("Map_SetSoghatiFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetJazebeha1Fa (String @string){
		P.gameObject.SendMessage("Map_SetJazebeha1Fa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetJazebeha2Fa (String @string){
		P.gameObject.SendMessage("Map_SetJazebeha2Fa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _Map_SetJazebeha3Fa (String @string){
		P.gameObject.SendMessage("Map_SetJazebeha3Fa", @string, SendMessageOptions.DontRequireReceiver);
	}
	public static void _CityNameFa (String @string){
		P.gameObject.SendMessage("CityNameFa", @string, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// The progress senders pass a float straight through, and the callers decide its range.
	/// </summary>
	public static void _GaurdProgress (float v){
		P.gameObject.SendMessage("GaurdProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _SlowProgress (float v){
		P.gameObject.SendMessage("SlowProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _StunProgress (float v){
		P.gameObject.SendMessage("StunProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _BadLuckProgress (float v){
		P.gameObject.SendMessage("BadLuckProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _WingProgress (float v){
		P.gameObject.SendMessage("WingProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _magnetProgress (float v){
		P.gameObject.SendMessage("magnetProgress", v, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// _SetScore sends a float while _ScoreMultiPlayerHUD sends an int, so their handlers need
	/// matching parameter types.
	/// </summary>
	public static void _SetScore (float v){
		P.gameObject.SendMessage("SetScore", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _ScoreMultiPlayerHUD (int v){
		P.gameObject.SendMessage("ScoreMultiPlayerHUD", v, SendMessageOptions.DontRequireReceiver);
	}
	public static void _ShieldProgress (float val){
		P.gameObject.SendMessage("ShieldProgress", val, SendMessageOptions.DontRequireReceiver);
	}
	public static void _NitroProgress (float val){
		P.gameObject.SendMessage("NitroProgress", val, SendMessageOptions.DontRequireReceiver);
	}
	public static void _SetCurrentCar (int id){
		P.gameObject.SendMessage("SetCurrentCar", id, SendMessageOptions.DontRequireReceiver);
	}
	public static void _SetCurrentCarColor (int id){
		P.gameObject.SendMessage("SetCurrentCarColor", id, SendMessageOptions.DontRequireReceiver);
	}
	public static void _MissionSetProgressbar (String key, float progressValue){
		// Packs both values into one string because SendMessage carries a single argument; for
		// example, key "speed" with 0.5 gives "speed%0.5". float.ToString uses the current
		// culture.
		P.gameObject.SendMessage("Mission_Set_Progressbar", key+"%"+progressValue.ToString(), SendMessageOptions.DontRequireReceiver);
	}
	public static void _OnEndCity (String cityName, int cityStar){
		// Uses the same packing with a comma, so ("CityA", 3) becomes "CityA,3".
		P.gameObject.SendMessage("OnEndCity", cityName+","+cityStar.ToString(), SendMessageOptions.DontRequireReceiver);
	}
	public static void _Collect (String str){
		P.gameObject.SendMessage("Collect", str, SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// The refresh and item messages carry no argument, so their handlers take no parameters.
	/// </summary>
	public static void _Refresh_Stars (){
		P.gameObject.SendMessage("Refresh_Stars", SendMessageOptions.DontRequireReceiver);
	}
	public static void _Refresh_Shield (){
		P.gameObject.SendMessage("Refresh_Shield", SendMessageOptions.DontRequireReceiver);
	}
	public static void _UsingShieldItem (){
		P.gameObject.SendMessage("UsingShieldItem", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void InMashinKarideShode (){
		MenuManager.P.InMashinKarideShode();
	}
	/// <summary>
	/// A change to sound-effect volume refreshes both VocalManager and FXManager, so both read the
	/// new value.
	/// </summary>
	public virtual void SetNewSoundEffectValue (){
		VocalManager.P.RefreshVolume();
		FXManager.P.RefreshVolume();
	}
	public virtual void SetNewMusicValue (){
		// A change to music volume refreshes only MusicManager.
		MusicManager.P.RefreshVolume();
	}
	public virtual void OutFit (){
		MissionManager.P.Unlock(KeyWords.Outfit);
	}
}
