/*
 * Wraps Unity Ads rewarded video behind static methods on a persistent singleton. Awake
 * initializes the SDK when the platform supports it. CanShow reports readiness only while a debug
 * flag allows ads. Show plays the placement and runs the stored callback only when the ad is
 * watched to the end.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using cargame;

public class UnityAdsManager : MonoBehaviour
{

    private const string PLACEMENT_ID = "rewardedVideo";

    private string gameID = "YOUR_UNITY_ADS_GAME_ID";

    /// <summary>
    /// Static, so a second Show before the first ad ends replaces the callback that will run.
    /// </summary>
    private static Action onWatchFinished;

    /// <summary>
    /// Set in Awake; the static methods dereference it, so the component must already exist in the
    /// scene.
    /// </summary>
    private static UnityAdsManager Instance;


    private void Awake()
    {
        DontDestroyOnLoad(this);

        Instance = this;

        Init();

    }



    private void Init()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameID);

            MyLog("isInitialized: " + Advertisement.isInitialized + "  gameID: " + gameID);
        }
    }


    public static bool CanShow()
    {

        if (GameDebug.Instance.SHOW_UNITY_AD)
        {
            if (!Advertisement.isInitialized)
            {
                // Initialization is retried on each check until the SDK reports that it is
                // initialized.
                Instance.Init();
            }

            return Instance.IsReady();
        }
        return false;
    }


    private bool IsReady()
    {
        return Advertisement.IsReady(PLACEMENT_ID);
    }


    public static void Show(Action onFinished)
    {
        MyLog("isReady: rewardedVideo " + Advertisement.IsReady(PLACEMENT_ID));

        // The callback is stored even when no ad is ready, in which case it does not run.
        onWatchFinished = onFinished;
        if (Instance.IsReady())
        {
            var options = new ShowOptions { resultCallback = Instance.HandleShowResult };

            Advertisement.Show(PLACEMENT_ID, options);
        }
        else
        {
            MyLog("No Video");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                MyLog("The ad was successfully shown.");

                if (onWatchFinished != null)
                {
                    onWatchFinished();
                }
                break;
            case ShowResult.Skipped:
                MyLog("The ad was skipped before reaching the end.");

                break;
            case ShowResult.Failed:
                MyLog("The ad failed to be shown.");
                break;
        }
    }


    private static void MyLog(string message)
    {
        Debug.Log("UnityAdsManager-----" + message);
    }

}
