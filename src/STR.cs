/*
 * Declares one enum of named keys, grouped by section comments into base units, cars and stats,
 * ranks, garage, menu, shop and loading tips. No member has an explicit value, so each one counts
 * up from NONE.
 */
using UnityEngine;

public enum STR
{
	/// <summary>
	/// NONE is 0, the default for any unset STR field.
	/// </summary>
	NONE,

	//--------------------------------------------------------
	// 1. Base
   	//--------------------------------------------------
   	CURRENCY_COIN,
   	CURRENCY_GEM,
   	CURRENCY_MONEY,
   	CURRENCY_POWER,
   	CURRENCY_CUP,
   	//--------------------------------------------------
   	TIME_HOUR,
   	TIME_MINUTE,
   	TIME_SECOND,
   
   	//--------------------------------------------------------
   	// 2. Character
   	//--------------------------------------------------
   	Car01,
   	Car02,
   	Car03,
   	Car04,
   	Car05,
   	Car06,
   	Car07,
   	Car08,
   	Car09,
   	Car10,
   	Car11,
   	Car12,
   	Car13,
   	Car14,
   	Car15,
   	POWER,
   	WEIGHT,
   	SPEED,
   	NITRO,
   	HANDLING,
   	
   	//--------------------------------------------------------
   	// 3. Rank
   	//--------------------------------------------------
   	BRONZEi,
   	BRONZEii,
   	BRONZEiii,
   	SILVERi,
   	SILVERii,
   	SILVERiii,
   	GOLDi,
   	GOLDii,
   	GOLDiii,
   	DIAMONDi,
   	DIAMONDii,
   	DIAMONDiii,
   	PLATINUMi,
   	PLATINUMii,
   	PLATINUMiii,
   	MASTERi,
   	MASTERii,
   	MASTERiii,
   	CHAMPIONi,
   	CHAMPIONii,
   	CHAMPIONiii,
   	LEGENDARYi,
   	LEGENDARYii,
   	LEGENDARYiii,
   	LEGENDARYiv,
   	LEGENDARYv,//v = Five
   	RANK_TITLE,
   
   	//--------------------------------------------------------
   	// 5. Garage
   	//--------------------------------------------------
   	NUMBER_ONE,
   	NUMBER_TWO,
   	NUMBER_THREE,
   	NUMBER_FOUR,
   	
   	//--------------------------------------------------------
   	// 6. Menu Screen
   	SHOP,
   	GARAGE,
   	EVENTS,
   	PLAY,
   	//--------------------------------------------------------
   	// 7. Shop
   	CHEST_FREE,
   	CHEST_SILVER,
   	CHEST_GOLD,
   	CHEST_EPIC,
   	CHEST_LEGENDAY,
   	CHEST_RAINBOW,
   	CHEST_RACER,
   	NEXT_IN,
   	OPEN_NOW,
   	GOT,
   	BACK,
   	USE,
   	EQUIPPED,
   	LOADING,
   	BOOST,
   	AERIAL_TRICK,
   	CHANGE_LANES,
   	OK,
   	FINISH,
   	
   	CHEST_SLOT,
   	PART,
   	CUP,
   	NEXT_RANK,
   	LEVEL,
   	UPGRADE,
   	
   	CHARLEVEL,
   	LEVEL_MAX,
   	
   	
   	INSUFFICIENT_ENERGY,
   	UNLOCKCAR,
   	RANK,
   	COLLECT,
   	RANK_NONE,
   	INSUFFICIENT_GEM,
   	CANCEL,
   	WATCHVIDEO,
   	SKIP1H,
   	SPEEDUP,
   	QUICKOPEN,
   	
   	// Loading
   	LOADING_GUIDE_CHANGE_LANE,
   	LOADING_GUIDE_AIR_TRICKS,
   	LOADING_GUIDE_BOOST,
   	OPEN_NOWTIPS1,
   	OPEN_NOWTIPS2,
}
