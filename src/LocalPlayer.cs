/*
 * Passes input to the player's car and switches once per press, not on every call while the input
 * is held.
 */
using UnityEngine;

public class LocalPlayer : MonoBehaviour {
	public PlayerCar m_playerCar;

	bool m_switchInput;

	public void SetSwitchInput(bool value) {
		if (value && !m_switchInput) {
			m_playerCar.Switch();
		}
		m_switchInput = value;
	}

	public void SetBoostInput(bool value) {
		m_playerCar.SetBoostInput(value);
	}
}
