/*
 * Keeps one persistent ads object that passes each ad request to a Java class through the Android
 * bridge and then records the request with Analytics.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    void Awake()
    {
        // A copy loaded by a later scene destroys itself at once, so instance keeps pointing at
        // the first object, which DontDestroyOnLoad carries across scenes.
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    public void ShowInterstitial()
    {
        // Each method builds a fresh Java object and calls one method on it, then logs through
        // Analytics.instance, which must already be set or the call throws.
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.ads.AndroidApi", new object[0]);
        AndroidObj.Call("showInter");
        Analytics.instance.LogEvent("ShowAds", "Inerstitial");
        Debug.Log("inter");
    }

    public void ShowUnityInterstitial()
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.ads.AndroidApi", new object[0]);
        AndroidObj.Call("showUnity");
        Analytics.instance.LogEvent("ShowAds", "UnityAds");
        Debug.Log("inter - unityads");
    }

    public void ShowRewarded()
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.ads.AndroidApi", new object[0]);
        AndroidObj.Call("rewardCall");
        Analytics.instance.LogEvent("ShowAds", "Reward");
        Debug.Log("reward");
    }

    public void ShowBanner()
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.ads.AndroidApi", new object[0]);
        AndroidObj.Call("showBanner");
        Analytics.instance.LogEvent("ShowAds", "ShowBanner");
        Debug.Log("show banner");
    }

    public void HideBanner()
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.ads.AndroidApi", new object[0]);
        AndroidObj.Call("hideBanner");
        Analytics.instance.LogEvent("ShowAds", "HideBanner");
        Debug.Log("hide banner");
    }
}
