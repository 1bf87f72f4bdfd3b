/*
 * Starts Umeng analytics with logging off in Start, keeps its GameObject alive across scene loads,
 * and passes event and payment calls straight to the SDK. Awake publishes the instance through
 * m_builder before any Start runs. The once-only sends store a PlayerPrefs flag per event and app
 * version.
 */
using UnityEngine;
using System.Collections.Generic;
using Umeng;

public class UmengUtils : MonoBehaviour 
{
	public static UmengUtils m_builder = null;
    private string m_appKey = "YOUR_UMENG_APP_KEY";
    public ChannelType m_channel;
    public string app_bundleVersion;

    void Awake()
    {
        m_builder = this;
    }

    void Start()
    {
        Analytics.Start();
        Analytics.SetLogEnabled(false);

        DontDestroyOnLoad(this.gameObject);
    }

    public void  SendFirstMessageByID(string eventId)
    {
        // The key is the prefix, the id and app_bundleVersion run together, so a new version
        // string makes every once-only event eligible again.
        if (!PlayerPrefs.HasKey(string.Format("UmengFirst_{0}{1}", eventId, app_bundleVersion)))
        {
            PlayerPrefs.SetInt(string.Format("UmengFirst_{0}{1}", eventId, app_bundleVersion), 1);
            Analytics.Event(eventId);
        }
    }

    public void SendFirstMessageByID(string eventId, string value)
    {
        // A '|', which no event id holds, parts the id from the value, so each pair keeps its own key.
        if (!PlayerPrefs.HasKey(string.Format("UmengFirst_{0}|{1}{2}", eventId, value, app_bundleVersion)))
        {
            PlayerPrefs.SetInt(string.Format("UmengFirst_{0}|{1}{2}", eventId, value, app_bundleVersion), 1);
            Analytics.Event(eventId, value);
        }
    }

    public void SendMessageByID(string eventId)
    {
       
        Analytics.Event(eventId);
    }

    public void SendMessageByID(string eventId, string value)
    {
        Analytics.Event(eventId, value);
    }

    public void SendMessageByID(string eventId, Dictionary<string,string> attributes)
    {
        Analytics.Event(eventId,attributes);        
    }


    public void SendMessageByID(string eventId, Dictionary<string,string> attributes,int value)
    {
        Analytics.Event(eventId, attributes, value);
    }


    /// 在应用内发生了赠送、消耗虚拟币的业务时, 游戏服务器会将业务的内容通过API接口传递给游戏客户端, 游戏客户端调用本接口进行上传. 
    /// 设计本接口的主要目的是为了将app内购买和消耗虚拟币联系起来, 对整个应用内的统一经济行为进行统计分析. par[0]--cash 真实的米的数量 par [1]--virtualCurrencyAmount 游戏里虚拟币数量.
    public void Pay(double cash,GA.PaySource source,string item,int amount,double price)
    {
        GA.Pay(cash, source, item, amount, price);
    }
}
