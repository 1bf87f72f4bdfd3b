/*
 * On Start in debug mode, keeps the map and effect prefab roots alive across scene changes and
 * loads scene index 1 asynchronously. Update then shows the load progress as a label percentage.
 * The three ad methods each check that the ad SDK is ready before showing content, or request a
 * load when the content is not yet available.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	private AsyncOperation async;
	public UILabel lblProgress;
	public bool isdebug = true;

	/// <summary>
	/// Start is called just before any of the
	/// Update methods is called the first time.
	/// </summary>
	void Start()
	{
		if (isdebug)
		{
			GameObject mapRoot = GameObject.Find("MapPrefabRoot");
			// Keeps these roots when scene index 1 replaces this scene.
			DontDestroyOnLoad(mapRoot);

			GameObject effectRoot = GameObject.Find("EffectPrefabRoot");
			DontDestroyOnLoad(effectRoot);
			StartCoroutine(YieldLoad());
		}
	}

	IEnumerator YieldLoad()
	{
		if (isdebug)
		{
			// The asynchronous load begins only after the current frame finishes rendering.
			yield return new WaitForEndOfFrame();
			async = SceneManager.LoadSceneAsync(1);
		}
	}

	/// <summary>
	/// Update is called every frame, if the
	/// MonoBehaviour is enabled.
	/// </summary>
	void Update()
	{
		if (isdebug)
		{
			if (async != null)
			{
				// Progress is scaled by 50, so a progress of 0.5 displays "25%".
				lblProgress.text = (int)(async.progress * 50) + "%";
			}
		}
	}
    public void ShowAd()
    {
        if (MimoSdk.Instance.IsSDKReady())
            {
			Debug.LogWarning("showbanner");
                MimoSdk.Instance.ShowBannerAd();
            }
            else
            {
			Debug.LogWarning("mimo:=>bannernotready");
            }
        }
    /// <summary>
    /// When the interstitial is not ready, only a load is requested, so a later call is needed to
    /// actually show it. ShowVideo follows the same pattern.
    /// </summary>
    public void ShowInstitial()
    {
            if (MimoSdk.Instance.IsSDKReady())
            {
                if (MimoSdk.Instance.isInterstitialReady())
                {
				Debug.LogWarning("mimo:==>showinstitial");
                    MimoSdk.Instance.showInterstitial();
                }
                else
                {
				Debug.LogWarning("mimo:==>loadinterstit");
                    MimoSdk.Instance.loadInterstitial();
                }
            }
            else
            {
			Debug.LogWarning("mimo:==>institialnotready");
            }
        }
    public void ShowVideo()
    {
            if (MimoSdk.Instance.IsSDKReady())
            {
                if (MimoSdk.Instance.isReadyVideoAd())
                {
				Debug.LogWarning("mimo:==>showvide");
                    MimoSdk.Instance.showVideoAD();
                }
                else
                {
				Debug.LogWarning("mimo:loadvideo");
                    MimoSdk.Instance.loadVideoAd();
                }
            }
            else
            {
			Debug.LogWarning("mimo:==>videonotready");
        }
    }
}
