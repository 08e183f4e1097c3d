/*
 * Runs Unity Ads for the scene: the Advertisements SDK is initialized in Awake, and
 * StartAdManagement begins a loop that opens the ad pop-up, disables the peacock for deadTime and
 * starts the pop-up's timer. ShowUnityAd waits for an ad to be ready and shows it. A finished view
 * re-enables the peacock and closes the pop-up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static UnityAdsManager instance;

    public GameObject showAdPopUp;
    public GameObject peacock;
    /// <summary>
    /// Copied from PeacockDemo.totalDeadTime in Start, so it is zero until then. It serves as both
    /// the disable length and the pop-up timer length.
    /// </summary>
    float deadTime;

    string unityGameID = "YOUR_UNITY_GAME_ID";

    private void Awake()
    {
        instance = this;
        Initialize();
    }

    private void Start()
    {
        deadTime = peacock.GetComponent<PeacockDemo>().totalDeadTime;
    }

    public void StartAdManagement()
    {
        // The first prompt comes after 120 seconds, then one every 300 seconds. Each call starts
        // another loop.
        StartCoroutine(HandleWhenToShowAds(300));
    }
    
    public void ShowUnityAd()
    {
        StartCoroutine(ShowAdWhenReady());
    }

    public void DisablePeacockForSometime()
    {
        peacock.GetComponent<PeacockDemo>().DisablePeacockForSometime(deadTime);
    }

    public void Initialize()
    {
        Advertisement.Initialize(unityGameID, false);
    }

    public void OpenPopUp()
    {
        showAdPopUp.SetActive(true);
    }

    public void StartTime(float time)
    {
        showAdPopUp.GetComponent<AdvertisePopUp>().StartTimer(time);
    }

    public void ClosePopUp()
    {
        if(showAdPopUp.activeSelf == true)
           showAdPopUp.SetActive(false);
    }
    
    /// <summary>
    /// Only Finished rewards the player; Skipped and Failed just log, leaving the pop-up and the
    /// peacock as they were.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. ");
                peacock.GetComponent<PeacockDemo>().EnablePeacockNow();
                ClosePopUp();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
    
    private System.Collections.IEnumerator ShowAdWhenReady()
    {
        float elapsedTime = 0.0f;

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        // Polls once per frame and adds up scaled frame time. After about 100 seconds it stops
        // waiting, and the final check then shows nothing.
        while (!Advertisement.IsReady())
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 100.0f)
            {
                break;
            }

            yield return null;
        }

        if (Advertisement.IsReady())
        {
            Advertisement.Show(options: options);
        }
    }


    private System.Collections.IEnumerator HandleWhenToShowAds(float time)
    {
        // This first delay is fixed and does not use time.
        yield return new WaitForSeconds(120.0f);
        if (showAdPopUp.activeSelf == false)
        {
            showAdPopUp.SetActive(true);
            peacock.GetComponent<PeacockDemo>().DisablePeacockForSometime(deadTime);
            showAdPopUp.GetComponent<AdvertisePopUp>().StartTimer(deadTime);
        }
        
        while ( true )
        {
            yield return new WaitForSeconds(time);
            // A pop-up that is already open is left alone, so its timer is not restarted.
            if (showAdPopUp.activeSelf == false)
            {
                showAdPopUp.SetActive(true);
                peacock.GetComponent<PeacockDemo>().DisablePeacockForSometime(deadTime);
                showAdPopUp.GetComponent<AdvertisePopUp>().StartTimer(deadTime);
            }
        }
    }
}
