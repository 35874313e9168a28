using UnityEngine;

/// <summary>
/// Static entry to the managers. They are components of one GameObject, made on first use and
/// kept across scene loads.
/// </summary>
public class App
{
    static GameObject m_App;

    public static MgrAudio MgrAudio { get { return Get<MgrAudio>(); } }
    public static MgrTool MgrTool { get { return Get<MgrTool>(); } }
    public static MgrLevel MgrLevel { get { return Get<MgrLevel>(); } }
    public static MgrUnlock MgrUnlock { get { return Get<MgrUnlock>(); } }

    static T Get<T>() where T : Component, new()
    {
        if (m_App == null)
        {
            m_App = new GameObject("App");
            Object.DontDestroyOnLoad(m_App);
        }
        T mgr = m_App.GetComponent<T>();
        if (mgr == null)
        {
            mgr = m_App.AddComponent<T>();
        }
        return mgr;
    }
}
