using UnityEngine;
using System;

/// <summary>
/// The level's manager. As the level opens, the train that the train screen stored under
/// "TrainName" becomes the level's train, the others are hidden, and the main camera follows it.
/// </summary>
public class SceneManage : MonoBehaviour
{
    public static SceneManage _instance;

    public GameObject[] m_Trains;

    [NonSerialized]
    public GameObject m_Train;

    void Awake()
    {
        _instance = this;
        // The blue train is free, so it is the one used when nothing was stored.
        string trainName = PlayerPrefs.GetString("TrainName", "bluetrain");
        for (int i = 0; i < m_Trains.Length; i++)
        {
            bool isChosen = m_Trains[i].name == trainName;
            m_Trains[i].SetActive(isChosen);
            if (isChosen)
            {
                m_Train = m_Trains[i];
            }
        }
        GameObject.FindWithTag("MainCamera").GetComponent<FollowTarget>().target = m_Train.GetComponent<TrainMove>().trainBodyHead.transform;
    }
}
