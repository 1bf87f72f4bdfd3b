/// <summary>
/// One shared instance per type, made on first use.
/// </summary>
public static class ZEntity<T> where T : class, new()
{
    private static T m_entity;

    public static T GetEntity()
    {
        if (m_entity == null)
        {
            m_entity = new T();
        }
        return m_entity;
    }
}
