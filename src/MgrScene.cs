using UnityEngine;

/// <summary>
/// Base of the scenes with paid content. As the scene opens, before the other scripts start, it
/// locks that content, or unlocks it once the game is bought.
/// </summary>
public class MgrScene : MonoBehaviour
{
    public static MgrScene _instance;

    void Awake()
    {
        _instance = this;
        if (App.MgrUnlock.isUnlock)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    public virtual void Lock()
    {
    }

    public virtual void Unlock()
    {
    }
}
