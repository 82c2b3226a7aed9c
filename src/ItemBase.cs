/*
 * Fills an icon row with two texts. Init finds its Image_Icon, Text and Text2 children once, and
 * InitValue writes a Data into them.
 */
using UnityEngine;
using UnityEngine.UI;
using cargame;

/// <summary>
/// An icon with two texts.
/// </summary>
public class ItemBase : IScreen
{
	public class Data {
		public Sprite icon;
		public string text;
		public string text2;

		public Data(Sprite icon, string text, string text2) 
		{
			this.icon = icon;
			this.text = text;
			this.text2 = text2;
		}
	}

	private Image imageIcon;
	private Text text;
	private Text text2;

	/// <summary>
	/// Init has to run before InitValue, which writes to the components found here.
	/// </summary>
	public override void Init(GameObject item)
	{
		imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");
		text = UIUtils.getComponent<Text>(item, "Text");
		text2 = UIUtils.getComponent<Text>(item, "Text2");
	}

	public override void InitValue (System.Object aData)
	{
		// Anything other than an ItemBase.Data throws InvalidCastException here.
		Data d = (Data)aData;

		// Without an icon the image keeps the one it has.
		if (d.icon != null) {
			imageIcon.sprite = d.icon;
		}
		text.text = d.text;
		text2.text = d.text2;
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
