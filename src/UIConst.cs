/// <summary>
/// Name strings for UI objects, grouped as panels, popups, items and infos, each value spelled like
/// its constant's name. The panel and popup names are static fields that can be reassigned at
/// runtime. The item and info names, including ITEM_ROOT and INFO_ROOT, are const and compiled into
/// callers.
/// </summary>
public class UIConst
{
    public static string PANEL_MAIN = "Panel_Main";
    public static string PANEL_GARAGE = "Panel_Garage";
    public static string PANEL_LOADING = "Panel_Loading";
    public static string PANEL_GAME = "Panel_Game";
    public static string PANEL_RANK = "Panel_Rank";
   
    
    public static string POPUP_CHEST_SHOW = "Popup_ChestShow";
    public static string POPUP_FINISH = "Popup_Finish";
    public static string POPUP_MESSAGE = "Popup_Message";
    public static string POPUP_QUICK_OPEN_CHEST = "Popup_QuickOpenChest";

    public const string ITEM_ROOT = "Items";
    public const string ITEM_TOP_BAR = "Item_TopBar";
    public const string ITEM_GENERAL_CHEST = "Item_GeneralChest";
    public const string ITEM_FREE_CHEST = "Item_FreeChest";
    public const string ITEM_RACER_CHEST = "Item_RacerChest";
    public const string ITEM_RACER_CHST_STAR = "Item_RacerChestStar";
    public const string ITEM_CAR = "Item_Car";
    public const string ITEM_RANK = "Item_Rank";

    public const string INFO_ROOT = "Infos";
    public const string INFO_CAR = "Info_Car";
}
