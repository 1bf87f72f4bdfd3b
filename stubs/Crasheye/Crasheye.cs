// Stands in for the Crasheye crash-report SDK: registering its log callback only prints a line.
using UnityEngine;

public class Crasheye
{
    private static bool s_registered;

    public static void RegisterLogCallback()
    {
        if (!s_registered)
        {
            s_registered = true;
            Debug.Log("[Crasheye] log callback registered");
        }
    }
}
