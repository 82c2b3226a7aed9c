/*
 * Shows or hides a single star icon. The flag passed to InitValue is its only state and directly
 * sets whether the icon is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemRacerStar : IScreen
{
	public class Data {
		public bool show;

		public Data(bool show) 
		{
			this.show = show;
		}
	}

	private Image imageIcon;
	private bool show;


	public override void Init(GameObject item)
	{
		imageIcon = UIUtils.getComponent<Image>(item, "Image_Icon");
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		show = d.show;

		imageIcon.gameObject.SetActive (show);
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
