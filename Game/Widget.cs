/*
 * Abstract base for in-game widget objects. When the game starts, each widget binds to the
 * WidgetData of its TypeOfWidget, registers itself on that data, and listens for data changes; it
 * stays active only while the level is above zero. Subclasses react in OnDataChage and supply the
 * stat texts.
 */
using UnityEngine;

public abstract class Widget : MonoBehaviour
{
    public WidgetType TypeOfWidget;
    WidgetData mWidgetData;
    public int Level
    {
        get
        {
            // Valid only after OnGameStarted, since mWidgetData is assigned there.
            return mWidgetData.Level;
        }
    }
    public Widget MyWidget { get { return this; } }
    protected abstract void OnDataChage();
    protected abstract string CurrentStat();
    protected abstract string NextStat();
    public string CurrentStatDescription
    {
        get
        {
            return CurrentStat();
        }
    }
    public string NextStatDescription
    {
        get
        {
            return NextStat();
        }
    }

    void Start()
    {
        GameManager.Instance.OnGameStarted += OnGameStarted;
    }

    private void OnGameStarted()
    {
        mWidgetData = WidgetManager.GetWidgetData(TypeOfWidget);
        mWidgetData.SetWidget(this);
        // WidgetManager's event is static, so the handler is removed in OnDestroy to stop a
        // destroyed widget from being called.
        WidgetManager.OnWidgetDataChanged += OnWidgetDataChanged;
        RefreshData();
    }

    void OnDestroy()
    {
        WidgetManager.OnWidgetDataChanged -= OnWidgetDataChanged;
    }

    void OnWidgetDataChanged(WidgetData data, bool initialize)
    {
        // Compares by reference, so only changes to this widget's own data trigger a refresh.
        if (mWidgetData != data)
            return;
        RefreshData();
    }
    private void RefreshData()
    {
        // A level of 0 hides the widget; OnDataChage still runs.
        gameObject.SetActive(mWidgetData.Level > 0);
        OnDataChage();
    }
}
