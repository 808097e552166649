/*
 * Keeps one loot box per box type, indexed by the type's integer value, plus a camera shown while
 * a box is open. CreateNew turns the camera on, opens the matching box and raises OnLootBoxOpend
 * with it, and LootVeiwed turns the camera off again. Start hides the camera and closes every box.
 */
using UnityEngine;

public class LootBoxManager : MonoBehaviour
{
    public delegate void LootOpenLootBoxCallBack(LootBox loot);
    public static event LootOpenLootBoxCallBack OnLootBoxOpend;

    public Sprite[] Icon;
    public LootBox[] Boxes;
    public GameObject LootCamera;

    static LootBoxManager mInstance;
    public static LootBoxManager Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
    }

    public void CreateNew(lootBoxType type)
    {
        LootCamera.SetActive(true);
        LootBox box = Boxes[(int)type];
        box.Open(type);
        if (OnLootBoxOpend != null)
        {
            OnLootBoxOpend(box);
        }
    }

    void Start()
    {
        LootCamera.SetActive(false);
        foreach (var item in Boxes)
        {
            item.Close();
        }
    }

    public Sprite LootBoxIcon(lootBoxType type)
    {
        return Icon[(int)type];
    }

    public void LootVeiwed()
    {
        LootCamera.SetActive(false);
    }


}
