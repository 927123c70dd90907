/*
 * Holds one map node's road and environment chunk data, chunk and boss prefabs, materials and
 * lighting values, and hands them out through virtual getters. Most getters read through
 * GetMapNode, which returns the tutorial's current node until TutorialManager reports the tutorial
 * ended, and this node afterwards, so during the tutorial the data comes from another node. Random
 * picks use UnityEngine.Random.Range with an exclusive upper bound. Text getters return the string
 * "NULL" when nothing is available, and callers must test for it.
 */
using UnityEngine;

using System;

[Serializable]
public class Map_Node : MonoBehaviour
{
	private string _name = string.Empty;
	public string cityName_Text;
	public string cityWellcom_Text;
	public string citySpeed_Text;
	public Connection[] _nodes;

	public float lengthWay;
    public float real_lengthWay = 1000;
	public ChunkItem[] chunkItem;
    public ChunkPerfab[] chunkWayPerfabs;
    public GameObject[] chunk2WayPerfabs;


    public ChunkData[] chunkDataRoad;
    public TextAsset[] chunkDataStartRoad;
	public TextAsset[] chunkDataEnvironment;
	[Serializable]
	public class Connection
	{
		public Map_Node nextNode;
	}

	[Serializable]
	public class BossInfo
	{
		public float distance_01;
		public GameObject[] bossPerfabs;
		public float exist_01;
		public bool dontCreateRoadData=true;
	}

	public BossInfo bossInfo;

	public Material roadMaterial;
	public Material grassMaterial;
	public Material dirtMaterial;
	public Material tileMaterial;

	// fog
	public Color ambientColor_D = Color.white;
	public Color ambientColor_N = Color.black;

	public Color fogColorColor_D = Color.white;
	public Color fogColorColor_N = Color.black;

	public float fogStart_D = 10.35f;
	public float fogStart_N = 10.35f;

	public float fogEnd_D = 120;
	public float fogEnd_N = 120;

    public Color skyColor = Color.white;

    public Color sunLigthColor_D = Color.white;
    public Color sunLigthColor_N = Color.white;

    public float sunLigthIntesity_D = 0.2f;
    public float sunLigthIntesity_N = 0.2f;


    /// <summary>
    /// Set true in Awake and cleared by the first GetRndChunkDataRoad call after the tutorial has
    /// ended, so only that call tries a start-road chunk.
    /// </summary>
    private bool isFirstChunk = true;
    void Awake()
    {
        isFirstChunk = true;
    }
    /// <summary>
    /// Caches transform.name on the first call, so a later rename of the transform is not seen.
    /// </summary>
    public virtual string GetName()
	{
		if (_name == string.Empty)
			_name = transform.name;
		return _name;
	}

    public string skyLayerTag;
    public GameObject skyPerfab1;
    public GameObject skyPerfab2;

    public bool forTutorial;
    public bool beyneShahri;
    public int score_satr3 = 30000;
    public int score_satr2 = 15000;

    public virtual GameObject GetSkyPerfab1()
    {
        return GetMapNode().skyPerfab1;
    }
    public virtual GameObject GetSkyPerfab2()
    {
        return GetMapNode().skyPerfab2;
    }
    public virtual string GetSkyLayerTag()
    {        
        return GetMapNode().skyLayerTag;

    }
    public virtual GameObject GetBoss()
    {

        // Picks a uniformly random boss prefab, or returns null when the array is empty.
        if (GetMapNode().bossInfo.bossPerfabs.Length != 0)
        {
            return GetMapNode().bossInfo.bossPerfabs[UnityEngine.Random.Range(0, GetMapNode().bossInfo.bossPerfabs.Length)];
        }
        else
        {
            return null;
		}
	}
	
	public virtual string GetWellcomText()
	{
		return GetMapNode().cityWellcom_Text;
	}
	
	public virtual string GetRndChunkDataRoad()
	{
        // Once the tutorial has ended, the first call prefers a start-road chunk; if that returns
        // "NULL", control falls through to the difficulty-based choice below.
        if (TutorialManager.IsEnded() && isFirstChunk)
        {
            GetMapNode().isFirstChunk = false;
            string tmpData = GetRndStartChunkRoad();
            if (tmpData != "NULL") return tmpData;

        }

        if (GetMapNode().chunkDataRoad.Length > 0)
        {
            // The difficulty is cast to int and clamped to this node's chunkDataRoad range, so
            // difficulty 4 with three entries uses index 2; during the tutorial the tutorial part
            // id is used without clamping.
            int id = (int)GameManager.P.GetDificulty() ;
            if (TutorialManager.IsEnded() == false) id = TutorialManager.GetPartId();
            else id = Mathf.Clamp(id, 0, chunkDataRoad.Length - 1);

            // If the chosen entry's _data is empty, Random.Range(0, 0) returns 0 and the indexing
            // throws, which the catch turns into "NULL".
            var ind = UnityEngine.Random.Range(0, GetMapNode().chunkDataRoad[id]._data.Length);
            try
            {
                return GetMapNode().chunkDataRoad[id]._data[ind].text;
			}catch(Exception){
			}
			return "NULL";
		}
		else
		{
			return "NULL";
		}
	}

	/// <summary>
	/// While TutorialManager.IsEnded() is false, the tutorial's current node supplies every value
	/// the getters return instead of this one.
	/// </summary>
	public virtual Map_Node GetMapNode()
    {
        if (TutorialManager.IsEnded() == false)
            return TutorialManager.GetCurrentNode();
        else
            return this;
    }

    public virtual string GetRndStartChunkRoad()
    {
        if (GetMapNode().chunkDataStartRoad.Length > 0)
        {
            var ind = UnityEngine.Random.Range(0, GetMapNode().chunkDataStartRoad.Length);
            return GetMapNode().chunkDataStartRoad[ind].text;
        }
        else
        {
            return "NULL";
        }
    }

    public virtual string GetRndChunkEvironmentalData()
	{
		if (GetMapNode().chunkDataEnvironment.Length > 0)
		{
			var ind = UnityEngine.Random.Range(0, GetMapNode().chunkDataEnvironment.Length);
			return GetMapNode().chunkDataEnvironment[ind].text;
		}
		else
		{
			return "NULL";
		}
	}
	

	
	public virtual GameObject GetRndChunkWayPerfab()
	{
        // Picks a group uniformly, then a prefab inside it, so each group is equally likely
        // whatever its size: with groups of 1 and 4 prefabs, the lone prefab comes up half the
        // time.
        var indGroup = UnityEngine.Random.Range(0, GetMapNode().chunkWayPerfabs.Length);
        var ind = UnityEngine.Random.Range(0, GetMapNode().chunkWayPerfabs[indGroup].perfabs.Length);
        return GetMapNode().chunkWayPerfabs[indGroup].perfabs[ind];
    }
    public virtual GameObject GetRndChunk2WayPerfab()
    {
        return GetMapNode().chunk2WayPerfabs[UnityEngine.Random.Range(0, GetMapNode().chunk2WayPerfabs.Length)];
    }

    public virtual GameObject GetPerfabByPerfix(string str)
	{
		// Linear search that returns a random prefab from the first item whose _perfix equals str
		// exactly, or null when none match.
		for (int i = 0; i < GetMapNode().chunkItem.Length; i++)
		{
			if (GetMapNode().chunkItem[i]._perfix == str)
			{
				return GetMapNode().chunkItem[i].GetRndPerfab();
			}
		}
		return null;
	}

	public virtual ChunkItem GetItemByPerfix(string str)
	{
		for (int i = 0; i < GetMapNode().chunkItem.Length; i++)
		{
			if (GetMapNode().chunkItem[i]._perfix == str)
			{
				return GetMapNode().chunkItem[i];
			}
		}
		return null;
	}
	
	public virtual Material GetRoadMaterial()
	{
		return GetMapNode().roadMaterial;
	}
	public virtual Material GetGrassMaterial()
	{
		return GetMapNode().grassMaterial;
	}
	public virtual Material GetDirtMaterial()
	{
		return GetMapNode().dirtMaterial;
	}
	public virtual Material GetTileMaterial()
	{
		return GetMapNode().tileMaterial;
	}

}
