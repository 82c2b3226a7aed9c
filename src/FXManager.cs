/*
 * Plays visual effects from one persistent scene object that other code reaches through the static
 * Instance. Each particle effect is a single shared system held in a field: a Play method moves,
 * orients or scales it and restarts it, so a new call relocates an effect that may still be
 * running.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class FXManager:MonoBehaviour {

	[Header("Polling")]
	public Transform pool;
	[Space]
	public ParticleSystem levelEditorAddition;
	[Space]
	public ParticleSystem explosion;
	public ParticleSystem sparks;
	public ParticleSystem respawnFX;
	public ParticleSystem waterSplash;
	public ParticleSystem nitro;
	public ParticleSystem coin;
	// Copied in Cars
	[Header("Copied by Cars")]
	public GameObject tireSmoke;
	public GameObject impact;
	public GameObject aspiration;
	public GameObject groundBoost;
	public GameObject nitroGet;

	[Header("Powers")]
	public GameObject goUnder;
	[FormerlySerializedAs("boom")]
	public GameObject sonicBoom;
	public GameObject ram;
	public GameObject jumpOver;
	public GameObject ghost;
	public GameObject portal;
	public GameObject launcher;
	public GameObject shockWaveMissile;
	public GameObject machineGuns;
	public GameObject bullet;
	public ParticleSystem bulletImpact;

	public GameObject[] toPreback;

	/// <summary>
	/// Set in Awake, so the last FXManager to wake becomes the instance.
	/// </summary>
	public static FXManager Instance;

	void Awake() {

		// Keeps this manager alive across scene loads.
		DontDestroyOnLoad(this);
		Instance = this;
	}

	/// <summary>
	/// Moves the animator's own object before firing the trigger, so the animation plays at that
	/// position.
	/// </summary>
	public void PlayTriggerAtPos(Vector3 _pos, Animator _anim, string _trigger) {

		_anim.transform.position = _pos;
		_anim.SetTrigger(_trigger);
	}
	public void PlayTriggerAtPos(Transform _pos, Animator _anim, string _trigger) {

		PlayTriggerAtPos(_pos.position, _anim, _trigger);
	}

	/// <summary>
	/// With no arguments the explosion plays at the world origin at scale 1; the scale multiplies
	/// every axis, so 2 gives (2, 2, 2).
	/// </summary>
	public void PlayExplosion(Vector3 _pos = default(Vector3), float _scale = 1f) {

		explosion.transform.position = _pos;
		explosion.transform.localScale = Vector3.one * _scale;
		explosion.Play(true);
	}
	public void PlayExplosion(Transform _t, float _scale = 1f) {
		PlayExplosion(_t.position, _scale);
	}

	/// <summary>
	/// Emit adds particles to those already alive without restarting; the start speed stays set on
	/// the shared system for later calls.
	/// </summary>
	public void PlaySparkles(Vector3 _pos, Vector3 _fwd, float _speed, int number = 40) {
		sparks.transform.position = _pos;
		sparks.transform.forward = _fwd;
		sparks.startSpeed = _speed;
		sparks.Emit(number);
	}

	public void PlayRespawn(Vector3 _pos) {
		respawnFX.transform.position = _pos;
		respawnFX.Play(true);

	}

	public void PlayFX(Transform _pos, ParticleSystem _parts) {
		_parts.transform.position = _pos.position;
		_parts.Play(true);
	}

	/// <summary>
	/// Sets only the direction, then reuses the position overload.
	/// </summary>
	public void PlayFX(Transform _pos, Vector3 _fwd, ParticleSystem _parts) {
		_parts.transform.forward = _fwd;
		PlayFX(_pos, _parts);
	}

	public void PlayFX(Vector3 _pos, Vector3 _fwd, ParticleSystem _parts) {
		_parts.transform.forward = _fwd;
		_parts.transform.position = _pos;
		_parts.Play(true);
	}

	public void PlayLevelEditorAddition(Vector3 _position, Vector3 _scale) {

		levelEditorAddition.transform.position = _position;
		levelEditorAddition.transform.localScale = _scale;

		levelEditorAddition.Play();
	}

	public void PlayNitro(Transform _pos) {

		nitro.transform.position = _pos.position;
		nitro.Play(true);
	}

	public void PlayCoin(Transform _pos) {

		coin.transform.position = _pos.position;
		coin.Play(true);
	}

	public void ClearPool() {

		GameUtils.Clear(pool);
	}
}
