/*
 * Runs the loading screen between the menu and a race. Show rotates the guide tip, resets the
 * timer and, unless isGame2Menu is set, starts a coroutine that picks a scene by the player's
 * current rank and loads it asynchronously. Each Update shows the lower of a two-second timer and
 * the real load progress. The bar therefore takes at least two seconds to reach 100%. After the
 * load finishes and ENDING_TIME has passed, enterGame hides the model view, opens the game panel
 * and reports the level and car through UmengManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using cargame;

public class PanelLoading : IScreen {
	// init
	ItemLoading itemLoading;
	Text textProgress;
	Text textLoading;
	Slider slider;

	int m_loadingProgress;
	float time;
	int m_loadingProgressTimer;
	const float DEFAULT_TIME = 2f;
	const float ENDING_TIME = 0.5f;
	
	/// <summary>
	/// PanelGame sets this when returning to the main menu. While it is true, Show starts no scene
	/// load.
	/// </summary>
	public static bool isGame2Menu;

	int guideIndex;
	public override void Init(GameObject item) {
		itemLoading = UIUtils.addComponent<ItemLoading>(item, "Item_Loading", null);
		textProgress = UIUtils.getComponent<Text>(item, "Text_Progress");
		textLoading = UIUtils.getComponent<Text>(item, "Text_Loading");
		slider = UIUtils.getComponent<Slider>(item, "Slider");
		InitTexts();
	}

	public override void InitValue(System.Object data) {
	}
	
	void InitTexts() {
		textLoading.text = StrData.GetStr(STR.LOADING);
	}

	public void Update(){
		float deltaTime = Time.deltaTime;
		time += deltaTime;
		if (time >= DEFAULT_TIME) {
			time = DEFAULT_TIME;
		}
		// The timer caps at DEFAULT_TIME, so this runs from 0 to 100. After 1 second it reads 50;
		// if the real load is already at 90, the display shows 50.
		m_loadingProgressTimer = (int)((100f * time) / DEFAULT_TIME);
		if (m_loadingProgressTimer < m_loadingProgress) {
			textProgress.text = m_loadingProgressTimer + "%";
			slider.value = m_loadingProgressTimer * 0.01f;
		} else {
			textProgress.text = m_loadingProgress + "%";
			slider.value = m_loadingProgress * 0.01f;
		}
	}
	
	IEnumerator DoLoadGame() {
		m_loadingProgress = 0;
		yield return new WaitForEndOfFrame ();
		
		SceneID id = SceneID.SCENE6;
		DBRank rank = MyGame.ranks.GetCurrentRank ();
		if (rank.id < RankID.RANK02) {
			// Random.Range with int arguments excludes its upper bound, so this picks scene 3, 4
			// or 5. The next branch picks 0 to 2, and the last picks 0 to 5.
			id = (SceneID)UnityEngine.Random.Range(3, 6);
		} else if(rank.id < RankID.RANK03) {
			id = (SceneID)UnityEngine.Random.Range(0, 3);
		} else {
			id = (SceneID)UnityEngine.Random.Range(0, 6);
		}

		AsyncOperation async = MySceneManager.LoadSceneAsync (id);
		while (!async.isDone) {
			m_loadingProgress = (int)(async.progress * 100f);
			yield return new WaitForEndOfFrame ();
		}
		yield return new WaitForEndOfFrame ();
		
		// Forces 100 after the load, so the bar can reach full once the timer catches up.
		m_loadingProgress = 100;
		yield return new WaitForSeconds (ENDING_TIME);
		
		//load complete
		enterGame ();
	}
	
	void LoadGame() {
		StartCoroutine(DoLoadGame());
	}
	
	void enterGame() {
		ModelShowManager.Instance.View(false);
		UIManager.Instance.ShowPanel (UIConst.PANEL_GAME);

		UmengManager.StartLevel (MySceneManager.GetCurrentScene ());
		UmengManager.UseCar (MyGame.data.GetUsedCarID ());
	}
	
	public override void Show() {
		ShowGuide ();
		slider.value = 0.1f;
		time = 0;
		m_loadingProgressTimer = 0;
		
		if (!isGame2Menu) {
			LoadGame ();
		}
	}
	
	public override void Hide() {
	}

	void ShowGuide () {
		ItemLoading.Data d = new ItemLoading.Data ((LoadingGuideID)guideIndex);
		itemLoading.InitValue (d);
		guideIndex++;
		// Cycles the guide through indices 0, 1 and 2 on successive shows.
		if (guideIndex >= 3) {
			guideIndex = 0;
		}
	}
}
