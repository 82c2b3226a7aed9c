/*
 * A tab strip driven through cargame.IScreen. Init finds a ScrollRect child and the ToggleGroup
 * under its content. InitValue takes tab spacing and the tab prefab name. addTab or setTab then
 * register TabIconItems by id, and each tab's selection is routed through DoOnTabSelected to
 * OnTabSelected. Refresh flags Update to lay the tabs out in rows of five, and RefreshBar animates
 * the horizontal scrollbar toward the current tab over 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class TabGroupItem : cargame.IScreen
{
    public override void Init(GameObject item)
    {
        // The collections are created here, so Init must run before addTab, setTab or any lookup
        // by id.
        tabRectTransforms = new List<RectTransform>();
        tabIconItems = new Dictionary<int,TabIconItem>();
        this.scrollRect = cargame.UIUtils.getComponent<ScrollRect>(item, "Scroll View");
        // Every tab is parented under this object and joins this group, so only one tab can be on
        // at a time.
        this.toggleGroup = cargame.UIUtils.getComponent<ToggleGroup>(scrollRect.gameObject, "Viewport/Content");
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        this.tabWidthDelta = data.tabWidthDelta;
        this.tabHeightDelta = data.tabHeightDelta;
        this.tabItemName = data.tabItemName;
    }

    public override void Show()
    {

    }

    public override void Hide()
    {

    }

    public class Data
    {
        public float tabWidthDelta;
		public float tabHeightDelta;
		public String tabItemName;

		public Data(float tabWidthDelta, float tabHeightDelta, String tabItemName) {
			this.tabWidthDelta = tabWidthDelta;
			this.tabHeightDelta = tabHeightDelta;
			this.tabItemName = tabItemName;
		}
    }

    public float tabWidthDelta;
    public float tabHeightDelta;
    public string tabItemName;

    public bool refresh = false;
    public Action<int> OnTabSelected;

    private ScrollRect scrollRect;
    private ToggleGroup toggleGroup;

    private List<RectTransform> tabRectTransforms;
    private Dictionary<int, TabIconItem> tabIconItems;


    private int itemCount;
    /// <summary>
    /// The number of tabs per row. At or above this count the strip counts as scrollable.
    /// </summary>
    private const int CAN_MOVE_CHILD_COUNT = 5;
    private int currentItemID;
    private float refreshStartValue;
    private float refreshEndValue;
    private float refreshStartTime;
    /// <summary>
    /// The length in seconds of the scrollbar animation, which refreshStartTime counts up to.
    /// </summary>
    private float refreshEndTime = 0.2f;
    private bool isRefreshBar = false;
    /// <summary>
    /// Makes only the first RefreshBar wait 0.2 s before reading the scrollbar.
    /// </summary>
    private bool firstRefresh = true;

    /// <summary>
    /// Sets isOn on every registered tab, true only for the matching id.
    /// </summary>
    public void SetSelected(int id)
    {
        foreach (TabIconItem icon in tabIconItems.Values)
        {
            icon.SetSelected(icon.GetId() == id);
        }
    }

    public void HideIcon(int id)
    {
        // An id that was never added throws KeyNotFoundException here. Hiding decrements itemCount
        // but leaves the tab registered, so GetItemCount and the layout still include it.
        if(tabIconItems[id] != null){
            tabIconItems[id].gameObject.SetActive(false);
            itemCount--;
        }
    }

    public void Refresh(int childCount)
    {
        // itemCount comes from the caller, not from the dictionary, and the layout is redone on
        // the next Update.
        itemCount = childCount;
        refresh = true;
        UpdateMovementType();
    }

    bool isMoveItem
    {
        get {
            return itemCount >= CAN_MOVE_CHILD_COUNT;
        }
    }

    void UpdateMovementType()
    {
        // Below five tabs the scroll is clamped; nothing here switches it back.
        if(!isMoveItem)
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
    }

    public void addTab(int id, Sprite sIcon, string text, TabIconItem.Status status = TabIconItem.Status.Owned)
    {
        // Loads the tab from the prefab name set in InitValue, so InitValue must run first. A
        // duplicate id makes Dictionary.Add throw after the item has been created.
        TabIconItem icon = MyGame.uiManager.loadItem<TabIconItem>(toggleGroup.transform, tabItemName, new TabIconItem.Data(id, sIcon, text, toggleGroup, status));
        icon.OnTabSelected = DoOnTabSelected;
        tabIconItems.Add(id, icon);
        tabRectTransforms.Add(icon.GetComponent<RectTransform>());
    }

    public void SetTabStatus(int id, TabIconItem.Status s)
    {
        tabIconItems[id].SetStatus(s);
    }

    public void SetTabInfo(int id, string info)
    {
        tabIconItems[id].SetInfo(info);
    }

    public void setTab(int id, string name)
    {
        // Unlike addTab, this wraps an existing child named name rather than loading a new one.
        // The short Data constructor leaves status at Locked.
        var icon = cargame.UIUtils.addComponent<TabIconItem>(toggleGroup.gameObject, name, new TabIconItem.Data(id, toggleGroup));
        icon.OnTabSelected = DoOnTabSelected;
        tabIconItems.Add(id, icon);
        tabRectTransforms.Add(icon.GetComponent<RectTransform>());
    }

    public void DoOnTabSelected(int id)
    {
        // Stores the chosen id for RefreshBar before notifying listeners.
        currentItemID = id;
        if(OnTabSelected!=null)
        OnTabSelected(id);
    }

    public int GetItemCount()
    {
        // Counts hidden tabs too, so this can differ from itemCount.
        return tabIconItems.Count;
    }

	// Update is called once per frame
	public void Update () 
    {

        if (refresh)
        {
            refresh = false;
            int needSetChildCount = CAN_MOVE_CHILD_COUNT;
            for (int i = 0; i < tabRectTransforms.Count; i++)
            { 
                    // Tab i goes to column i % 5 and row i / 5, with rows 110 units apart. With
                    // tabWidthDelta 200 and tabHeightDelta 0, tab 7 lands at (400, -110).
                    // tabHeightDelta shifts each column vertically.
                    tabRectTransforms[i].anchoredPosition = new Vector2(tabWidthDelta * (i % needSetChildCount), -110 * (i / needSetChildCount) + tabHeightDelta * (i % needSetChildCount));
            }
        }
        if (isRefreshBar)
        {
            if (refreshStartTime < refreshEndTime)
            {
                refreshStartTime += Time.deltaTime;
                // Lerp clamps t, so the frame that passes 0.2 s sets the exact end value, and the
                // next frame clears the flag.
                scrollRect.horizontalScrollbar.value = Mathf.Lerp(refreshStartValue, refreshEndValue, refreshStartTime / refreshEndTime);
            }
            else
            {
                isRefreshBar = false;
            }
        }

    }

    public void RefreshBar()
    {
        StartCoroutine(m_RefreshBar());
    }

    private IEnumerator m_RefreshBar()
    {
        yield return new WaitForSeconds(firstRefresh ? 0.2f : 0.0f);
        firstRefresh = false;
        if (isMoveItem && scrollRect.horizontalScrollbar != null)
        {
            int id = currentItemID;
            // The target is id / itemCount, with the last tab pushed to 1. With 8 tabs, tab 2
            // gives 0.25 and tab 7 gives 8/8 = 1.
            if (id == itemCount - 1)
            {
                id = itemCount;
            }
            float end = (float)id / itemCount;
            startRefreshBar(scrollRect.horizontalScrollbar.value, end);

        }
    }

    private void startRefreshBar(float start, float end)
    {
        refreshStartValue = start;
        refreshEndValue = end;
        refreshStartTime = 0f;
        isRefreshBar = true;
    }

    public void ShowTween(float time)
    {
        foreach (TabIconItem icon in tabIconItems.Values)
        {
            // Passes a per-tab time staggered by 0.1 per id, for example time + 0.3 for id 3.
            icon.ShowTween(time + 0.1f * icon.GetId());
        }
    }
}
