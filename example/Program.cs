// The start. It plays the engine's part and no more: as each scene opens it builds the plainest
// objects that the scene's scripts look up, with the scripts of src/ attached, then it runs the
// engine stand-in's loop and plays the player (the train's contact with the logo's stop trigger,
// a key, taps, the map screen's animation events, and the arrow key held in the level). What the
// game does is printed through the stand-ins' log: each scene that opens and each sound.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static Collider2D stopTrigger;
    static Collider2D logoTrain;
    static GameObject titleButton;
    static GameObject blueTrain;
    static SelectMap selectMap;
    static TrainMove levelTrain;

    public static int Main()
    {
        // Subscribed before the first LoadScene so that the logo scene is built too; every later
        // scene the game opens itself also goes through Build under its name.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("logo");
        // Each Run advances seconds / 0.02 frames, rounded, so 1 s is 50 frames and 2.5 s is 125.
        EngineLoop.Run(1f);
        // The stop trigger's collider has isTrigger set, so this sends OnTriggerEnter2D to both
        // the trigger's object and the train head's object. It sends nothing if either collider is
        // off or its object inactive.
        Physics2D.Contact(stopTrigger, logoTrain);
        EngineLoop.Run(3f);
        Input.PressKey();
        EngineLoop.Run(1f);
        UICamera.Tap(titleButton);
        EngineLoop.Run(2f);
        UICamera.Tap(blueTrain);
        EngineLoop.Run(2.5f);
        // Calls MapOneAnimation on every script of the map screen's object, as an animation event
        // on it would.
        selectMap.gameObject.SendMessage("MapOneAnimation");
        UICamera.Tap(selectMap.mapOne.map);
        EngineLoop.Run(1.5f);
        // With the axis at 1, TrainMove under PlayerControl sets the wheel to 1 × frontMaxSpeed =
        // 8. WheelJoint copies that to the head, which then moves 8 × 0.02 = 0.16 per frame, about
        // 8 in each one-second run below.
        Input.SetAxis("Horizontal", 1f);
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Run(1f);
            // Reads the head body, because TrainMove.actualVelocity is the head's velocity.
            Debug.Log("train at x " + levelTrain.trainBodyHead.transform.position.x.ToString("0.0") + ", speed " + levelTrain.actualVelocity.x);
        }
        return 0;
    }

    /// <summary>
    /// Gives the named scene the objects and links that its scripts expect to be set or look up.
    /// Each object is made new, and a scene name with no branch here gets nothing.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "logo")
        {
            LogoTrainManage logo = Add<LogoTrainManage>("LogoTrain");
            logo.trainBodyHead = Add<Rigidbody2D>("Head").gameObject;
            logo.trainBodyMiddle = Add<Rigidbody2D>("Middle").gameObject;
            logo.trainBodyRear = Add<Rigidbody2D>("Rear").gameObject;
            // One object serves as all three centres of mass. TrainMove.Start copies its local
            // position, (0, 0) for a new root object, into each body.
            logo.COMofHead = logo.COMofMiddle = logo.COMofRear = new GameObject("COM");
            logo.Wheels = new[] { Add<Rigidbody2D>("Wheel").gameObject };
            logo.speed = 3f;
            logo.trainheadAnim = Add<Animator>("TrainHead");
            logo.catchballAnim = Add<Animator>("CatchBall");
            logo.brakeSpark = new[] { Add<Animator>("BigBrake"), Add<Animator>("SmallBrake"), Add<Animator>("SmallBrake") };
            stopTrigger = Add<BoxCollider2D>("StopTrigger");
            stopTrigger.isTrigger = true;
            logo.stopTrigger = stopTrigger.gameObject;
            // The head's own collider is the other side of the contact that Main reports.
            logoTrain = logo.trainBodyHead.AddComponent<BoxCollider2D>();
        }
        else if (scene == "title")
        {
            HomePageManage home = Add<HomePageManage>("HomePage");
            home.englishTitle = new GameObject("EnglishTitle");
            home.chineseTitle = new GameObject("ChineseTitle");
            home.Wheels = new[] { Add<Rigidbody2D>("Wheel").gameObject };
            titleButton = Add<CircleCollider2D>("Button").gameObject;
            titleButton.AddComponent<TweenScale>();
            home.button = titleButton;
        }
        else if (scene == "selecttrain")
        {
            SelectTrain select = Add<SelectTrain>("SelectTrain");
            // The order blue, red, orange, green is kept, so train[i] and the named fields below
            // refer to the same objects.
            select.train = new[] { Train("BlueTrain"), Train("RedTrain"), Train("OrangeTrain"), Train("GreenTrain") };
            blueTrain = select.blueTrain = select.train[0];
            select.redTrain = select.train[1];
            select.orangeTrain = select.train[2];
            select.greenTrain = select.train[3];
            select._particle = new[] { Add<ParticleSystem>("Smoke"), Add<ParticleSystem>("Smoke"), Add<ParticleSystem>("Smoke"), Add<ParticleSystem>("Smoke") };
            select.m_Lock = new[] { new GameObject("Lock"), new GameObject("Lock"), new GameObject("Lock") };
            Add<MS_SelectTrain>("MS_SelectTrain")._selectTrain = select;
        }
        else if (scene == "selectmap")
        {
            selectMap = Add<SelectMap>("SelectMap");
            selectMap.mapOne = new MapOne { map = Map("MapOne"), fruit_1 = Part("Fruit"), fruit_2 = Part("Fruit") };
            selectMap.mapTwo = new MapTwo { map = Map("MapTwo"), maplock = Part("Lock"), food = Part("Food") };
            selectMap.mapThree = new MapThree { map = Map("MapThree"), maplock = Part("Lock"), candy_1 = Part("Candy"), candy_2 = Part("Candy"), light_1 = Part("Light"), light_2 = Part("Light") };
            selectMap.mapFour = new MapFour { map = Map("MapFour"), maplock = Part("Lock"), monster_1 = Part("Monster"), monster_2 = Part("Monster"), monster_3 = Part("Monster") };
            Add<MS_SelectMap>("MS_SelectMap")._selectMap = selectMap;
        }
        else if (scene == "e_01")
        {
            GameObject cam = new GameObject("Main Camera");
            // SceneManage.Awake finds the camera by this tag and takes its FollowTarget, so the
            // camera must be tagged and built before that Awake runs.
            cam.tag = "MainCamera";
            FollowTarget follow = cam.AddComponent<FollowTarget>();
            follow.horizontalBorderForScene = new Vector2(0f, 50f);
            follow.verticalBorderForScene = new Vector2(10f, -10f);
            cam.AddComponent<TweenPosition>().enabled = false;
            // SceneManage keeps active only the train whose name equals the stored "TrainName", or
            // "bluetrain" when none is stored. Any other stored name leaves its m_Train null.
            levelTrain = Add<TrainMove>("bluetrain");
            levelTrain.trainBodyHead = Add<Rigidbody2D>("Head").gameObject;
            levelTrain.trainBodyMiddle = Add<Rigidbody2D>("MiddleBody").gameObject;
            levelTrain.trainBodyRear = Add<Rigidbody2D>("RearBody").gameObject;
            levelTrain.COMofHead = levelTrain.COMofMiddle = levelTrain.COMofRear = new GameObject("COM");
            // WheelJoint reads only Wheels[0], so this single wheel is the one whose velocity all
            // three bodies take.
            levelTrain.Wheels = new[] { Add<Rigidbody2D>("Wheel").gameObject };
            levelTrain._smoke = Add<ParticleSystem>("Smoke");
            levelTrain._backSmoke = Add<ParticleSystem>("BackSmoke");
            // Made after the train, so in each frame's FixedUpdate pass TrainMove sets the wheel's
            // speed before the joint copies it. The loop runs scripts in the order their objects
            // were made.
            Add<WheelJoint>("Joint").train = levelTrain;
            Add<SceneManage>("SceneManage").m_Trains = new[] { levelTrain.gameObject };
            Add<MS_EXP>("MS_EXP")._IsFree = true;
        }
    }

    /// <summary>
    /// Each call makes a new object with one component, even for a name used before, so the
    /// repeated "Smoke" and "Lock" names are distinct objects.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A train on the train screen gets a collider for taps, a renderer, and a TweenPosition left
    /// disabled.
    /// </summary>
    static GameObject Train(string name)
    {
        GameObject train = Add<BoxCollider2D>(name).gameObject;
        train.AddComponent<SpriteRenderer>();
        train.AddComponent<TweenPosition>().enabled = false;
        return train;
    }

    static GameObject Map(string name)
    {
        GameObject map = Add<BoxCollider2D>(name).gameObject;
        map.GetComponent<Collider2D>().enabled = false;
        map.AddComponent<SpriteRenderer>();
        return map;
    }

    /// <summary>
    /// A map's decoration gets a renderer and an Animator for SelectMap to tint and animate.
    /// </summary>
    static GameObject Part(string name)
    {
        GameObject part = Add<SpriteRenderer>(name).gameObject;
        part.AddComponent<Animator>();
        return part;
    }

    /// <summary>
    /// The engine's wheel joints, which the physics stand-in has not: the driven wheels carry the
    /// train's bodies along at their speed.
    /// </summary>
    class WheelJoint : MonoBehaviour
    {
        public TrainMove train;

        void FixedUpdate()
        {
            // Both x and y of the first wheel are copied, so the three bodies move as one at the
            // wheel's speed within the same frame.
            Vector2 velocity = train.Wheels[0].GetComponent<Rigidbody2D>().velocity;
            train.trainBodyHead.GetComponent<Rigidbody2D>().velocity = velocity;
            train.trainBodyMiddle.GetComponent<Rigidbody2D>().velocity = velocity;
            train.trainBodyRear.GetComponent<Rigidbody2D>().velocity = velocity;
        }
    }
}
