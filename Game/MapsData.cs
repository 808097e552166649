/*
 * Scene-wide store of map assets. DataOfStage maps a stage number to a map and to a slot in that
 * map's stage data, then builds a Stage from them. The name helpers list asset names, and
 * GetEnemyWithType returns the first enemy of a type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapsData : MonoBehaviour
{
    static MapsData mInstance;
    public static MapsData Instance { get { return mInstance; } }
    public BackGround[] BackGrounds;
    public GameObject[] Forgrounds;
    public Enemy[] Enemies;
    
    public Map[] Maps;

    private void Awake()
    {
        mInstance = this;
    }

    public string[] NameOfBackgrounds()
    {
        var names = new List<string>();
        foreach (var item in BackGrounds)
        {
            names.Add(item.name);
        }
        return names.ToArray();
    }

    public string[] NameOfForgrounds()
    {
        var names = new List<string>();
        foreach (var item in Forgrounds)
        {
            names.Add(item.name);
        }
        return names.ToArray();
    }

    public Enemy GetEnemyWithType(EnemyType type)
    {
        if (Enemies.ToList().Exists(x => x.EnemyType == type))
        {
            return Enemies.First(x => x.EnemyType == type);
        }
        Debug.LogError("This Enemy Not Available");
        return null;
    }

    Map GiveMyStageMap(int StageNumber)
    {
        // Each map covers ten stages and the maps repeat; with 3 maps, stage 35 gives (34 / 10) %
        // 3 = 0.
        var index = ((StageNumber - 1) / 10) % Maps.Length;
        return Maps[index];
    }

    public Stage DataOfStage(int stageNumber)
    {
        var map = GiveMyStageMap(stageNumber);
        // Stage 20 maps to slot 9 and stage 21 to slot 0, so each map needs at least ten stage
        // entries.
        var index = stageNumber % 10 == 0 ? 9 : (stageNumber % 10) - 1;
        var newStage = new Stage();
        return newStage.GetStage(stageNumber,map.StagesData[index], map);
    }
}
