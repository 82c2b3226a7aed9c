/*
 * Keeps one car model at a time under carRoot and plays the level-up particles on request.
 */
using UnityEngine;
using cargame;

/// <summary>
/// The 3D stage of the menu and garage: the shown car and its level-up effect.
/// </summary>
public class ModelShowManager : MonoBehaviour
{
    public static ModelShowManager Instance;

    private const string CAR_ROOT = "Cars/";

    [SerializeField]
    private Transform carRoot;
    [SerializeField]
    private ParticleSystem levelUpEffect;

    private GameObject currentCar;

    private void Awake()
    {
        // The latest Awake sets the static Instance, and the object lives on across scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowCar(CarID id)
    {
        if (currentCar != null) {
            // Destroy takes effect at the end of the frame, so the old model is still present
            // until then.
            Destroy(currentCar);
        }

        string prefabName = MyGame.cars.GetPrefabName(id);
        GameObject prefab = Resources.Load(CAR_ROOT + prefabName, typeof(GameObject)) as GameObject;
        currentCar = Instantiate(prefab, carRoot);
        // Named after the prefab, without the "(Clone)" suffix that Instantiate adds.
        currentCar.name = prefabName;
    }

    public void ShowLevelUpEffect()
    {
        levelUpEffect.Play();
    }

    public void View(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
