/*
 * Keeps one long-lived object that turns ad SDK callbacks into C# events and reacts to them.
 * Public raiser methods such as InitSuccess or onRewardVideoComplete invoke static events, and the
 * handlers subscribed in Start either log, preload ads or forward reward-video outcomes to
 * EventDispatcher as OnViewVideo triggers. Start subscribes every handler first and only then
 * calls MimoSdk.Instance.init(), so the init callbacks have a listener. Each event's add and
 * remove accessors skip a delegate that is already present or absent, which keeps the static
 * invocation lists free of duplicates across calls.
 */
using System;
using System.Linq;
using UnityEngine;

public class MimoSdkEvents : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake and never cleared here, so it stays null until then
    /// and afterwards always points at the surviving object.
    /// </summary>
    public static MimoSdkEvents Instance = null;
    
    
    /// <summary>
    /// Singleton guard: a second copy, for example from reloading a scene that contains this
    /// object, finds Instance already set and removes itself instead of replacing the first.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            // The whole GameObject is destroyed, not just this component, and the early return
            // stops the duplicate from overwriting Instance or being renamed and kept alive.
            Destroy(gameObject);
            return;
        }

        Instance = this;
        
        // Gives the object a fixed name whatever it was called in the scene or prefab, so anything
        // that looks it up by name finds it.
        gameObject.name = "MimoSdkEvents";
        // Keeps the object across scene loads, so the subscribed handlers and the reload logic
        // below keep working after the first scene is unloaded.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // Handlers are attached before init is called below; the add accessors ignore a delegate
        // already in the list, so the same instance subscribing twice still gets one call per
        // event.
        onInitSuccessEvent += InitSuccessEvent;
        onInitFailEvent += InitFailEvent;
        onBannerAdPresentEvent += BannerAdPresentEvent;
        onBannerAdClickEvent += BannerAdClickEvent;
        onBannerAdDismissedEvent += BannerAdDismissedEvent;
        onBannerAdFailedEvent += BannerAdFailedEvent;
        onBannerAdLoadedEvent += BannerAdLoadedEvent;
        onBannerAdStimulateSuccessEvent += BannerAdStimulateSuccessEvent;
        onInterstitialAdPresentEvent += InterstitialAdPresentEvent;
        onInterstitialAdClickEvent += InterstitialAdClickEvent;
        onInterstitialAdDismissedEvent += InterstitialAdDismissedEvent;
        onInterstitialAdFailedEvent += InterstitialAdFailedEvent;
        onInterstitialAdLoadedEvent += InterstitialAdLoadedEvent;
        onInterstitialAdStimulateSuccessEvent += InterstitialAdStimulateSuccessEvent;
        onRewardVideoStartEvent += RewardVideoStartEvent;
        onRewardVideoPauseEvent += RewardVideoPauseEvent;
        onRewardVideoCompleteEvent += RewardVideoCompleteEvent;
        onRewardVideoPresentEvent += RewardVideoPresentEvent;
        onRewardVideoClickEvent += RewardVideoClickEvent;
        onRewardVideoDismissedEvent += RewardVideoDismissedEvent;
        onRewardVideoFailedEvent += RewardVideoFailedEvent;
        onRewardVideoLoadedEvent += RewardVideoLoadedEvent;
        onRewardVideoStimulateSuccessEvent += RewardVideoStimulateSuccessEvent;

        // Called only after all subscriptions above, so an init success or failure raised through
        // InitSuccess or InitFailed reaches InitSuccessEvent or InitFailEvent.
        MimoSdk.Instance.init();
    }

    /// <summary>
    /// Runs when InitSuccess is raised and is the first place where ads are preloaded after
    /// startup.
    /// </summary>
    void InitSuccessEvent()
    {
        Debug.LogWarning("mimosdk:InitSuccessEvent");

        // Preloading happens only when both the SDK reports ready and
        // GameDataModule.IsShowRemoveAD() returns true; if either is false nothing is loaded here
        // and the first load must come from elsewhere.
        if (MimoSdk.Instance.IsSDKReady()&&GameDataModule.IsShowRemoveAD())
        {
            // MonoBehaviour.Invoke finds the method by its string name, so renaming
            // LoadInterstitial or LoadVideo breaks these calls without a compile error; the 0.02
            // second delay runs both loads in a later frame rather than inside the callback.
            Invoke("LoadInterstitial", 0.02f);
            Invoke("LoadVideo", 0.02f);
        }
    }

    /// <summary>
    /// Requests an interstitial only when none is ready, so calling it repeatedly, from the init
    /// delay or after each dismissal, does not start a second load for an ad already cached.
    /// </summary>
    public void LoadInterstitial()
    {
        if (!MimoSdk.Instance.isInterstitialReady())
        {
            MimoSdk.Instance.loadInterstitial();
        }
    }
    
    /// <summary>
    /// Same guard as LoadInterstitial but for the reward video: a ready video is left as is,
    /// otherwise a new load is started.
    /// </summary>
    public void LoadVideo()
    {
        if (!MimoSdk.Instance.isReadyVideoAd())
        {
            MimoSdk.Instance.loadVideoAd();
        }
    }
    /// <summary>
    /// Init failure is only logged; LoadInterstitial and LoadVideo are not scheduled on this path.
    /// </summary>
    void InitFailEvent()
    {
        Debug.LogWarning("mimosdk:InitFailEvent");
    }
    void BannerAdPresentEvent()
    {
        Debug.LogWarning("mimosdk:BannerAdPresentEvent");
    }
    void BannerAdClickEvent()
    {
        Debug.LogWarning("mimosdk:BannerAdClickEvent");
    }
    void BannerAdDismissedEvent()
    {
        Debug.LogWarning("mimosdk:BannerAdDismissedEvent");
    }
    /// <summary>
    /// The SDK message is appended directly after the event name in the log text.
    /// </summary>
    void BannerAdFailedEvent(string msg)
    {
        Debug.LogWarning("mimosdk:BannerAdFailedEvent" + msg);
    }
    /// <summary>
    /// The int passed with a loaded event is logged as is; nothing else here reads it.
    /// </summary>
    void BannerAdLoadedEvent(int num)
    {
        Debug.LogWarning("mimosdk:BannerAdLoadedEvent" + num);
    }
    void BannerAdStimulateSuccessEvent()
    {
        Debug.LogWarning("mimosdk:BannerAdStimulateSuccessEvent");
    }
    void InterstitialAdPresentEvent()
    {
        Debug.LogWarning("mimosdk:InterstitialAdPresentEvent");
    }
    void InterstitialAdClickEvent()
    {
        Debug.LogWarning("mimosdk:InterstitialAdClickEvent");
    }
    /// <summary>
    /// Interstitial dismissal is the one banner or interstitial callback with a side effect beyond
    /// logging.
    /// </summary>
    void InterstitialAdDismissedEvent()
    {
        Debug.LogWarning("mimosdk:InterstitialAdDismissedEvent");
        // Starts loading the next interstitial as soon as the shown one closes, so one is cached
        // for the next show; the guard inside LoadInterstitial skips this if one is already ready.
        LoadInterstitial();
    }
    void InterstitialAdFailedEvent(string msg)
    {
        Debug.LogWarning("mimosdk:InterstitialAdFailedEvent" + msg);
    }
    void InterstitialAdLoadedEvent(int num)
    {
        Debug.LogWarning("mimosdk:InterstitialAdLoadedEvent" + num);
    }
    void InterstitialAdStimulateSuccessEvent()
    {
        Debug.LogWarning("mimosdk:InterstitialAdStimulateSuccessEvent");
    }
    void RewardVideoStartEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoStartEvent");
    }
    void RewardVideoPauseEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoPauseEvent");
    }
    /// <summary>
    /// Completion of a reward video is the outcome that grants the reward to listeners.
    /// </summary>
    void RewardVideoCompleteEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoCompleteEvent");
        // Broadcasts OnViewVideo with VideoCallBack.Reward through EventDispatcher, so game code
        // reacts without subscribing to this class directly.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Reward);
    }
    void RewardVideoPresentEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoPresentEvent");
    }
    void RewardVideoClickEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoClickEvent");
    }
    /// <summary>
    /// Closing the reward video raises its own OnViewVideo trigger, separate from the Reward one,
    /// so listeners tell outcomes apart by the VideoCallBack value.
    /// </summary>
    void RewardVideoDismissedEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoDismissedEvent");
        // Sends VideoCallBack.Close; unlike the interstitial dismissal, no new video load is
        // started here.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Close);
    }
    void RewardVideoFailedEvent(string msg)
    {
        Debug.LogWarning("mimosdk:RewardVideoFailedEvent" + msg);
        // A failed reward video is reported as VideoCallBack.Fail, so a listener waiting on
        // OnViewVideo is notified rather than left waiting.
        EventDispatcher.Instance.InvokeTrigger(EventNameList.OnViewVideo, VideoCallBack.Fail);
    }
    void RewardVideoLoadedEvent(int num)
    {
        Debug.LogWarning("mimosdk:RewardVideoLoadedEvent" + num);
    }
    void RewardVideoStimulateSuccessEvent()
    {
        Debug.LogWarning("mimosdk:RewardVideoStimulateSuccessEvent");
    }

    /// <summary>
    /// Private backing store for the public accessor below; the raiser methods invoke this field
    /// directly, since only the class can read an event's delegate.
    /// </summary>
    private static event Action _onInitSuccessEvent;

    /// <summary>
    /// Custom accessors wrap the backing event so that subscribing is idempotent: the same method
    /// on the same target is kept at most once.
    /// </summary>
    public static event Action onInitSuccessEvent
    {
        add
        {
            // GetInvocationList() is only read when the field is non-null; delegate equality
            // compares target and method, so adding InitSuccessEvent of one instance twice leaves
            // a single entry.
            if ((_onInitSuccessEvent == null || !_onInitSuccessEvent.GetInvocationList().Contains(value)))
            {
                _onInitSuccessEvent += value;
            }
        }
        remove
        {
            // Removal runs only when the delegate is in the list; a remove of an absent or
            // never-added handler leaves the list unchanged.
            if (_onInitSuccessEvent != null && _onInitSuccessEvent.GetInvocationList().Contains(value))
            {
                _onInitSuccessEvent -= value;
            }
        }
    }

    private static event Action _onInitFailEvent;

    public static event Action onInitFailEvent
    {
        add
        {
            if ((_onInitFailEvent == null || !_onInitFailEvent.GetInvocationList().Contains(value)))
            {
                _onInitFailEvent += value;
            }
        }
        remove
        {
            if (_onInitFailEvent != null && _onInitFailEvent.GetInvocationList().Contains(value))
            {
                _onInitFailEvent -= value;
            }
        }
    }

    private static event Action _onBannerAdPresentEvent;

    public static event Action onBannerAdPresentEvent
    {
        add
        {
            if ((_onBannerAdPresentEvent == null || !_onBannerAdPresentEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdPresentEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdPresentEvent != null && _onBannerAdPresentEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdPresentEvent -= value;
            }
        }
    }

    private static event Action _onBannerAdClickEvent;

    public static event Action onBannerAdClickEvent
    {
        add
        {
            if ((_onBannerAdClickEvent == null || !_onBannerAdClickEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdClickEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdClickEvent != null && _onBannerAdClickEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdClickEvent -= value;
            }
        }
    }

    private static event Action _onBannerAdDismissedEvent;

    public static event Action onBannerAdDismissedEvent
    {
        add
        {
            if ((_onBannerAdDismissedEvent == null || !_onBannerAdDismissedEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdDismissedEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdDismissedEvent != null && _onBannerAdDismissedEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdDismissedEvent -= value;
            }
        }
    }

    /// <summary>
    /// String-carrying variant of the same pattern; the message given to OnBannerAdFailed is passed
    /// unchanged to each subscriber.
    /// </summary>
    private static event Action<string> _onBannerAdFailedEvent;

    public static event Action<string> onBannerAdFailedEvent
    {
        add
        {
            if ((_onBannerAdFailedEvent == null || !_onBannerAdFailedEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdFailedEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdFailedEvent != null && _onBannerAdFailedEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdFailedEvent -= value;
            }
        }
    }

    /// <summary>
    /// Int-carrying variant; subscribers receive the number given to OnBannerAdLoaded.
    /// </summary>
    private static event Action<int> _onBannerAdLoadedEvent;

    public static event Action<int> onBannerAdLoadedEvent
    {
        add
        {
            if ((_onBannerAdLoadedEvent == null || !_onBannerAdLoadedEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdLoadedEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdLoadedEvent != null && _onBannerAdLoadedEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdLoadedEvent -= value;
            }
        }
    }

    private static event Action _onBannerAdStimulateSuccessEvent;

    public static event Action onBannerAdStimulateSuccessEvent
    {
        add
        {
            if ((_onBannerAdStimulateSuccessEvent == null || !_onBannerAdStimulateSuccessEvent.GetInvocationList().Contains(value)))
            {
                _onBannerAdStimulateSuccessEvent += value;
            }
        }
        remove
        {
            if (_onBannerAdStimulateSuccessEvent != null && _onBannerAdStimulateSuccessEvent.GetInvocationList().Contains(value))
            {
                _onBannerAdStimulateSuccessEvent -= value;
            }
        }
    }

    private static event Action _onInterstitialAdPresentEvent;

    public static event Action onInterstitialAdPresentEvent
    {
        add
        {
            if ((_onInterstitialAdPresentEvent == null || !_onInterstitialAdPresentEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdPresentEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdPresentEvent != null && _onInterstitialAdPresentEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdPresentEvent -= value;
            }
        }
    }

    private static event Action _onInterstitialAdClickEvent;

    public static event Action onInterstitialAdClickEvent
    {
        add
        {
            if ((_onInterstitialAdClickEvent == null || !_onInterstitialAdClickEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdClickEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdClickEvent != null && _onInterstitialAdClickEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdClickEvent -= value;
            }
        }
    }

    /// <summary>
    /// The subscription to this event is what lets InterstitialAdDismissedEvent trigger the next
    /// LoadInterstitial call.
    /// </summary>
    private static event Action _onInterstitialAdDismissedEvent;

    public static event Action onInterstitialAdDismissedEvent
    {
        add
        {
            if ((_onInterstitialAdDismissedEvent == null || !_onInterstitialAdDismissedEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdDismissedEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdDismissedEvent != null && _onInterstitialAdDismissedEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdDismissedEvent -= value;
            }
        }
    }

    private static event Action<string> _onInterstitialAdFailedEvent;

    public static event Action<string> onInterstitialAdFailedEvent
    {
        add
        {
            if ((_onInterstitialAdFailedEvent == null || !_onInterstitialAdFailedEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdFailedEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdFailedEvent != null && _onInterstitialAdFailedEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdFailedEvent -= value;
            }
        }
    }

    private static event Action<int> _onInterstitialAdLoadedEvent;

    public static event Action<int> onInterstitialAdLoadedEvent
    {
        add
        {
            if ((_onInterstitialAdLoadedEvent == null || !_onInterstitialAdLoadedEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdLoadedEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdLoadedEvent != null && _onInterstitialAdLoadedEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdLoadedEvent -= value;
            }
        }
    }

    private static event Action _onInterstitialAdStimulateSuccessEvent;

    public static event Action onInterstitialAdStimulateSuccessEvent
    {
        add
        {
            if ((_onInterstitialAdStimulateSuccessEvent == null || !_onInterstitialAdStimulateSuccessEvent.GetInvocationList().Contains(value)))
            {
                _onInterstitialAdStimulateSuccessEvent += value;
            }
        }
        remove
        {
            if (_onInterstitialAdStimulateSuccessEvent != null && _onInterstitialAdStimulateSuccessEvent.GetInvocationList().Contains(value))
            {
                _onInterstitialAdStimulateSuccessEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoStartEvent;

    public static event Action onRewardVideoStartEvent
    {
        add
        {
            if ((_onRewardVideoStartEvent == null || !_onRewardVideoStartEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoStartEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoStartEvent != null && _onRewardVideoStartEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoStartEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoPauseEvent;

    public static event Action onRewardVideoPauseEvent
    {
        add
        {
            if ((_onRewardVideoPauseEvent == null || !_onRewardVideoPauseEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoPauseEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoPauseEvent != null && _onRewardVideoPauseEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoPauseEvent -= value;
            }
        }
    }

    /// <summary>
    /// Backing event for completed reward videos; its handler in this class is the only place here
    /// that dispatches VideoCallBack.Reward.
    /// </summary>
    private static event Action _onRewardVideoCompleteEvent;

    public static event Action onRewardVideoCompleteEvent
    {
        add
        {
            if ((_onRewardVideoCompleteEvent == null || !_onRewardVideoCompleteEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoCompleteEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoCompleteEvent != null && _onRewardVideoCompleteEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoCompleteEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoPresentEvent;

    public static event Action onRewardVideoPresentEvent
    {
        add
        {
            if ((_onRewardVideoPresentEvent == null || !_onRewardVideoPresentEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoPresentEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoPresentEvent != null && _onRewardVideoPresentEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoPresentEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoClickEvent;

    public static event Action onRewardVideoClickEvent
    {
        add
        {
            if ((_onRewardVideoClickEvent == null || !_onRewardVideoClickEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoClickEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoClickEvent != null && _onRewardVideoClickEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoClickEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoDismissedEvent;

    public static event Action onRewardVideoDismissedEvent
    {
        add
        {
            if ((_onRewardVideoDismissedEvent == null || !_onRewardVideoDismissedEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoDismissedEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoDismissedEvent != null && _onRewardVideoDismissedEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoDismissedEvent -= value;
            }
        }
    }

    /// <summary>
    /// Carries the failure message; the handler here logs it and then dispatches
    /// VideoCallBack.Fail.
    /// </summary>
    private static event Action<string> _onRewardVideoFailedEvent;

    public static event Action<string> onRewardVideoFailedEvent
    {
        add
        {
            if ((_onRewardVideoFailedEvent == null || !_onRewardVideoFailedEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoFailedEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoFailedEvent != null && _onRewardVideoFailedEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoFailedEvent -= value;
            }
        }
    }

    private static event Action<int> _onRewardVideoLoadedEvent;

    public static event Action<int> onRewardVideoLoadedEvent
    {
        add
        {
            if ((_onRewardVideoLoadedEvent == null || !_onRewardVideoLoadedEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoLoadedEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoLoadedEvent != null && _onRewardVideoLoadedEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoLoadedEvent -= value;
            }
        }
    }

    private static event Action _onRewardVideoStimulateSuccessEvent;

    public static event Action onRewardVideoStimulateSuccessEvent
    {
        add
        {
            if ((_onRewardVideoStimulateSuccessEvent == null || !_onRewardVideoStimulateSuccessEvent.GetInvocationList().Contains(value)))
            {
                _onRewardVideoStimulateSuccessEvent += value;
            }
        }
        remove
        {
            if (_onRewardVideoStimulateSuccessEvent != null && _onRewardVideoStimulateSuccessEvent.GetInvocationList().Contains(value))
            {
                _onRewardVideoStimulateSuccessEvent -= value;
            }
        }
    }

    /// <summary>
    /// Public raiser: invoking the private static event from an instance method lets callers reach
    /// it through the object; with no subscribers the null check makes the call do nothing.
    /// </summary>
    public void InitSuccess()
    {
        if (_onInitSuccessEvent != null)
        {
            // Subscribers run synchronously in subscription order; if one throws, the rest are
            // skipped and the exception propagates to the caller of InitSuccess.
            _onInitSuccessEvent();
        }
    }

    public void InitFailed()
    {
        if (_onInitFailEvent != null)
        {
            _onInitFailEvent();
        }
    }

    public void OnBannerAdPresent()
    {
        if (_onBannerAdPresentEvent != null)
        {
            _onBannerAdPresentEvent();
        }
    }

    public void OnBannerAdClick()
    {
        if (_onBannerAdClickEvent != null)
        {
            _onBannerAdClickEvent();
        }
    }

    public void OnBannerAdDismissed()
    {
        if (_onBannerAdDismissedEvent != null)
        {
            _onBannerAdDismissedEvent();
        }
    }

    /// <summary>
    /// Forwards msg unchanged, null included, to every subscriber of the banner failure event.
    /// </summary>
    public void OnBannerAdFailed(string msg)
    {
        if (_onBannerAdFailedEvent != null)
        {
            _onBannerAdFailedEvent(msg);
        }
    }

    /// <summary>
    /// Passes num through to subscribers; nothing in this class checks its range.
    /// </summary>
    public void OnBannerAdLoaded(int num)
    {
        if (_onBannerAdLoadedEvent != null)
        {
            _onBannerAdLoadedEvent(num);
        }
    }

    public void OnBannerAdStimulateSuccess()
    {
        if (_onBannerAdStimulateSuccessEvent != null)
        {
            _onBannerAdStimulateSuccessEvent();
        }
    }

    public void OnInterstitialAdPresent()
    {
        if (_onInterstitialAdPresentEvent != null)
        {
            _onInterstitialAdPresentEvent();
        }
    }

    public void OnInterstitialAdClick()
    {
        if (_onInterstitialAdClickEvent != null)
        {
            _onInterstitialAdClickEvent();
        }
    }

    /// <summary>
    /// Raising this ends in InterstitialAdDismissedEvent, which logs and then starts a new
    /// interstitial load if none is ready.
    /// </summary>
    public void OnInterstitialAdDismissed()
    {
        if (_onInterstitialAdDismissedEvent != null)
        {
            _onInterstitialAdDismissedEvent();
        }
    }

    public void OnInterstitialAdFailed(string msg)
    {
        if (_onInterstitialAdFailedEvent != null)
        {
            _onInterstitialAdFailedEvent(msg);
        }
    }

    public void OnInterstitialAdLoaded(int num)
    {
        if (_onInterstitialAdLoadedEvent != null)
        {
            _onInterstitialAdLoadedEvent(num);
        }
    }

    public void OnInterstitialAdStimulateSuccess()
    {
        if (_onInterstitialAdStimulateSuccessEvent != null)
        {
            _onInterstitialAdStimulateSuccessEvent();
        }
    }

    /// <summary>
    /// Reward-video raisers follow the same null-checked pattern as the banner and interstitial
    /// ones above.
    /// </summary>
    public void onRewardVideoStart()
    {
        if (_onRewardVideoStartEvent != null)
        {
            _onRewardVideoStartEvent();
        }
    }

    public void onRewardVideoPause()
    {
        if (_onRewardVideoPauseEvent != null)
        {
            _onRewardVideoPauseEvent();
        }
    }

    /// <summary>
    /// Leads to RewardVideoCompleteEvent and so to the Reward trigger on EventDispatcher.
    /// </summary>
    public void onRewardVideoComplete()
    {
        if (_onRewardVideoCompleteEvent != null)
        {
            _onRewardVideoCompleteEvent();
        }
    }

    public void onRewardVideoPresent()
    {
        if (_onRewardVideoPresentEvent != null)
        {
            _onRewardVideoPresentEvent();
        }
    }

    public void onRewardVideoClick()
    {
        if (_onRewardVideoClickEvent != null)
        {
            _onRewardVideoClickEvent();
        }
    }

    /// <summary>
    /// Leads to the Close trigger; raising it after onRewardVideoComplete gives listeners two
    /// OnViewVideo triggers, first Reward then Close.
    /// </summary>
    public void onRewardVideoDismissed()
    {
        if (_onRewardVideoDismissedEvent != null)
        {
            _onRewardVideoDismissedEvent();
        }
    }

    /// <summary>
    /// Leads to the Fail trigger after logging msg.
    /// </summary>
    public void onRewardVideoFailed(string msg)
    {
        if (_onRewardVideoFailedEvent != null)
        {
            _onRewardVideoFailedEvent(msg);
        }
    }

    public void onRewardVideoLoaded(int num)
    {
        if (_onRewardVideoLoadedEvent != null)
        {
            _onRewardVideoLoadedEvent(num);
        }
    }

    /// <summary>
    /// Only logs through RewardVideoStimulateSuccessEvent; no trigger is dispatched for this
    /// callback.
    /// </summary>
    public void onRewardVideoStimulateSuccess()
    {
        if (_onRewardVideoStimulateSuccessEvent != null)
        {
            _onRewardVideoStimulateSuccessEvent();
        }
    }
}
