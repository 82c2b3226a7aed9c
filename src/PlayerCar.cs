/*
 * Moves one racer along the track each frame and keeps its boost stock between 0 and
 * BOOST_STOCK_MAX. Boosting multiplies speed by 1.5 and drains the stock; otherwise the stock
 * slowly refills. A Switch while over a jump adds a trick's worth of stock instead of changing
 * lane. On reaching TRACK_LENGTH the car stops and reports to its manager once.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {
	public const float BOOST_STOCK_MAX = 3f;
	public const float BOOST_FILL_PER_SECOND = 0.1f;
	public const float BOOST_PER_TRICK = 1f;
	public const float BOOST_SPEND_PER_SECOND = 0.5f;
	public const float BOOST_SPEED_MULTIPLIER = 1.5f;
	public const int LANE_COUNT = 3;
	public const float LANE_WIDTH = 4f;

	public bool hasWheelsOnGround = true;
	public Vector3 velocityCurrentValue;

	GameplayManager m_manager;
	float m_speed;
	float m_distance;
	int m_lane;
	bool m_isAI;
	bool m_isFinished;
	bool m_boostInput;
	float m_boostStock;
	System.Action<float> m_onUpdateBoostStock;

	public float Distance {
		get { return m_distance; }
	}

	public void Init(GameplayManager manager, float speed, int lane, bool isAI) {
		m_manager = manager;
		m_speed = speed;
		m_lane = lane;
		m_isAI = isAI;
		UpdatePosition();
	}

	public void SetOnUpdateBoostStock(System.Action<float> callback) {
		m_onUpdateBoostStock = callback;
		if (m_onUpdateBoostStock != null) {
			m_onUpdateBoostStock(m_boostStock);
		}
	}

	public void SetBoostInput(bool value) {
		// Boost can only start while the stock is above zero, and Update turns it off when the
		// stock runs out.
		m_boostInput = value && m_boostStock > 0f;
	}

	public void Switch() {
		if (m_isFinished) {
			return;
		}
		if (hasWheelsOnGround) {
			m_lane = (m_lane + 1) % LANE_COUNT;
			UpdatePosition();
		} else {
			SetBoostStock(m_boostStock + BOOST_PER_TRICK);
		}
	}

	void Update() {
		if (m_isFinished) {
			return;
		}
		// AI cars wait for a full stock: 30 seconds of filling from empty, then 6 seconds of
		// boosting.
		if (m_isAI && m_boostStock >= BOOST_STOCK_MAX) {
			m_boostInput = true;
		}

		float deltaTime = Time.deltaTime;
		float speed = m_boostInput ? m_speed * BOOST_SPEED_MULTIPLIER : m_speed;
		m_distance += speed * deltaTime;
		velocityCurrentValue = new Vector3(0f, 0f, speed);

		if (m_boostInput) {
			SetBoostStock(m_boostStock - BOOST_SPEND_PER_SECOND * deltaTime);
			if (m_boostStock <= 0f) {
				m_boostInput = false;
			}
		} else {
			SetBoostStock(m_boostStock + BOOST_FILL_PER_SECOND * deltaTime);
		}

		if (m_distance >= GameplayManager.TRACK_LENGTH) {
			m_distance = GameplayManager.TRACK_LENGTH;
			m_isFinished = true;
			hasWheelsOnGround = true;
			velocityCurrentValue = Vector3.zero;
			m_manager.OnCarFinished(this);
		} else {
			hasWheelsOnGround = !GameplayManager.IsOverJump(m_distance);
		}
		UpdatePosition();
	}

	void SetBoostStock(float value) {
		value = Mathf.Clamp(value, 0f, BOOST_STOCK_MAX);
		// Listeners hear only real changes; once the value is clamped at 0 or 3 it repeats and no
		// call is made.
		if (value == m_boostStock) {
			return;
		}
		m_boostStock = value;
		if (m_onUpdateBoostStock != null) {
			m_onUpdateBoostStock(m_boostStock);
		}
	}

	void UpdatePosition() {
		// With three lanes the centre offset is 1, so lanes 0, 1 and 2 sit at x = -4, 0 and 4.
		float x = (m_lane - (LANE_COUNT - 1) * 0.5f) * LANE_WIDTH;
		transform.position = new Vector3(x, 0f, m_distance);
	}
}
