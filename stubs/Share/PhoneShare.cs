// Stands in for the phone's share service (the system share sheet that the game hands its score
// text to): every share answers success at once. Nothing leaves the machine.
using System;

public static class PhoneShare
{
    /// <summary>
    /// Share a text; onDone gets true when the share went through. Answers at once.
    /// </summary>
    public static void Share(string text, Action<bool> onDone)
    {
        Console.WriteLine("PhoneShare: share \"" + text + "\" succeeded");
        onDone(true);
    }
}
