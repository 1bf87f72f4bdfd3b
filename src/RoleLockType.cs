/// <summary>
/// Names the lock states a role can be in, starting with Null.
/// </summary>
public enum RoleLockType
{
    Null,
    Role_Lock,
    Role_CanUnlock,
    Role_Unlocked,
    Role_ShowLock,
    Role_TommorrowUnlock,
}
