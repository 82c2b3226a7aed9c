/*
 * Runs a chest-opening show as a persistent singleton. Show spawns the chest prefab that matches
 * an id and hands it callbacks. Through these the chest turns the light and camera on or off,
 * deals the next reward onto the card and, once closed, hides the manager and runs the caller's
 * callback. Next deals another card until all rewards are used, then closes the chest.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using cargame;

public class ChestShowManager : MonoBehaviour
{
    public static ChestShowManager Instance;
    private Action onShowFinished;

    [Header("[Chest]")]
    [SerializeField]
    private ChestShow.ChestController[] chests;
    [SerializeField]
    private Transform chestRoot;
    private ChestShow.ChestController currentChest;
    /// <summary>
    /// Built once in Awake from the serialized chests and left null when none are assigned, so
    /// CreateChest needs at least one chest.
    /// </summary>
    private Dictionary<ChestID, ChestShow.ChestController> chestMap;

    [Header("[Ligh]")]
    [SerializeField]
    private ChestShow.LightController lightController;

    [Header("[Card]")]
    [SerializeField]
    private ChestShow.CardController cardController;
    private List<CommonItemData> rewards;
    /// <summary>
    /// Index of the next reward to deal; OpenCard advances it and Next compares it with the reward
    /// count.
    /// </summary>
    private int cardIndex;

    [Header("[Camera]")]
    [SerializeField]
    private ChestShow.CameraController cameraController;
 

    private void Awake()
    {
        // The manager is kept across scene loads, then hidden until Show activates it.
        DontDestroyOnLoad(this);

        Instance = this;

        InitChest();

        gameObject.SetActive(false);
    }
    


    public void Show(ChestID id, List<CommonItemData> rewards, Action onShowFinished)
    {
        this.onShowFinished = onShowFinished;
        this.rewards = rewards;
        cardIndex = 0;

        gameObject.SetActive(true);

        MyGame.soundManager.playSound(SoundType.OpenBox);

        ResetCard();
        CreateChest(id);
    }

    public void Next()
    {
        // For example, with three rewards, cardIndex is 3 after three cards, so this call closes
        // the chest instead of opening another.
        if (cardIndex >= rewards.Count)
        {
            CloseChest();
        }
        else
        {
            OpenChest();
        }
    }



    private void InitChest()
    {
        if (chests != null && chests.Length > 0)
        {
            chestMap = new Dictionary<ChestID, ChestShow.ChestController>();

            foreach(ChestShow.ChestController chest in chests)
            {
                // Dictionary.Add throws on a duplicate key, so each chest prefab needs a distinct
                // id.
                chestMap.Add(chest.id, chest);
            }
        }
    }

    private void CreateChest(ChestID id)
    {
        if(currentChest != null)
        {
            Destroy(currentChest.gameObject);
        }

        ChestShow.ChestController chest;
        if (chestMap.Count > 0 && chestRoot != null && chestMap.TryGetValue(id, out chest))
        {
            currentChest = Instantiate(chest, chestRoot);
            // OpenChest is passed as the show-finished callback, so the first card follows as soon
            // as the opening animation ends; ShowFinished serves as the close callback.
            currentChest.Show(OpenLightAndCamera, CloseLightAndCamera, OpenCard, OpenChest, ShowFinished);          
        }
    }

    private void OpenChest()
    {
        MyGame.soundManager.playSound(SoundType.CardFly);
        if (currentChest != null)
        {
            currentChest.Open();
        }
    }


    private void CloseChest()
    {
        if(currentChest != null)
        {
            currentChest.Close();
        }
    }

    private void ShowFinished()
    {
        gameObject.SetActive(false);
        if (onShowFinished != null)
        {
            onShowFinished();
        }
    }


    private void OpenLightAndCamera()
    {
        OpenLight();
        OpenCamera();
    }

    private void CloseLightAndCamera()
    {
        CloseLight();
        CloseCamera();
    }

   


    private void OpenLight()
    {
        if(lightController != null)
        {
            lightController.Open();
        }
    }

    private void CloseLight()
    {
        if (lightController != null)
        {
            lightController.Close();
        }
    }

   
    private void OpenCard()
    {
        if(cardController != null)
        {
           
            // The post-increment deals the current reward and moves on to the next; a car-fragment
            // reward asks the card to play the car sound when it finishes.
            CommonItemData reward = rewards[cardIndex++];
            bool showCarSound = reward.itemType == ItemType.CarFragment;
            Sprite icon = reward.GetIcon();
          
            cardController.Open(icon, reward.GetSizeScale(), reward.itemQuality, reward.count, showCarSound);
        }
    }

    private void ResetCard()
    {
        if (cardController != null)
        {
            cardController.Reset();
        }
    }

    private void OpenCamera()
    {
        if(cameraController != null)
        {
            cameraController.Open();
        }
    }

    private void CloseCamera()
    {
        if (cameraController != null)
        {
            cameraController.Close();
        }
    }

}
