using System;
using System.Collections.Generic;
using UnityEngine;




/// <summary>
/// Marking the class Serializable lets Unity store and edit these public fields, so the
/// initializers here act only as defaults that saved or inspector values replace.
/// </summary>
[Serializable]
public class RoomData
{
	public float CarExplosionRespawnDelay = 2.5f;
	public float CarWaterRespawnDelay = 2.5f;
	public float CarRespawnTeleportTime = 5f;

	public int CarRespawnDistanceIncrement = 10;

	public float CarIdleKillDelay = 5f;

	public float CarRespawnSafeDistance = 25f;


	public float CarFloatingForce = 50f;


	public int CarAspirationMinDist = 3;

	/// <summary>
	/// The pair is built with the upper height first and the lower height second, both taken from
	/// Constant.
	/// </summary>
	public FloatInterval CarAspirationUpperLowerBound = new FloatInterval(Constant.AspirationUpperHeight, Constant.AspirationLowerHeight);


	public float CarToRoadCollisionKillAngle = 60.0f;

	public float CarToRoadCollisionSpeedLossKill = 1000.0f;


	public float CarToCarCollisionKillSpeed = 100.0f;

	/// <summary>
	/// These weight ratios sit symmetrically around 1: 1.2 above and 0.8 below.
	/// </summary>
	public float CarToCarColSuperiorWeightRatio = 1.2f;
	public float CarToCarColInferiorWeightRatio = 0.8f;
	public float CarToCarColWhenBoostRatio = 1.5f;
	public float CarToCarColHeadToTailSpeedLoss = 0.1f;

	public float CarExplosionForceRadius = 50f;
	public float CarExplosionForceIntensity = 10000f;




	public int NitroTriggAdd = 2;

	public float GroundBoostAddSpeedValue = 10f;
	public float GroundBoostAddAccValue = 0.1f;
	public float GroundBoostDuration = 3f;
	public float CarToObstacleColSpeedLoss = 30f;

	public FloatInterval ItrvlAcceleration = new FloatInterval(0.6f, 1.6f);
	public FloatInterval ItrvlWeight = new FloatInterval(0.5f, 1.5f);
	public FloatInterval ItrvlRotationSpeed = new FloatInterval(80, 120);
	public FloatInterval ItrvlMaxSpeed = new FloatInterval(145, 270);
	public List<ItrvlBoostData> ItrvlBoosts = new List<ItrvlBoostData>();

	public FloatInterval ItrvlDriftDistance = new FloatInterval(4f, 16f);
	/// <summary>
	/// Unlike the other intervals, the first value (60) is larger than the second (30), so readers
	/// of this field receive a descending pair.
	/// </summary>
	public FloatInterval ItrvlDriftRecovery = new FloatInterval(60f, 30f);

	public FloatInterval IncrementBoostMinMax = new FloatInterval(0f, 10f);
	public float IncrementBoostBehindPackMultiplicator = 1f;
	public float IncrementBoostFrontOfPackMultiplicator = 1.2f;
	/// <summary>
	/// This field and the next have no initializer, so they default to 0, while the other increment
	/// triggers start at 1.
	/// </summary>
	public float IncrementBoostWhenIDLE;
	public float IncrementBoostWhenREVERSE;
	public float IncrementBoostWhenAIRTRICKS = 1f;
	public float IncrementBoostWhenTAKEDOWN = 1f;
	public float IncrementBoostWhenDRIFT = 1f;

	public float CarSyncMaxSpeedRatio  = 0.75f;
}

[Serializable]
public class StatData
{
	/// <summary>
	/// Every stat starts from the same pair (0.1, 10), and Unity deserialization can then overwrite
	/// these with stored values.
	/// </summary>
	public StatData()
	{
		power = new FloatInterval(0.1f, 10);
		weight = new FloatInterval(0.1f, 10);
		speed = new FloatInterval(0.1f, 10);
		nitro = new FloatInterval(0.1f, 10);
		handling = new FloatInterval(0.1f, 10);
	}

	public FloatInterval power;
	public FloatInterval weight;
	public FloatInterval speed;
	public FloatInterval nitro;
	public FloatInterval handling;
}
