/*
 * ScriptableObject asset holding the game's data tables: a string table plus one list of
 * serializable rows per table type. MyGame.Create loads it as a whole.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDB: ScriptableObject
{
     public string [] strTable;

     public List<DBGameConst> DBGameConsts;

     public List<DBCurrency> DBCurrencys;

     public List<DBChest> DBChests;

     public List<DBChestReward> DBChestRewards;

     public List<DBCar> DBCars;

     public List<DBCarUpgrade> DBCarUpgrades;

     public List<DBCarAttribute> DBCarAttributes;

     public List<DBRank> DBRanks;

     public List<DBGameReward> DBGameRewards;

     public List<DBLoadingGuide> DBLoadingGuides;



}
