// Stand-in for the app store's billing: no store is reached, and it answers unpaid. A purchase
// that it is asked for stays open; only a test's own call may complete or refuse it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
    static readonly HashSet<string> bought = new HashSet<string>();
    static string openProduct;
    static Action<bool> openAnswer;

    public static bool IsBought(string productId)
    {
        return bought.Contains(productId);
    }

    public static void Buy(string productId, Action<bool> onAnswer)
    {
        openProduct = productId;
        openAnswer = onAnswer;
        Debug.Log("store asks to buy " + productId);
    }

    /// <summary>For tests only: the player pays for, or refuses, the open purchase.</summary>
    public static void AnswerOpenPurchase(bool paid)
    {
        Action<bool> answer = openAnswer;
        openAnswer = null;
        if (answer == null)
            return;
        if (paid)
            bought.Add(openProduct);
        answer(paid);
    }

    internal static void Reset()
    {
        bought.Clear();
        openAnswer = null;
    }
}
