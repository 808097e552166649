/*
 * Lists every achievement as a card, re-sorted on each enable. Init runs once: it reuses cards
 * already under the content parent, instantiates more until there is one per achievement, sizes
 * the content and subscribes to claims. Later enables only reset the scroll position and re-sort.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class UIAchivmentWindow : UIWindow
{
    public UIAchivmentCard AchivmentCardPrefab;
    public Transform ContentParent;
    List<Achivment> mOrder = new List<Achivment>();
    List<UIAchivmentCard> mItems = new List<UIAchivmentCard>();
    bool IsInit;
    Vector3 mFirstPos;
    void OnEnable()
    {
        if (!IsInit)
        {
            Init();
        }
        ContentParent.position = mFirstPos;
        Refresh();
    }

    void Init()
    {
        mFirstPos = ContentParent.position;
        mItems = ContentParent.GetComponentsInChildren<UIAchivmentCard>().ToList();
        for (int i = 0; i < AchivmentManager.Instance.Achivments.Length; i++)
        {
            if (mItems.Count <= i)
            {
                var Card = Instantiate(AchivmentCardPrefab, ContentParent);
                mItems.Add(Card);
            } 
            
            mItems[i].SetData(AchivmentManager.Instance.Achivments[i]);
        }

        SetSize();
        IsInit = true;
        AchivmentManager.OnAchivementClaimed += OnAchivementClaimed;
    }

    void OnAchivementClaimed(Achivment achivment, AchivmentPhase phase)
    {
        Refresh();
    }

    void SetSize()
    {
        RectTransform cont = ContentParent as RectTransform;
        GridLayoutGroup grid = ContentParent.GetComponent<GridLayoutGroup>();
        // Height is count × (spacing + cell height) + top padding: 5 cards of height 200 with
        // spacing 10 and top padding 20 give 1070.
        cont.sizeDelta = new Vector2(cont.sizeDelta.x, mItems.Count * grid.spacing.y + mItems.Count * grid.cellSize.y + grid.padding.top);
    }

    void Refresh()
    {
        mOrder.Clear();
        mOrder.AddRange(AchivmentManager.Instance.Achivments);
        // OrderBy is stable, so the next sort puts completed achievements first while keeping
        // progress ascending inside each group.
        mOrder = mOrder.OrderBy(x => x.Progress).ToList();
        mOrder = mOrder.OrderBy(x => !x.IsCompleted()).ToList();

        // Cards are filled from the end of the order. For a completed A and incomplete B at 0.2
        // and C at 0.8, the order A, B, C shows as C, B, A.
        for (int i = mOrder.Count - 1; i >= 0; i--)
        {
            mItems[i].SetData(mOrder[mOrder.Count - i - 1]);
        }
    }

    private void OnDestroy()
    {
        AchivmentManager.OnAchivementClaimed -= OnAchivementClaimed;
    }
}
