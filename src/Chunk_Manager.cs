/*
 * Builds an endless road out of chunk prefabs taken from the current map node. Each chunk is moved
 * onto the end point of the one before it, and its path curves are appended to two main curves,
 * left and right. Update adds a forward chunk once the player passes the newest chunk. When the
 * stage mileage exceeds the map's way length, Update adds a single fork chunk; the "End" trigger
 * then advances the stage along the side taken and resets stage mileage. Curve queries blend the
 * two curves by a smoothed weight that follows isLeftWay. The class also drives day/night
 * lighting, mileage and boss spawning.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public partial class Chunk_Manager:MonoBehaviour {
	[System.NonSerialized]
	public static Chunk_Manager P;
	public Map map;
	public int frameRate = 100;
	public PatchCurve mainPatchL;
	public PatchCurve mainPatchR;
	/// <summary>
	/// Newest chunk of either kind. Its end point anchors the next chunk, and its position decides
	/// in Update when the next forward chunk is due.
	/// </summary>
	private Chunk_node lastInitChunk;
	/// <summary>
	/// Updated only by forward chunks, so GetPlayerSpawn never lands on a fork chunk.
	/// </summary>
	private Chunk_node lastForwardInitChunk;
	/// <summary>
	/// Either "F" or "2W", the kind of the last chunk created. It stops two forks in a row and
	/// tells CreateForwardChunk whether to take the anchor from lastInitChunk's end point.
	/// </summary>
	private string createFlag;
	private Chunk_node lastChunk;//lastChunk 현재 크리에이티드 된 최대 웨이 청크
	public Transform playerTransform;
	public Car_Motor playerCarMotor;
	public bool isLeftWay;
	/// <summary>
	/// Transform the next forward chunk is moved onto. After a fork, the End handler sets it to the
	/// end of the branch taken.
	/// </summary>
	private Transform chunk_initPoint;
	public float mileage;
	public float startMilage;
	public bool isAddMileage=true;
	private bool flag_on_change_map_stage;
	/// <summary>
	/// Stays true from fork creation until the End trigger. While it is set, no forward chunks or
	/// further forks are made.
	/// </summary>
	private bool flag_on_2wayChunk;
	public float dayNightTime;
	public Light sunLight;
	public Material skyBoxMaterial;
	
	/// <summary>
	/// Target is 0 on the left way and 1 on the right. The second weight eases toward the first
	/// again, giving a softer blend for the curve queries below.
	/// </summary>
	float leftRightWeight;
	float leftRightWeight2;
	
	/// <summary>
	/// Stays false for the first second after Start. During that time environment lines spawn all
	/// at once instead of one after another.
	/// </summary>
	private bool isYieldForCreateChunk;
	private bool isCreateBoss;
	/// <summary>
	/// Armed by each End trigger, so the boss roll happens at most once per stage.
	/// </summary>
	private bool isCheackForCreateBoss;
	
	public void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		P = this;
		// Set before Start runs, so the first CreateChunk("F") is treated as following a forward
		// chunk.
		createFlag = "F";
	}
	public IEnumerator Start () {
		CreateChunk("F");/////가장처음의 청크 생성!!
		isYieldForCreateChunk = false;
		// Chunks created during this first second build their environment lines in parallel.
		yield return new WaitForSeconds(1);
		isYieldForCreateChunk = true;
	}
	
	/////DynamicDayNight/////
	public void DayNightProcess () {
		// An exact value of 0.5 leaves the cycle off.
		if (dayNightTime != 0.5f) StartCoroutine("_DayNightProcess");
	}
	
	public float  GetDayNightTime () {
		// Clamped because the cycle can step slightly past 0 or 1 on its last frame.
		return Mathf.Clamp01(dayNightTime);
	}
	
	/// <summary>
	/// Holds at 0 for 30 s, then rises at 0.1 per second to 1 (about 10 s). It holds 30 s, falls
	/// back to 0 over about 10 s, holds 30 s again and repeats forever.
	/// </summary>
	public IEnumerator  _DayNightProcess () {
		dayNightTime = 0;
		yield return new WaitForSeconds(30);
		while (true){
			while (dayNightTime < 1) {
				dayNightTime += Time.deltaTime*0.1f;
				yield return null;
			}
			yield return new WaitForSeconds(30);
			while (dayNightTime > 0) {
				dayNightTime -= Time.deltaTime*0.1f;
				yield return null;
			}
			yield return new WaitForSeconds(30);
		}
	}
	///////////////////////
	///////// 그로스 마일리지
	//////////////////////
	public void AddMileage (float f){
		mileage += f;
	}
	
	public void FixedUpdate () {
		// With a 0.02 s fixed step, each step closes 10% of the remaining gap to the target.
		leftRightWeight = Mathf.Lerp(leftRightWeight,!isLeftWay?1:0,Time.fixedDeltaTime*5);
		leftRightWeight2 = Mathf.Lerp(leftRightWeight2,leftRightWeight,Time.fixedDeltaTime*5);
		
		// Adds 0.2 times the car's forward velocity every physics step. This needs the tutorial
		// object to exist and be finished, and isAddMileage to be true; a live boss clears that
		// flag.
		if (isAddMileage && TutorialManager.P != null && TutorialManager.IsEnded()) AddMileage(playerCarMotor.GetForwardVelosity()*0.2f);
	}

	public void Update (){
		// Applied every frame, so a changed frameRate value takes effect at once.
		Application.targetFrameRate= frameRate;
		// Example: lengthWay 1000 and startMilage 500, so mileage above 1500 requests the fork.
		// flag_on_2wayChunk keeps it from being requested again.
		if (GetLengthMapWay() < mileage - startMilage && !flag_on_change_map_stage && !flag_on_2wayChunk) flag_on_change_map_stage = true;
		if (flag_on_change_map_stage) {
			CreateChunk("2W");
			flag_on_2wayChunk = true;
			flag_on_change_map_stage = false;
		}
		// A negative curve-time difference means the player is past the newest chunk's origin, so
		// one more chunk is appended ahead.
		if (!flag_on_2wayChunk && GetItemDistanceToPlayer(lastInitChunk.transform.position) < 0) CreateChunk("F");
		
		// After the stage progress passes bossInfo.distance_01, exist_01 is the spawn chance. For
		// example, 0.3 gives a boss in 30% of stages.
		if(TutorialManager.IsEnded() && isCheackForCreateBoss &&  GetMapMileage_01() >  GetCurrentMapNode().bossInfo.distance_01){
			isCheackForCreateBoss = false;
			if(!isCreateBoss && Random.Range(0f,1f) < GetCurrentMapNode().bossInfo.exist_01){
				StartCoroutine_Auto(CreateBoss());
			}
		}
		if(GameManager.P.IsStartedGame()){
			// Each setting eases at deltaTime*0.3 toward a day/night mix of the current node's
			// values, so a stage change fades in rather than snapping.
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight,Color.Lerp(GetCurrentMapNode().ambientColor_D,GetCurrentMapNode().ambientColor_N,GetDayNightTime()),Time.deltaTime*0.3f);
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor,Color.Lerp(GetCurrentMapNode().fogColorColor_D,GetCurrentMapNode().fogColorColor_N,GetDayNightTime()),Time.deltaTime*0.3f);
			RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance,Mathf.Lerp(GetCurrentMapNode().fogStart_D,GetCurrentMapNode().fogStart_N,GetDayNightTime()),Time.deltaTime*0.3f);
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance,Mathf.Lerp(GetCurrentMapNode().fogEnd_D,GetCurrentMapNode().fogEnd_N,GetDayNightTime()),Time.deltaTime*0.3f);
			
			if(sunLight != null){
				sunLight.color = Color.Lerp(sunLight.color,Color.Lerp(GetCurrentMapNode().sunLigthColor_D,GetCurrentMapNode().sunLigthColor_N,GetDayNightTime()),Time.deltaTime*0.3f);
				sunLight.intensity = Mathf.Lerp(sunLight.intensity,Mathf.Lerp(GetCurrentMapNode().sunLigthIntesity_D,GetCurrentMapNode().sunLigthIntesity_N,GetDayNightTime()),Time.deltaTime*0.3f);
			}
			if(skyBoxMaterial != null){
				// Reads map.currentNode directly instead of GetCurrentMapNode, so during the
				// tutorial the sky follows the map, not the tutorial node.
				skyBoxMaterial.SetColor("_Color2",Color.Lerp(skyBoxMaterial.GetColor("_Color2" ),map.currentNode.skyColor,Time.deltaTime*0.3f));
			}
		}
	}

	/// <summary>
	/// "F" always creates a chunk. "2W" creates one only right after a forward chunk, and any other
	/// string does nothing.
	/// </summary>
	public void CreateChunk(string str) {//청크 생성시에 쓰는 함수
		if (str == "F") {
			CreateForwardChunk();
			createFlag = "F";
		} else if (str == "2W" && createFlag == "F") {
			Create2WayChunk();
			createFlag = "2W";
		}
	}
	
	/// <summary>
	/// Called with a trigger's tag. Lane tags update isLeftWay and tell all listeners. The "End"
	/// tag closes a fork and starts the next stage.
	/// </summary>
	public void OnTriggerEnter_Chunk_Way (string _tag) {//청크 트리거 엔터부분 이벤트 핸들링
		if (_tag == "Right") {
			isLeftWay = false;
			Util_functions.All_BroadcastMessage("OnChangeWay",isLeftWay);
		}
		else if (_tag == "Left") {
			isLeftWay = true;
			Util_functions.All_BroadcastMessage("OnChangeWay",isLeftWay);
		}
		else if (_tag == "Start_R" || _tag == "Start_L") {
			if (_tag == "Start_R") isLeftWay = false;
			else if (_tag == "Start_L") isLeftWay = true;
			Util_functions.All_BroadcastMessage("OnStart2Way",(int)0);
		}
		else if (_tag == "End") {//isLeftWay == start_Right -> 턴 ON current LEFT, Isleftway == start_left -> Turn off current RIGHT
			
			// lastInitChunk is still the fork chunk here, because no forward chunk is made while a
			// fork is pending. The chosen branch's end becomes the next anchor.
			if (isLeftWay) chunk_initPoint = lastInitChunk.GetELP();
			else chunk_initPoint = lastInitChunk.GetERP();
			
			
			map.GotoNextStage(isLeftWay);
			// Stage mileage restarts from here, before the new chunk's distance readout. GetMapMileage
			// and the fork check both measure from startMilage.
			startMilage = mileage;
			// Since createFlag is still "2W", this forward chunk keeps the branch anchor set above
			// instead of overwriting it with the fork's own end point.
			CreateChunk("F");
			flag_on_2wayChunk = false;
			
			
			//add boss
			isCreateBoss = false;
			// Lets Update roll once for a boss in the new stage.
			isCheackForCreateBoss = true;
			
		}
	}//----->완료

	private void CreateForwardChunk () {
		Vector3 pos = new Vector3();
		Quaternion ang = new Quaternion();
		GameObject go = null;
		GameObject created = null;
		Chunk_node cn = null;
		if (createFlag == "F" && lastInitChunk != null) {
			// Skipped right after a fork, which keeps the branch end chosen in the End handler.
			chunk_initPoint = lastInitChunk.GetEP(); 
			//초기한 포지션에 첫번째 웨이 직선 컵 서클에 주는 위치값
		}
		
		go = GetCurrentMapNode().GetRndChunkWayPerfab();
		
		// Spawned at the origin; MoveTo then places it on the anchor.
		created = (GameObject)Instantiate(go, pos, ang);
		cn = (Chunk_node)created.GetComponent(typeof(Chunk_node));
		//생성될 청크 웨이를 생성된 트랜스폼의 정보를 지배하는 함수
		cn.MoveTo(chunk_initPoint);
		lastInitChunk = cn;
		lastForwardInitChunk = cn;
		// Both curves get the same path, so on straight stretches left and right match and the
		// blend weight has no effect.
		mainPatchL.AddPackItem(lastInitChunk.GetPacthWay());//청크 웨이들을 배열 리스트에 짐어 넣는 함수
		mainPatchR.AddPackItem(lastInitChunk.GetPacthWay());//청크 웨이들을 배열 리스트에 짐어 넣는 함수 둘다 넣는 것으로
		
		lastChunk = cn;
		LoadRoadDataChunk(lastChunk);
		// Environment props are built in a coroutine and may still be spawning after this method
		// returns.
		StartCoroutine_Auto(LoadEnvironmentDataChunk(lastChunk, false, false));
		
		// Sends the whole-number distance left until the fork. Example: lengthWay 1000 and stage
		// mileage 250 give 750.
		created.BroadcastMessage("Set_Tablo_Speed",(int)Mathf.Abs(mileage - startMilage - GetLengthMapWay()),SendMessageOptions.DontRequireReceiver);
		created.BroadcastMessage("Set_Tablo_Wellcom",CC.p(GetCurrentMapNode().GetWellcomText()),SendMessageOptions.DontRequireReceiver);
		Chunk_Set_Road_Material(created);
	}//----->완료

	private void Create2WayChunk () {
		Vector3 pos = new Vector3();
		Quaternion ang = new Quaternion();
		GameObject go = null;
		GameObject created = null;
		Transform tr = null;
		Chunk_node cn = null;
		
		// tr stays null when there is no earlier chunk.
		if (lastInitChunk != null) tr = lastInitChunk.GetEP();

		go = GetCurrentMapNode().GetRndChunk2WayPerfab();
		
		created = (GameObject)Instantiate(go, pos, ang);
		cn = (Chunk_node)created.GetComponent(typeof(Chunk_node));
		cn.MoveTo(tr);
		// lastForwardInitChunk is left alone, so the player spawn stays on the last straight
		// chunk.
		lastInitChunk = cn;
		mainPatchL.AddPackItem(cn.GetPacthWay_left());//만들어진 청크의 왼쪽 패치 클레스를 배열 담기
		mainPatchR.AddPackItem(cn.GetPacthWay_right());//만들어진 청크의 오른쪽 패치 클레스를 배열 담기
		
		lastChunk = cn;
		LoadRoadDataChunk(lastChunk);
		// Passing is2Way true sets up tags and materials only; no side prop lines are placed on a
		// fork chunk.
		StartCoroutine_Auto(LoadEnvironmentDataChunk(lastChunk,true, false));
		Chunk_Set_Road_Material(created);
	}//------>완료

	/// <summary>
	/// For a chunk already in the scene. isFirstChunk skips the curve refresh and the prop lines,
	/// applying only the tag and material setup.
	/// </summary>
	public void MSG_FirstChunk (Chunk_node chunk) {
		StartCoroutine_Auto(LoadEnvironmentDataChunk(chunk,false, true));
		Chunk_Set_Road_Material(chunk.GetTrans().gameObject);
	}
	
	/// <summary>
	/// Spawns the prefab that the current node maps to the item's prefix, copying the item's pose,
	/// parent and local scale. An unknown prefix spawns nothing.
	/// </summary>
	public void MSG_LoadPerfixChunkItem(LoadPerfixChunkItem item ){
		GameObject p = GetCurrentMapNode().GetPerfabByPerfix(item.perfix);
		if(p!=null){
			p = (GameObject)Instantiate(p,item.transform.position,item.transform.rotation);
			p.transform.parent = item.transform.parent;
			p.transform.localScale = item.transform.localScale;
		}
	}
	
	///////보스를 생성한다
	private IEnumerator CreateBoss () {
		// Flags are set before the 4 s wait. This pauses mileage and makes IsDestroyBoss false
		// during the delay; BossIsDestroy undoes both.
		GameObject bossPerfab = GetCurrentMapNode().GetBoss();
		if(bossPerfab!= null){
			isCreateBoss = true;
			isAddMileage = false;
			yield return new WaitForSeconds(4);
			GameObject.Instantiate(bossPerfab,playerTransform.position,playerTransform.rotation);
		}
	}
	public void BossIsDestroy() {
		isCreateBoss = false;
		isAddMileage = true;
	}
	
	public  bool IsDestroyBoss(){
		return !isCreateBoss;
	}
	
	////////////////////////
	private void Chunk_Set_Road_Material (GameObject obj) {///청크에 도로 매터리얼을 제공하는 함수
		obj.BroadcastMessage("Set_enviroment_material_byTag",new object[]{"Road",GetCurrentMapNode().GetRoadMaterial()},SendMessageOptions.DontRequireReceiver);
	}//----->완료 ---->양방향 청크
	
	public  void RefreshPatchCurve() {
		mainPatchL.Refresh();
		mainPatchR.Refresh();
	}
	
	/// <summary>
	/// The data string is split on '!' and the values sit at odd indexes. Road lines are at 1, 3,
	/// 5, 7 and 9, with lateral offsets -4, -2, 0, 2 and 4, and the tolerance is at 13. "NULL"
	/// means no road data, and fewer than 14 fields throws.
	/// </summary>
	public  void LoadRoadDataChunk(Chunk_node cn) {
		PatchCurve patchCurve = cn.GetPatchCurve();
		patchCurve.Refresh();
		GameObject go = null;
		Map_Node mn = GetCurrentMapNode();
		string chunkDataStr = mn.GetRndChunkDataRoad();
		if(chunkDataStr == "NULL")return;
		string[] splitData = chunkDataStr.Split("!"[0]);
		string line1_data = splitData[1];
		string line2_data = splitData[3];
		string line3_data = splitData[5];
		string line4_data = splitData[7];
		string line5_data = splitData[9];
		float trolance = float.Parse(splitData[13]);
		
		CreateRoadLineChunk(line1_data, -4, trolance, patchCurve, cn.GetTrans());
		CreateRoadLineChunk(line2_data, -2, trolance, patchCurve, cn.GetTrans());
		CreateRoadLineChunk(line3_data, 0, trolance, patchCurve, cn.GetTrans());
		CreateRoadLineChunk(line4_data, 2, trolance, patchCurve, cn.GetTrans());
		CreateRoadLineChunk(line5_data, 4, trolance, patchCurve, cn.GetTrans());
	}

	/// <summary>
	/// Environment data uses the same odd-index layout. Eleven prop lines sit at 1 to 21 and the
	/// tolerance at 23. Rail, terrain and material names follow at 25 to 33, so at least 34 fields
	/// are needed.
	/// </summary>
	public IEnumerator LoadEnvironmentDataChunk (Chunk_node cn, bool is2Way, bool isFirstChunk) {
		PatchCurve patchCurve = null;
		// Chunks flagged this way get no environment at all.
		if(cn.dontCreateEnvironment)yield break;
		if(!isFirstChunk){
			patchCurve = cn.GetPatchCurve();
			patchCurve.Refresh();
		}
		Map_Node mapNode = map.GetCurrentMapNode();
		string chunkDataStr = mapNode.GetRndChunkEvironmentalData();///현재 웨이 청크 데이터 GETTER 호출
		if(chunkDataStr == "NULL")yield break;///현재 웨이 청크 데이터가 null 이면 종료
		string[] splitData = chunkDataStr.Split("!"[0]);///웨이 파이브 데이터 문자열을 구분하여 배열에 담는다 --> !를 기준으로
		string line1_data = splitData[1];///line 1 ~ 11 줄에 데이터 가져오기 [1,3,5,7,9,11,13,15,17,19,21]
		string line2_data = splitData[3];
		string line3_data = splitData[5];
		string line4_data = splitData[7];
		string line5_data = splitData[9];
		string line6_data = splitData[11];
		string line7_data = splitData[13];
		string line8_data = splitData[15];
		string line9_data = splitData[17];
		string line10_data = splitData[19];
		string line11_data = splitData[21];
		float trolance = float.Parse(splitData[23]);///고저차이 물
		string leftSide_way = splitData[25].Trim();///props 배치에서 왼쪽 레일 0~4
		string rightSide_way = splitData[27].Trim();///props 배치에서 오른쪽 레일 1~5
		string leftTerrain = splitData[29].Trim();///props 배치에서 왼쪽 레드 매터리얼 애니메이션 0~4
		string rightTerrain = splitData[31].Trim();///props 배치에서 오른쪽 레드 매터리얼 애니메이션 1~5
		string materialNameTerrain = splitData[33].Trim();//땅
		
		// The array is reused for each message. This works because BroadcastMessage delivers
		// synchronously before the next overwrite.
		object[] sendObj = new object[]{"Left_Rail",leftSide_way};
		cn.GetTrans().BroadcastMessage("Set_Chunk_enviroment_ByTag",sendObj,SendMessageOptions.DontRequireReceiver);

		sendObj[0] = "Right_Rail";
		sendObj[1] = rightSide_way;
		cn.GetTrans().BroadcastMessage("Set_Chunk_enviroment_ByTag",sendObj,SendMessageOptions.DontRequireReceiver);

		sendObj[0] = "Left_Terrain";
		sendObj[1] = leftTerrain;
		cn.GetTrans().BroadcastMessage("Set_Chunk_enviroment_ByTag",sendObj,SendMessageOptions.DontRequireReceiver);

		sendObj[0] = "Right_Terrain";
		sendObj[1] = rightTerrain;
		cn.GetTrans().BroadcastMessage("Set_Chunk_enviroment_ByTag",sendObj,SendMessageOptions.DontRequireReceiver);

		// A material name other than Grass, Dirt or Tile sends a null material.
		sendObj = new object[]{"Terrain",null};
		if(materialNameTerrain == "Grass")sendObj = new object[]{"Terrain",map.GetCurrentMapNode().GetGrassMaterial()};
		else if(materialNameTerrain == "Dirt")sendObj = new object[]{"Terrain",map.GetCurrentMapNode().GetDirtMaterial()};
		else if(materialNameTerrain == "Tile")sendObj = new object[]{"Terrain",map.GetCurrentMapNode().GetTileMaterial()};
		cn.GetTrans().BroadcastMessage("Set_enviroment_material_byTag",sendObj,SendMessageOptions.DontRequireReceiver);
		
		cn.GetTrans().BroadcastMessage("ReformTransform_Process" ,SendMessageOptions.DontRequireReceiver);
		//생성 프로세스 나눔
		if (!isFirstChunk) {
			// Lines sit at -45, -36, -27, -18, -9.9, 0, 9.9, 18, 27, 36 and 45. The five on the
			// left get a 180 rotation.
			float stepDistance = 9;
			//환경적인 물건 배치 분분도 1,2,3, 4, 5 ------>인 데이터별로 측면 포지션 재설명
			if (!is2Way) {
				// After the first second, each line waits for the one before it, which spreads
				// spawning over several frames.
				if(isYieldForCreateChunk){
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line1_data, (5 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line2_data, (4 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line3_data, (3 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line4_data, (2 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line5_data, (1.1f * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line6_data, 0, trolance, patchCurve, cn.GetTrans(),0));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line7_data, 1.1f * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line8_data, 2 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line9_data, 3 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line10_data, 4 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					yield return StartCoroutine_Auto(CreateEnvironmentLineChunk(line11_data, 5 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
				}else{
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line1_data, (5 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line2_data, (4 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line3_data, (3 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line4_data, (2 * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line5_data, (1.1f * stepDistance) * -1, trolance, patchCurve, cn.GetTrans(),180));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line6_data, 0, trolance, patchCurve, cn.GetTrans(),0));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line7_data, 1.1f * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line8_data, 2 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line9_data, 3 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line10_data, 4 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));
					StartCoroutine_Auto(CreateEnvironmentLineChunk(line11_data, 5 * stepDistance, trolance, patchCurve, cn.GetTrans(),0));				
				}
			}
		}
	}//--->완료
	
	///////////////////////////////
	//---->get Value
	/////////////////////////////
	//하늘, 바다 등 풍경 오브젝트 배치 및 효과에 쓰는 인풋 값 가져오기
	public  Map_Node GetCurrentMapNode () {
		// While the tutorial runs it supplies the node. GetLengthMapWay and
		// LoadEnvironmentDataChunk still read the map directly.
		if(TutorialManager.P!=null && !TutorialManager.IsEnded())return TutorialManager.GetCurrentNode();
		return map.GetCurrentMapNode();
	}

	public float GetMapMileage_01 () {
		// Both values are cut to whole numbers before dividing. For example, 250.7 of 1000.9
		// becomes 250/1000, which is 0.25.
		return GetProgress((int)GetMapMileage(),(int)GetLengthMapWay());
	}
	
	public float GetMapMileage () {
		return mileage - startMilage;
	}
	
	public float GetMileage () {
		return mileage;
	}

	public float GetLengthMapWay () {
		Map_Node maptNode = map.GetCurrentMapNode();
		return maptNode.lengthWay;
	}
	
	public float GetTrolanceNum (float val,float t) {
		// Adds uniform noise in [-t, t]. For example, val 2 with t 0.5 gives something from 1.5 to
		// 2.5.
		return val + Random.Range(-t,t);
	}
	
	//프로그래스바_짜리몽땅짜리
	public float GetProgress (int pos, int max) {
		return Mathf.Clamp01((pos * 1.0f) / (max * 1.0f));
	}
	
	//타임에 해당하는 포지션 값 얻기
	public Vector3 TimeToPos (float f,bool flag) {
		// A true flag reads the left curve alone. Otherwise the result blends from left at weight
		// 0 to right at weight 1.
		return flag?mainPatchL.TimeToPos(f):Vector3.Lerp(mainPatchL.TimeToPos(f),mainPatchR.TimeToPos(f),(flag?0:leftRightWeight2));
	}
	
	public float PosToTime (Vector3 pos,bool flag) {
		return flag?mainPatchL.PosToTime(pos):Mathf.Lerp(mainPatchL.PosToTime(pos),mainPatchR.PosToTime(pos),(flag?0:leftRightWeight2));
	}

	public void SetIsAddMilage(bool v){
		isAddMileage = v;
	}
	
	//알드유즈
	public float GetSideOfsetPosition (Vector3 pos,bool flag) {
		float f,f2;
		Vector3 nearpos,dir,nearpos2,dir2;
		f = mainPatchL.PosToTime(pos);
		nearpos = mainPatchL.TimeToPos(f);
		dir = mainPatchL.TimeToDir(f);
		f = Vector3.Dot(nearpos - pos,Vector3.Cross(dir,Vector3.up));
		if(flag)f2 = f;
		else {
			float t2 = mainPatchR.PosToTime(pos);
			nearpos2 = mainPatchR.TimeToPos(t2);
			dir2 = mainPatchR.TimeToDir(t2);
			f2 = Vector3.Dot(nearpos2 - pos,Vector3.Cross(dir2,Vector3.up));
			f2 = Mathf.Lerp(f,f2,leftRightWeight2);
		}
		return f2;
	}
	
	public Vector3 TimeToDir (float f,bool flag) {
		return flag?mainPatchL.TimeToDir(f):Vector3.Lerp(mainPatchL.TimeToDir(f),mainPatchR.TimeToDir(f),leftRightWeight2);
	}
	
	public  Vector3 TimeToSidePos (float t,float s,bool flag) {
		return flag?mainPatchL.TimeToSidePos(t,s):Vector3.Lerp(mainPatchL.TimeToSidePos(t,s),mainPatchR.TimeToSidePos(t,s),leftRightWeight2);
	}
	
	public  Vector3 TimeToDir (float f, float v,bool flag) {
		return flag?mainPatchL.TimeToDir(f,v):Vector3.Lerp(mainPatchL.TimeToDir(f,v),mainPatchR.TimeToDir(f,v),leftRightWeight2);
	}
	
	public  Transform GetPlayerSpawn () {
		// Returns null, with a log line, before any forward chunk exists.
		if(lastForwardInitChunk!=null) return lastForwardInitChunk.GetPlayerSpawn();
		else if(lastForwardInitChunk==null) Debug.Log("GetPlayerSpawn not exist");
		return null;
	}
	
	public Vector3 GetNearPos(Vector3 v,bool flag){
		return flag?mainPatchL.GetNearPos(v):Vector3.Lerp(mainPatchL.GetNearPos(v),mainPatchR.GetNearPos(v),leftRightWeight2);
	}
	
	public float GetLastChunkDistance () {
		// Straight-line distance to the newest chunk's origin, not distance along the road.
		return Vector3.Distance(lastChunk.GetTrans().position,playerTransform.position);
	}
	
	public  float GetItemDistanceToPlayer (Vector3 v) {
		// A difference in curve time, not world units. It is negative when v lies behind the
		// player along the blended curve.
		return PosToTime(v,false) - PosToTime(playerTransform.position,false);
	}
}
