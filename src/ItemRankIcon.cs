/*
 * Shows a rank's icon, optional name and level marker. The marker is one of five children, Level/0
 * to Level/4, found in Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemRankIcon : IScreen
{
	public class Data {
		public RankID id;

		public Data(RankID id) 
		{
			this.id = id;
		}
	}

	private Text textName;
	private Image imageIcon;
	private GameObject[] levels;

	public override void Init(GameObject item)
	{
		textName = UIUtils.getComponent<Text> (item, "Text_Name");
		imageIcon = UIUtils.getComponent<Image> (item, "Image_Icon");

		levels = new GameObject[5];
		for (int i=0; i<levels.Length; i++) {
			levels [i] = UIUtils.getGameObject (item, "Level/" + i);
		}
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		if (textName != null) {
			textName.text = StrData.GetStr (MyGame.ranks.GetName (d.id));
		}
		imageIcon.sprite = MyGame.ranks.GetIcon (d.id);
		imageIcon.SetNativeSize ();

		int level = MyGame.ranks.GetLevel (d.id);

		// Only the child whose index equals the rank's level is shown. A level outside 0 to 4
		// leaves all five hidden.
		for (int i = 0; i < levels.Length; i++) {
			levels [i].SetActive (level == i);
		}
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
