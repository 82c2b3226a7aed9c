/*
 * Runs the in-race HUD. Init finds the buttons, labels and sliders under the panel object by path,
 * sets their localized text and wires each button's press and release to the local player's switch
 * or boost input. Show registers UpdateBoostStock as the car's boost-stock callback; that callback
 * fills the segmented boost gauge and sets canUseBoost, which OnButtonBoostDown checks. Update
 * polls GameplayManager for wheel contact, each player's race progress and forward speed. Init has
 * to run before Show, because UpdateBoostStock reads the slider lists that InitSliders builds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using cargame;

public class PanelGame : IScreen {
	// init
	Text textBack;
	Text textAerialTrick;
	Text textChangeLanes;
	Text textBoost;
	Text textNotBoost;
	Text textIntro;
	Text textSpeed;
	Image imageChangeLanes;
	Image imageAeriaTrick;
	RepeatButton buttonAerialTrick;
	RepeatButton buttonBoost;
	Button buttonBack;
	Image imageBoost;	
	Image imageNotBoost;

	/// <summary>
	/// One slider per race participant; slider i shows GameplayManager.GetRaceProgress(i).
	/// </summary>
	List<Slider> playerSliders;
	
	// update boost
	float m_BoostValue;
	bool m_isWheelsOnGround;
	/// <summary>
	/// Only one of these two gauge roots is active at a time; UpdateBoostStock picks which one.
	/// </summary>
	GameObject slidersBlueRoot;
	GameObject slidersOrangeRoot;

	List<Slider> slidersBlue;
	List<Slider> slidersOrange;
	
	/// <summary>
	/// True once the stock reaches at least one full unit. A boost press below that is ignored, but
	/// a release always sends false.
	/// </summary>
	bool canUseBoost;
	
	public override void Init(GameObject item) {
		GameObject buttons = UIUtils.getGameObject(item, "Buttons");
		
		buttonAerialTrick = UIUtils.getComponent<RepeatButton>(buttons, "Button_AerialTrick");
		imageAeriaTrick = UIUtils.getComponent<Image>(buttonAerialTrick.gameObject, "AeriaTrick");
		textAerialTrick = UIUtils.getComponent<Text>(imageAeriaTrick.gameObject, "Text");
		imageChangeLanes = UIUtils.getComponent<Image>(buttonAerialTrick.gameObject, "ChangeLanes");
		textChangeLanes = UIUtils.getComponent<Text>(imageChangeLanes.gameObject, "Text");
		
		buttonBoost = UIUtils.getComponent<RepeatButton>(buttons, "Button_Boost");
		imageBoost = UIUtils.getComponent<Image>(buttonBoost.gameObject, "Boost");
		textBoost = UIUtils.getComponent<Text>(imageBoost.gameObject, "Text");
		imageNotBoost = UIUtils.getComponent<Image>(buttonBoost.gameObject, "NotBoost");
		textNotBoost = UIUtils.getComponent<Text>(imageNotBoost.gameObject, "Text");
		
		buttonBack = UIUtils.getComponent<Button>(buttons, "Button_Back");
		textBack = UIUtils.getComponent<Text>(buttonBack.gameObject, "Text");

		textIntro = UIUtils.getComponent<Text>(item, "Sliders/Text");
		textSpeed = UIUtils.getComponent<Text>(item, "Speed/Text");

		// player progress
		GameObject playerProgress = UIUtils.getGameObject(item, "PlayersProgress");
		playerProgress.gameObject.SetActive(true);
		playerSliders = new List<Slider>();
		// Probes Slider0, Slider1 and so on until a lookup returns null, so the sliders must be
		// numbered without gaps; a missing number ends the list there.
		for (int i = 0; ; ++i) {
			Slider playerSlider = UIUtils.getComponent<Slider>(playerProgress, "Slider" + i);
			if (playerSlider != null){
				playerSliders.Add(playerSlider);
			} else {
				break;
			}
		}
		InitTexts();
		InitEvents();
		InitSliders(item);
	}
	
	void InitTexts() {
		textBack.text = StrData.GetStr(STR.BACK);
		textAerialTrick.text = StrData.GetStr(STR.AERIAL_TRICK);
		textChangeLanes.text = StrData.GetStr(STR.CHANGE_LANES);
		textBoost.text = StrData.GetStr(STR.BOOST);
		textNotBoost.text = StrData.GetStr(STR.BOOST);
		textIntro.text = StrData.GetStr(STR.NITRO);
	}
	
	void InitEvents() {
		buttonBack.onClick.AddListener(()=>{
			BackMainMenu();
		});
		
		buttonAerialTrick.onPress.AddListener(()=>{
			//relay switch input to local player car
			OnButtonAerialTrickDown();
		});
		
		buttonAerialTrick.onRelease.AddListener(()=>{
			//relay switch input to local player car
			OnButtonAerialTrickUp();			
		});
		
		buttonBoost.onPress.AddListener(()=>{
			//relay boost input to local player car
			OnButtonBoostDown();			
		});
		
		buttonBoost.onRelease.AddListener(()=>{
			//relay boost input to local player car	
			OnButtonBoostUp();			
		});		
	}

	void BackMainMenu(){
		// PanelLoading.Show reads this flag and starts no scene load while it is set, so passing
		// through the loading panel on the way back does not start a race.
		PanelLoading.isGame2Menu = true;
		MySceneManager.LoadEmptyScene ();
		ModelShowManager.Instance.View(true);
		UIManager.Instance.ShowPanel(UIConst.PANEL_MAIN);
	}
	
	// -----------------
	// Button Callbacks
	// -----------------
	void OnButtonAerialTrickDown() {
		GameplayManager.Instance.GetLocalPlayer().SetSwitchInput(true);
	}

	void OnButtonAerialTrickUp() {
		GameplayManager.Instance.GetLocalPlayer().SetSwitchInput(false);
	}
	
	void OnButtonBoostDown() {
		if (canUseBoost) {
			GameplayManager.Instance.GetLocalPlayer().SetBoostInput(true);
		}
	}
	
	void OnButtonBoostUp() {
		GameplayManager.Instance.GetLocalPlayer().SetBoostInput(false);
	}
	
	public override void InitValue(object data) {
	}

	public override void Show() {
		// Clears the gauge before subscribing, so it starts empty until the car reports its first
		// stock value.
		UpdateBoostStock(0);
		GameplayManager.Instance.GetLocalPlayer().m_playerCar.SetOnUpdateBoostStock(UpdateBoostStock);
	}

	public override void Hide() {
	}

	public bool IsWheelsOnGround {
		set {m_isWheelsOnGround = value;}
	}
	
	void Update() {
		UpdateButton();
		UpdateSlider();
		UpdateText();
	}

	void InitSliders(GameObject root) {
		slidersBlueRoot = UIUtils.getGameObject(root, "Sliders/Blue");
		slidersBlue = new List<Slider>();
		slidersBlue = GetSliders("Sliders/Blue");

		slidersOrangeRoot = UIUtils.getGameObject(root, "Sliders/Orange");
		slidersOrange = new List<Slider>();
		slidersOrange = GetSliders("Sliders/Orange");
	}

	/// <summary>
	/// Collects the children named 0, 1, 2 and so on under rootPath, stopping at the first missing
	/// number, and zeroes each slider as it is found.
	/// </summary>
	List<Slider> GetSliders(string rootPath) {
		List<Slider> sliders = new List<Slider>();
		for (int i = 0; ; i ++) {
			Slider slider = UIUtils.getComponent<Slider>(gameObject, rootPath + "/" + i);
			if (slider != null) {
				slider.value = 0;
				sliders.Add(slider);
			} else {
				break;
			}
		}
		return sliders;
	}

	/// <summary>
	/// The whole part of the stock is the count of full segments. With three orange sliders, a
	/// value of 3.0 gives index 3, which equals the count, so the orange gauge shows. A value of
	/// 2.4 gives index 2, so the blue gauge shows with segments 0 and 1 full, segment 2 at 0.4 and
	/// the rest at 0.
	/// </summary>
	void UpdateBoostStock(float value) {
		m_BoostValue = value;
		canUseBoost = m_BoostValue >= 1f;
		int index = (int) m_BoostValue;
		bool isOrange = index == slidersOrange.Count;
		slidersBlueRoot.SetActive(!isOrange);
		slidersOrangeRoot.SetActive(isOrange);

		UpdateSliderValue(index, slidersBlue);
		UpdateSliderValue(index, slidersOrange);

		if (imageBoost != null && imageNotBoost != null) {
			imageBoost.gameObject.SetActive(canUseBoost);
			imageNotBoost.gameObject.SetActive(!canUseBoost);
		}
	}

	/// <summary>
	/// Segments below index are full, the segment at index gets the fractional part, and segments
	/// above it are empty. When index is at or past the count, every segment is full.
	/// </summary>
	void UpdateSliderValue(int index, List<Slider> sliders) {
		float value = 0;
		if (sliders != null && sliders.Count > 0) {
			for (int i = 0; i < sliders.Count; ++i) {
				if (i < index) {
					value = 1;
				} else if (i == index) {
					value = m_BoostValue - index;
				} else {
					value = 0;
				}
				if (sliders[i] != null) {
					sliders[i].value = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the change-lanes image while the car's wheels are on the ground. When both images
	/// exist, the aerial-trick image takes the opposite state, so the two never show together.
	/// </summary>
	void UpdateButton() {
		if (imageChangeLanes != null)
			imageChangeLanes.gameObject.SetActive(GameplayManager.Instance.GetLocalPlayer().m_playerCar.hasWheelsOnGround);

		if (imageAeriaTrick != null && imageChangeLanes != null)
			imageAeriaTrick.gameObject.SetActive(!imageChangeLanes.gameObject.activeSelf);
	}

	void UpdateSlider() {
		if (playerSliders != null) {
			for (int i = 0; i < playerSliders.Count; ++i) {
				playerSliders[i].value = 
					GameplayManager.Instance.GetRaceProgress(i);
			}
		}
	}

	void UpdateText() {
		if (textSpeed != null) {
			// Only the forward z velocity counts. It is scaled to HUD units and then formatted
			// with "F0", which rounds it to a whole number.
			float speed = GameplayManager.Instance.GetLocalPlayer().m_playerCar.velocityCurrentValue.z * GameplayManager.HUD_SPEED_SCALE;
			textSpeed.text = speed.ToString("F0");
		}
	}
}
