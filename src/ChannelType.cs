/// <summary>
/// Store channel of the build (UmengUtils.m_channel).
/// </summary>
public enum ChannelType
{
}
