/// <summary>
/// 天梯玩家: one row of the ladder table; m_ID "-1" is the player, others are simulated opponents.
/// </summary>
public class LadderPlayer
{
    public string m_ID;
    public string m_Name;
    public int m_Score;
    public string icon;
}
