/*
 * Keeps the top bar's coin, gem and power counts in step with the player's currencies. Init wires
 * the three add buttons, hides the back button and draws the current amounts once. Start
 * subscribes the same refresh method to the currency change event so that later changes redraw the
 * bar.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using cargame;

public class ItemTopBar : IScreen
{
	private Button buttonBack;

	private Button btnBuyCoin;
	private Button btnBuyGem;
	private Button btnBuyPower;

	private Text textCoin;
	private Text textGem;
	private Text textPower;

	private StringBuilder moneySb = new StringBuilder();
	private StringBuilder gemSb = new StringBuilder();

	public void Start()
	{
		MyGame.data.onCurrencyChanged += OnMoneyChanged;
	}

	public override void Init(GameObject item)
	{
		buttonBack = UIUtils.getComponent<Button>(item, "Button_Back");

		btnBuyCoin = UIUtils.getComponent<Button>(item, "Coin/Button_Add");
		btnBuyGem = UIUtils.getComponent<Button>(item, "Gem/Button_Add");
		btnBuyPower = UIUtils.getComponent<Button>(item, "Power/Button_Add");

		textCoin = UIUtils.getComponent<Text> (item, "Coin/Text_Number");
		textGem = UIUtils.getComponent<Text>(item, "Gem/Text_Number");
		textPower = UIUtils.getComponent<Text>(item, "Power/Text_Number");

		InitEvents ();

		UpdateView ();

		OnMoneyChanged ();
	}

	public override void InitValue (object data)
	{
	}

	private void InitEvents() {

		btnBuyCoin.onClick.AddListener (() => {
			MyGame.soundManager.playButtonDefault();
			// Each add button grants one unit directly, with no purchase step in this handler.
			MyGame.data.AddCurrency(CurrencyID.COIN, 1);
		});

		btnBuyGem.onClick.AddListener (() => {
			MyGame.soundManager.playButtonDefault();
			MyGame.data.AddCurrency(CurrencyID.GEM, 1);
		});

		btnBuyPower.onClick.AddListener (() => {
			MyGame.soundManager.playButtonDefault();
			MyGame.data.AddCurrency(CurrencyID.POWER, 1);
		});
	}

	public void OnMoneyChanged()
	{
		int coin = MyGame.data.GetCurrency(CurrencyID.COIN);
		// Coin and gem are each formatted into their own reused builder field before the text is
		// copied out.
		StringUtils.moneyToSDKString(coin, moneySb);
		textCoin.text = moneySb.ToString();

		int gem = MyGame.data.GetCurrency(CurrencyID.GEM);
		StringUtils.moneyToSDKString (gem, gemSb);
		textGem.text = gemSb.ToString();

		// The power text comes directly from the string returned by the power object's Show.
		textPower.text = MyGame.power.Show ();
	}

	public override void Show() {}
	public override void Hide() {}

	private void UpdateView() {
		buttonBack.gameObject.SetActive (false);
	}
}
