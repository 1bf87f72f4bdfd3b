using System.Collections.Generic;

/// <summary>
/// A registry keyed by name. Registering a key again replaces the entry; an unknown key gives
/// default(V).
/// </summary>
public class RegisterAble<K, V>
{
    private Dictionary<K, V> m_registers = new Dictionary<K, V>();

    protected void Register(K key, V value)
    {
        m_registers[key] = value;
    }

    protected void UnRegister(K key)
    {
        m_registers.Remove(key);
    }

    protected V GetByKey(K key)
    {
        V value;
        m_registers.TryGetValue(key, out value);
        return value;
    }
}
