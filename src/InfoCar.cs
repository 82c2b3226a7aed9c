using UnityEngine;
using UnityEngine.UI;
using cargame;

/// <summary>
/// The garage's car card: name, level and one ItemCarAttribute row per attribute, named
/// Attributes/0 to Attributes/4.
/// </summary>
public class InfoCar : IScreen
{
	public class Data {
		public CarID id;

		public Data(CarID id) 
		{
			this.id = id;
		}
	}

	private Text textName;
	private Text textLevel;
	private ItemCarAttribute[] attributes;

	public override void Init(GameObject item)
	{
		textName = UIUtils.getComponent<Text>(item, "Text_Name");
		textLevel = UIUtils.getComponent<Text>(item, "Text_Level");

		attributes = new ItemCarAttribute[MyGame.cars.GetAttributeCount()];
		for (int i = 0; i < attributes.Length; i++) {
			attributes[i] = UIUtils.addComponent<ItemCarAttribute>(item, "Attributes/" + i);
		}
	}

	public override void InitValue (System.Object aData)
	{
		Data d = (Data)aData;

		textName.text = MyGame.cars.GetCarName(d.id);
		textLevel.text = StrData.GetStr(STR.LEVEL) + " " + (MyGame.data.GetCarLevel(d.id) + 1);

		// Row i shows the attribute whose CarAttributeID value is i.
		for (int i = 0; i < attributes.Length; i++) {
			CarAttributeID attributeID = (CarAttributeID)i;
			string attributeName = MyGame.cars.GetAttributeName(attributeID);
			float value = MyGame.cars.GetAttributeValue(d.id, attributeID);
			float max = MyGame.cars.GetAttributeMax(attributeID);
			attributes[i].InitValue(new ItemCarAttribute.Data(attributeName, value, 0, 0, max));
		}
	}

	public override void Hide()
	{
	}

	public override void Show()
	{
	}
}
