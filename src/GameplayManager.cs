/*
 * Sets up and runs one race of up to RACER_COUNT cars on a straight track of TRACK_LENGTH units.
 * Awake builds the local player's car first and then the AI cars. Each car moves itself and
 * reports back through OnCarFinished. JUMPS marks the stretches where cars are in the air. The
 * first read of Instance builds the object if there is none, and Awake needs MyGame.data and
 * MyGame.cars to be ready.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayManager : MonoBehaviour {
	public const int RACER_COUNT = 4;
	public const float TRACK_LENGTH = 3000f;
	public const float HUD_SPEED_SCALE = 3f;
	public const float AI_SPEED_MIN = 0.85f;
	public const float AI_SPEED_MAX = 1f;
	public static readonly FloatInterval[] JUMPS = {
		new FloatInterval { min = 600f, max = 700f },
		new FloatInterval { min = 1400f, max = 1520f },
		new FloatInterval { min = 2200f, max = 2350f },
	};

	static GameplayManager instance;

	public static GameplayManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject("GameplayManager").AddComponent<GameplayManager>();
			}
			return instance;
		}
	}

	LocalPlayer m_localPlayer;
	List<PlayerCar> m_cars;
	int m_finishedCount;

	void Awake() {
		instance = this;
		m_cars = new List<PlayerCar>();

		CarID usedCarID = MyGame.data.GetUsedCarID();
		PlayerCar playerCar = AddCar(usedCarID, 1f, false);
		m_localPlayer = playerCar.gameObject.AddComponent<LocalPlayer>();
		m_localPlayer.m_playerCar = playerCar;

		int carCount = MyGame.cars.GetCarCount();
		// The count includes the player's car, so at most three AI cars join, in car-list order.
		// With fewer other cars the race is smaller.
		for (int i = 0; i < carCount && m_cars.Count < RACER_COUNT; ++i) {
			CarID id = MyGame.cars.GetCarIDByIndex(i);
			if (id != usedCarID) {
				AddCar(id, Random.Range(AI_SPEED_MIN, AI_SPEED_MAX), true);
			}
		}
	}

	PlayerCar AddCar(CarID id, float speedScale, bool isAI) {
		PlayerCar car = new GameObject("Racer" + m_cars.Count).AddComponent<PlayerCar>();
		car.transform.SetParent(transform);
		// For example, a SPEED of 90 gives 30 units per second to the player and 25.5 to 30 to an
		// AI car.
		float speed = MyGame.cars.GetAttributeValue(id, CarAttributeID.SPEED) / HUD_SPEED_SCALE * speedScale;
		car.Init(this, speed, m_cars.Count % PlayerCar.LANE_COUNT, isAI);
		m_cars.Add(car);
		return car;
	}

	public LocalPlayer GetLocalPlayer() {
		return m_localPlayer;
	}

	public float GetRaceProgress(int index) {
		if (index < 0 || index >= m_cars.Count) {
			return 0f;
		}
		return Mathf.Clamp01(m_cars[index].Distance / TRACK_LENGTH);
	}

	public static bool IsOverJump(float distance) {
		foreach (FloatInterval jump in JUMPS) {
			if (jump.Includes(distance)) {
				return true;
			}
		}
		return false;
	}

	public void OnCarFinished(PlayerCar car) {
		if (car == m_localPlayer.m_playerCar) {
			// m_finishedCount is read before the increment, so it is the zero-based place: a
			// player who finishes third gets 2.
			MyGame.uiManager.ShowPopup(UIConst.POPUP_FINISH, new PopupFinish.Data(m_finishedCount));
		}
		m_finishedCount++;
	}
}
