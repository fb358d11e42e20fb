// Stand-in for the app store's in-app billing: no store can be reached here, so every purchase is refused.
// Buying prints one line; the purchase's handler runs only when the store answers paid, which only a test can set.
using System;
using UnityEngine.Events;

public static class InAppStore
{
    internal static bool paid;

    public static void Buy(string productId, UnityAction onPurchased)
    {
        Console.WriteLine("Store: " + productId + (paid ? " bought" : " not bought, the purchase was refused"));
        if (paid)
        {
            onPurchased();
        }
    }
}
