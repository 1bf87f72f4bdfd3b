/// <summary>
/// Takes the ad banner away. The ad SDK shows banners (MimoSdk.ShowBannerAd) but has no call to
/// hide one and nothing is drawn here, so there is nothing to take away.
/// </summary>
public class ADBannerManager
{
    private static ADBannerManager m_instance;

    public static ADBannerManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ADBannerManager();
            }
            return m_instance;
        }
    }

    public void HideBanner()
    {
    }

    // after the ads were removed
    public void DestoryBannerRightNow()
    {
    }
}
