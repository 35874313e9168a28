using UnityEngine;

public class StationOperationStop : MonoBehaviour
{
    public Transform[] monsterStationPosition;
    public StationWorkOnOff _stationWorkOnOff;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The station hides itself only once all three monster positions are empty. The array
        // needs at least three entries.
        if (monsterStationPosition[0].childCount == 0 && monsterStationPosition[1].childCount == 0 && monsterStationPosition[2].childCount == 0)
        {
            _stationWorkOnOff.hideItSelf = true;
        }
    }
}
