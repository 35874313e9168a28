using UnityEngine;
using System;

/// <summary>
/// The paid unlock. CheckUnlock is true once the game is bought; otherwise it asks the store to
/// sell the unlock and is false. A completed purchase unlocks the open scene and calls onUnlock;
/// a refused one calls onFail.
/// </summary>
public class MgrUnlock : MonoBehaviour
{
    const string productId = "unlock_all";

    public bool isUnlock { get { return AppStore.IsBought(productId); } }

    public bool CheckUnlock(Action onUnlock, Action onFail = null)
    {
        if (isUnlock)
        {
            return true;
        }
        AppStore.Buy(productId, (bool paid) =>
        {
            if (paid)
            {
                if (MgrScene._instance != null)
                {
                    MgrScene._instance.Unlock();
                }
                if (onUnlock != null)
                {
                    onUnlock();
                }
            }
            else if (onFail != null)
            {
                onFail();
            }
        });
        return false;
    }
}
