using System.Collections.Generic;

/// <summary>
/// 计费分层配置: one tier of the remote IapHierarchy config (WWW_IAP).
/// name, way and adType keep the JSON quotes WWW_IAP leaves on them.
/// </summary>
public class IAPElement
{
    public int index;
    public int up;
    public string name;
    public string way;
    public int rangMin;
    public int rangMax;
    public string adType;
    public int adFrame;
    public int adStart;
    public List<float> points_old = new List<float>();
    public List<float> points = new List<float>();

    /// <summary>
    /// 是否展示插屏广告
    /// </summary>
    public bool isInterail
    {
        get { return adType == "\"interstitial\""; }
    }
}
