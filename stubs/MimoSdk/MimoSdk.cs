// Stands in for the Mimo ad SDK: init succeeds, ads are ready once loaded, and a shown ad plays and
// closes at once; the callbacks go to the "MimoSdkEvents" object by SendMessage, as the native side's.
using UnityEngine;

public class MimoSdk
{
    private static MimoSdk s_instance;

    private bool m_isInited;
    private bool m_isVideoLoaded;
    private bool m_isInterstitialLoaded;

    public static MimoSdk Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new MimoSdk();
            }
            return s_instance;
        }
    }

    public void init()
    {
        Debug.Log("[MimoSdk] init");
        m_isInited = true;
        Send("InitSuccess");
    }

    public bool IsSDKReady()
    {
        return m_isInited;
    }

    public void ShowBannerAd()
    {
        Debug.Log("[MimoSdk] show banner");
        Send("OnBannerAdPresent");
        Send("OnBannerAdDismissed");
    }

    public void loadInterstitial()
    {
        Debug.Log("[MimoSdk] load interstitial");
        m_isInterstitialLoaded = true;
        Send("OnInterstitialAdLoaded", 1);
    }

    public bool isInterstitialReady()
    {
        return m_isInterstitialLoaded;
    }

    public void showInterstitial()
    {
        Debug.Log("[MimoSdk] show interstitial");
        Send("OnInterstitialAdPresent");
        Send("OnInterstitialAdDismissed");
    }

    public void loadVideoAd()
    {
        Debug.Log("[MimoSdk] load video");
        m_isVideoLoaded = true;
        Send("onRewardVideoLoaded", 1);
    }

    public bool isReadyVideoAd()
    {
        return m_isVideoLoaded;
    }

    // The video is watched to the end at once.
    public void showVideoAD()
    {
        Debug.Log("[MimoSdk] show video");
        Send("onRewardVideoStart");
        Send("onRewardVideoComplete");
        Send("onRewardVideoDismissed");
    }

    private static void Send(string method)
    {
        GameObject receiver = FindReceiver(method);
        if (receiver != null)
        {
            receiver.SendMessage(method);
        }
    }

    private static void Send(string method, object value)
    {
        GameObject receiver = FindReceiver(method);
        if (receiver != null)
        {
            receiver.SendMessage(method, value);
        }
    }

    private static GameObject FindReceiver(string method)
    {
        GameObject receiver = GameObject.Find("MimoSdkEvents");
        if (receiver == null)
        {
            Debug.Log("[MimoSdk] no MimoSdkEvents object for " + method);
        }
        return receiver;
    }
}
