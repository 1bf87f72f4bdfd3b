// Stands in for the app-store billing SDK: every real-money purchase answers unpaid (cancelled).
// Only tests may set TestPaid to make purchases succeed. No network is reached.
using System;

public static class Billing
{
    public static bool TestPaid;

    /// <summary>
    /// Buy a product; onDone gets true when paid. Answers at once.
    /// </summary>
    public static void Purchase(string productId, Action<bool> onDone)
    {
        Console.WriteLine("Billing: purchase " + productId + (TestPaid ? " paid" : " not paid (cancelled)"));
        onDone(TestPaid);
    }
}
