/*
 * Persistent bootstrap object. Its Start loads the GameDB asset and builds the static data, UI and
 * sound objects that other code reaches through this class, then shows the main panel and loads an
 * empty scene. LateUpdate gives the game data a chance to save every frame.
 */
using UnityEngine;
using cargame;


public class MyGame: MonoBehaviour
{
    public static GameDB GameDB;
   
    public static GameData data;
    public static GameConstData consts;

    public static CurrencyData currencys;
    public static ChestData chests;

    public static CarData cars;
    public static CarUpgradeData upgrades;

    public static RankData ranks;

    public static UIManager uiManager;

    public static SoundManager soundManager;

    public static Power power;


    
    bool pause;


    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Create();

        StrData.init();

        //初始化计时器
        TimerManager.Instance.Init();

        uiManager.ShowPanel(UIConst.PANEL_MAIN);

        MySceneManager.LoadEmptyScene();
    }



  


    void Create()
    {
        // If no GameDB asset exists at this path, the cast yields null and GameDB stays null.
        GameDB = Resources.Load("AssetsBundle/Data", typeof(GameDB)) as GameDB;

        
        consts = new GameConstData();
        currencys = new CurrencyData();
        chests = new ChestData();
        cars = new CarData();
        upgrades = new CarUpgradeData();
        ranks = new RankData();
        uiManager = UIManager.Instance;
        soundManager = new SoundManager();
        data = new GameData();
        power = new Power();
        
        uiManager.init();

        Debug.Log("Init Finished");
    }

    private void LateUpdate()
    {
        if (data != null)
        {
            data.AutoSave();
        }
    }

    void LoadGameDB()
    {

    }

}
