using UnityEngine;
using System;

// The parts of each map on the map screen that SelectMap greys, lights and animates.

[Serializable]
public class MapOne
{
    public GameObject map;
    public GameObject fruit_1;
    public GameObject fruit_2;
}

[Serializable]
public class MapTwo
{
    public GameObject map;
    public GameObject maplock;
    public GameObject food;
}

[Serializable]
public class MapThree
{
    public GameObject map;
    public GameObject maplock;
    public GameObject candy_1;
    public GameObject candy_2;
    public GameObject light_1;
    public GameObject light_2;
}

[Serializable]
public class MapFour
{
    public GameObject map;
    public GameObject maplock;
    public GameObject monster_1;
    public GameObject monster_2;
    public GameObject monster_3;
}
