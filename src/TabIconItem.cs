/*
 * One tab of a tab strip, bound to its prefab through cargame.IScreen. Init looks up the Toggle,
 * CanvasGroup and the named child images and text. It also hooks the toggle so that turning on
 * plays the default button sound and reports the tab's id through OnTabSelected. InitValue then
 * applies a Data record: the id, an optional icon and text, the shared ToggleGroup and a Status.
 * SetStatus maps each Status to the overlays that are shown and to whether the icon is grayed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class TabIconItem : cargame.IScreen
{
    public enum Status
    {
        /// <summary>
        /// Values start at 0, so a Data built without a status holds Locked.
        /// </summary>
        Locked = 0,
        NotOwn,
        Owned,
        Using
    }

    public class Data
    {
        public int id;
        public Sprite spriteIcon;
        public string text;
        public ToggleGroup toggleGroup;
        public Status status;

        public Data(int id, Sprite sIcon, string text, ToggleGroup toggleGroup, Status status)
        {
            this.id = id;
            this.spriteIcon = sIcon;
            this.text = text;
            this.toggleGroup = toggleGroup;
            this.status = status;
        }

        /// <summary>
        /// Leaves sprite and text null, so InitValue keeps the prefab's own icon and label.
        /// </summary>
        public Data(int id, ToggleGroup toggleGroup)
        {
            this.id = id;
            this.toggleGroup = toggleGroup;
        }
    }

    public Action<int> OnTabSelected;

    private CanvasGroup canvasGroup;
    private Toggle toggle;
    private int id;
    private Image imageBG;
    private Image imageIcon;
    private Image imageSelected;
    private Image imageLock;
    private Image imageOwned;
    private Text textInfo;



    public override void Init(GameObject item)
    {
        canvasGroup = item.GetComponent<CanvasGroup>();
        toggle = item.GetComponent<Toggle>();
        imageBG = cargame.UIUtils.getComponent<Image>(item, "Image_BG");
        imageIcon = cargame.UIUtils.getComponent<Image>(item, "Image_Icon");
        imageSelected = cargame.UIUtils.getComponent<Image>(item, "Image_Selected");
        imageLock = cargame.UIUtils.getComponent<Image>(item, "Image_Lock");
        imageOwned = cargame.UIUtils.getComponent<Image>(item, "Image_Owned");
        textInfo = cargame.UIUtils.getComponent<Text>(item, "Text_Info");
        // Only the switch-on counts, so the tab the group turns off does not report. The lambda
        // reads this.id when it fires, so it reports the id that InitValue sets later.
        toggle.onValueChanged.AddListener((isEnable) =>
            {
                if(isEnable)
                {
                    MyGame.soundManager.playButtonDefault();
                    if(OnTabSelected != null)
                    OnTabSelected(this.id);
                }                
            }
        );
    }

    public override void InitValue(object aData)
    {
        Data data = (Data)aData;
        this.id = data.id;
        if(data.spriteIcon != null && imageIcon != null)
        {
            imageIcon.sprite = data.spriteIcon;
            // Resizes the Image to the sprite's own size before ImageToNormal is applied.
            imageIcon.SetNativeSize();
            SpriteManager.Instance.ImageToNormal(imageIcon);
        }
        if(imageSelected != null)
        {
            // The selection overlay starts hidden. SetStatus below shows it again for Using.
            imageSelected.gameObject.SetActive(false);
        }
        if(data.text != null && textInfo != null)
        {
            textInfo.text = data.text;
        }
        this.SetStatus(data.status);
        // Joining the shared group is what lets the strip keep a single tab on.
        this.toggle.group = data.toggleGroup;
    }
    
    public void SetStatus(Status s)
    {
        // Locked: gray icon, with the lock and owned overlays shown. NotOwn: gray icon with the
        // owned overlay. Owned: normal icon with no overlays. Using: normal icon with the selected
        // image shown.
        ShowGrayIcon(s == Status.NotOwn || s == Status.Locked);
        ShowSelectedIcon(s == Status.Using);
        ShowBG(s == Status.Using, s == Status.Owned || s == Status.Using);
        ShowLock(s == Status.Locked);
        ShowOwned(s == Status.NotOwn || s == Status.Locked);
    }

    public void SetInfo(string info)
    {
        if (textInfo != null)
        {
            textInfo.text = info;
        }
    }

    private void ShowGrayIcon(bool isShow)
    {
        if(isShow){
            SpriteManager.Instance.ImageToGray(imageIcon);
        }else{
            SpriteManager.Instance.ImageToNormal(imageIcon);
        }
    }

    private void ShowBG(bool isUse, bool isGot)
    {

    }

    private void ShowSelectedIcon(bool isShow)
    {
        if (imageSelected != null)
        {
            imageSelected.gameObject.SetActive(isShow);
        }
    }

    private void ShowLock(bool isShow)
    {
        if (imageLock != null)
        {
            imageLock.gameObject.SetActive(isShow);
        }
    }

    private void ShowOwned(bool isShow)
    {
        if (imageOwned != null)
        {
            imageOwned.gameObject.SetActive(isShow);
        }
    }

    public int GetId()
    {
        return id;
    }

    public void SetSelected(bool selected)
    {
        // Setting isOn fires onValueChanged when the value changes, so selecting a tab from code
        // also plays the sound and raises OnTabSelected.
        toggle.isOn = selected;
    }

    public override void Hide()
    {

    }

    public override void Show()
    {

    }

    public void ShowTween(float time)
    {
    }
}
