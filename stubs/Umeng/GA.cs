// Stands in for the Umeng game analytics SDK (Umeng.GA): prints each payment it is given.
using System.Globalization;
using UnityEngine;

namespace Umeng
{
    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore = 1
        }

        public static void Pay(double cash, PaySource source, string item, int amount, double price)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "[Umeng] pay cash={0} source={1} item={2} amount={3} price={4}",
                cash, source, item, amount, price));
        }
    }
}
