/*
 * Shows a confirmation popup for spending gems to open a chest immediately. Init finds the labels
 * and buttons by child name, sets the fixed strings and wires the click handlers; InitValue must
 * then be given a Data, which it keeps and uses to show the gem cost. Accepting closes the popup
 * and passes the stored index and chest id to the caller's callback, while back and cancel only
 * close it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 立即开启宝箱
/// </summary>
public class PopupGemOpenChest : cargame.IScreen {
    private Text textCount;
    private Text textOpen;
    private Text textAccept;
    private Text textCancel;
    private Button buttonBack;
    private Button buttonAccept;
    private Button buttonCancel;

    private int gemCount;
    private Data m_Data;

    public class Data {
        public int gemCount;
        public int index;
        public ChestID id;
        public Action<int, ChestID> onOpen;
        /// <summary>
        /// The caller supplies the slot index and chest id that are handed back unchanged to onOpen
        /// on accept.
        /// </summary>
        public Data(int index,ChestID id, Action<int,ChestID> onOpen) {
            this.id = id;
            this.index = index;
            this.onOpen = onOpen;
        }

        public void Open() {
            // With no callback set, accepting just closes the popup.
            if (onOpen != null) onOpen(index, id);
        }
    }

    public override void Init(GameObject item) {
        textCount = cargame.UIUtils.getComponent<Text>(item, "Text_Count");
        textOpen = cargame.UIUtils.getComponent<Text>(item, "Text_Open");
        buttonBack = cargame.UIUtils.getComponent<Button>(item, "Button_Back");
        buttonAccept = cargame.UIUtils.getComponent<Button>(item, "Button_Accept");
        // The button labels are looked up under their buttons, so each button must be found before
        // its label.
        textAccept = cargame.UIUtils.getComponent<Text>(buttonAccept.gameObject, "Text");
        buttonCancel = cargame.UIUtils.getComponent<Button>(item, "Button_Cancel");
        textCancel = cargame.UIUtils.getComponent<Text>(buttonCancel.gameObject, "Text");
        InitStrs();
        InitEvents();
    }

    public override void InitValue(object aData) {
        Data data = (Data)aData;
        m_Data = data;
        // The cost is asked of the chest manager for this chest id on every InitValue call.
        int gemCount = MyGame.chests.GetNeedGemForQuickOpen(data.id);
        textCount.text = string.Format(cargame.StrData.GetStr(STR.OPEN_NOWTIPS1), gemCount);
    }

    void InitStrs() {
        textOpen.text = cargame.StrData.GetStr(STR.OPEN_NOWTIPS2);
        textAccept.text = cargame.StrData.GetStr(STR.OK);
        textCancel.text = cargame.StrData.GetStr(STR.CANCEL);
    }

    void InitEvents() {
        buttonBack.onClick.AddListener(delegate() {
            MyGame.soundManager.playSound(cargame.SoundType.Back);
            Remove();
        });
        // Uses the Data stored by InitValue, so InitValue must run before the popup can be
        // accepted.
        buttonAccept.onClick.AddListener(delegate() {
            MyGame.soundManager.playSound(cargame.SoundType.Back);
            Remove();
            m_Data.Open();
        });
        buttonCancel.onClick.AddListener(delegate() {
            MyGame.soundManager.playSound(cargame.SoundType.Back);
            Remove();
        });
    }

    //------------------------------实现---------------------------//
    public override void Hide() {
    }

    public override void Show() {
    }
}
