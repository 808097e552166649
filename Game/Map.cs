/*
 * Serializable data for one map: its boss, background, foreground and per-stage info, all set
 * together by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class Map
{
    public Enemy Boss;
    public BackGround BackGround;
    public GameObject ForGround;
    public StageInfo[] StagesData;

    public Map(Enemy boss, BackGround bg, GameObject fg, StageInfo[] infoes)
    {
        Boss = boss;
        BackGround = bg;
        ForGround = fg;
        StagesData = infoes;
    }
}
