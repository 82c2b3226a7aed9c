/*
 * Fills a loading screen panel from the loading-guide record for the given id: background sprite,
 * localized info text and side captions, plus a fixed localized nitro caption.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemLoading : IScreen
{
	public class Data {
		public LoadingGuideID id;

		public Data(LoadingGuideID id) 
		{
			this.id = id;
		}
	}

	private Image imageBG;
	private Text textInfo;
	private Text textNitro;
	private Text textLeft;
	private Text textRight;

	public override void Init(GameObject item)
	{
		imageBG = UIUtils.getComponent<Image>(item, "Image_BG");
		textInfo = UIUtils.getComponent<Text>(item, "Text_Info");
		textNitro = UIUtils.getComponent<Text>(item, "Text_Nitro");
		textLeft = UIUtils.getComponent<Text>(item, "Text_Left");
		textRight = UIUtils.getComponent<Text>(item, "Text_Right");
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		DBLoadingGuide dbg = MyGame.data.GetLoadingGuide (d.id);
		imageBG.sprite = SpriteManager.Instance.GetSprite (dbg.icon);
		textInfo.text = StrData.GetStr (dbg.textInfo);
		// The record's posX and posY place the info text relative to its anchors, so each guide
		// sets its own text position over its background.
		textInfo.rectTransform.anchoredPosition = new Vector2 (dbg.posX, dbg.posY);
		textNitro.text = StrData.GetStr (STR.NITRO);
		textLeft.text = StrData.GetStr (dbg.textLeft);
		textRight.text = StrData.GetStr (dbg.textRight);
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
