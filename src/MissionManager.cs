/*
 * Publishes itself as MissionManager.P and fans game events out to the missions in groupMissions
 * whose missionIsSuccess is false. Collect, UpdateScore, Unlock and OnLoseLife also reach
 * DailyChallengesManager.P when it exists. Start assigns ids, loads saved progress, starts the
 * unfinished missions and then the daily challenges. Update ticks the same unfinished set every
 * frame. On quit, OnEndGame runs before Save, so end-of-game updates reach the saved state.
 */
using UnityEngine;

using System;


[Serializable]
public class MissionManager : MonoBehaviour
{
    [NonSerialized]
    public static MissionManager P;


    public GroupMission[] groupMissions;

    /// <summary>
    /// Key passed to Collect whenever Space is pressed in Update.
    /// </summary>
    public KeyWords _item;

    public virtual void Awake()
    {
        P = this;
    }


    

    public virtual void Start()
    {
        // Ids are assigned before Load, so each mission already has its id when it loads.
        SetId();
        Load();



        foreach(var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.Start();
            }
        }

        if (DailyChallengesManager.P != null)
        {
            DailyChallengesManager.P._Start();
        }
    }

    public virtual void OnApplicationQuit()
    {
        OnEndGame();
        Save();
    }
    public virtual void Update()
    {
        // Each Space press counts as collecting _item and goes through the same path as in-game
        // collection, including the daily challenges.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Collect(_item);
        }
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess == false)
                    m.Update();
            }
        }

        if (DailyChallengesManager.P != null)
        {
            
            DailyChallengesManager.P.CallUpdate();
        }
    }

    public virtual void SyncToUI()
    {
        // Unlike the event methods, this syncs every mission, including ones that have already
        // succeeded.
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                m.SyncToUI();
            }
        }
    }

    public virtual void OnDailyAbsent()
    {
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.OnDailyAbsent();
            }
        }
    }

    public virtual void OnCompleteDailyChalage()
    {
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.CompleteADailyChalage();
            }
        }
    }

    public virtual void OnCompeleteMission(MissionClass mc)
    {
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.CmpeleteAMission();
            }
        }

        // After the unfinished missions are notified, a completed daily-challenge mission is
        // reported to the daily manager only while its own missionIsSuccess is still false.
        if (mc.isDailyChallenge)
        {
            if (mc.missionIsSuccess == false)
                DailyChallengesManager.P.OnCommpleteMissionOfDailyChallenge(mc);
        }
    }

    public virtual void OnChangeRank(int i)
    {

        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.OnChangeRank(i);
            }

    }

    public virtual void OnBuyItem(KeyWords item)
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.OnBuyItem(item);
            }
    }

    public virtual void OnNewDay()
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.OnNewDay();
            }
    }

    private void SetId()
    {


        // Ids run from 1 across all groups in array order: groups of 2 and 3 missions get ids 1 to
        // 2 and 3 to 5. Reordering missions in the inspector therefore changes their ids.
        int _id = 0;
        foreach (var g in groupMissions)
        {
            foreach (var m in g.missionList)
            {
                _id++;
                m.SetId(_id);
            }
        }
    }

    public virtual void OnLoseLife()
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess == false)
                    m.OnLoseLife();
            }
        if (DailyChallengesManager.P != null)
            DailyChallengesManager.P.OnLoseLife();
    }

    public virtual void OnEndGame()
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess == false)
                    m.OnEndGame();
            }
    }

    public virtual void Collect(KeyWords collectKey)
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.Collect(collectKey);
            }
        if (DailyChallengesManager.P != null)
            DailyChallengesManager.P.Collect(collectKey);
    }

    public virtual void UpdateScore(int val)
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.UpdateScore(val);
            }
        if (DailyChallengesManager.P != null)
            DailyChallengesManager.P.UpdateScore(val);
    }

    public virtual void Unlock(KeyWords e)
    {
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.Unlock(e);
            }
        if (DailyChallengesManager.P != null)
            DailyChallengesManager.P.Unlock(e);
    }

    public virtual void Save()
    {
        // Only unfinished missions write their state; the CustomPlayerPrefs.Save call at the end
        // flushes everything, including the daily-challenge data.
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                if (m.missionIsSuccess==false)
                    m.Save();
            }
        if (DailyChallengesManager.P != null)
            DailyChallengesManager.P.Save();
        CustomPlayerPrefs.Save();
    }

    public virtual void Load()
    {
        // Unlike Save, Load is called on every mission whatever its missionIsSuccess value.
        foreach (var g in groupMissions)
            foreach (var m in g.missionList)
            {
                m.Load();
            }
    }
}

/// <summary>
/// Named bundle of missions; MissionManager walks the groups and each missionList in array order.
/// </summary>
[Serializable]
public class GroupMission
{
    public string groupName;
    public MissionClass[] missionList;
}
