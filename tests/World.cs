using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in afresh and builds its scene as the host would, in the
/// plainest form: only the objects, tags and inspector values that the scripts look up.
/// </summary>
public abstract class World
{
    protected readonly List<string> scenes = new List<string>();

    protected World()
    {
        EngineLoop.Reset();
        SceneManager.sceneLoaded += (scene, mode) => scenes.Add(scene.name);
    }

    protected static void Run(float seconds)
    {
        EngineLoop.Run(seconds);
    }

    protected static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component, new()
    {
        return Go(name, parent, tag).AddComponent<T>();
    }

    protected static Collider2D Trigger(string name, GameObject parent = null, string tag = "Untagged")
    {
        Collider2D trigger = Add<BoxCollider2D>(name, parent, tag);
        trigger.isTrigger = true;
        return trigger;
    }

    protected static T Tween<T>(GameObject go) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        return tween;
    }

    protected static AudioSource Sound(string clip)
    {
        return System.Array.Find(App.MgrAudio.gameObject.GetComponents<AudioSource>(), s => s.clip.name == clip && s.isPlaying);
    }

    /// <summary>
    /// The level's common part: the main camera, the blue train with TrainMove, SceneManage and
    /// the pull ring with its two limits.
    /// </summary>
    protected class Level
    {
        public GameObject cam;
        public FollowTarget follow;
        public TrainMove train;
        public Rigidbody2D head;
        public Collider2D player;
        public Collider2D trainBox;
        public DragPullRing ring;
        public Collider2D ringCollider;
        public Collider2D limit;
        public SceneManage manage;

        public Level()
        {
            cam = Go("Main Camera", null, "MainCamera");
            follow = cam.AddComponent<FollowTarget>();
            follow.horizontalBorderForScene = new Vector2(-100f, 100f);
            follow.verticalBorderForScene = new Vector2(100f, -100f);
            Tween<TweenPosition>(cam);

            train = MakeTrain("bluetrain");
            head = train.trainBodyHead.GetComponent<Rigidbody2D>();
            player = head.GetComponent<Collider2D>();
            trainBox = train.trainBodyMiddle.GetComponent<Collider2D>();
            manage = Add<SceneManage>("SceneManage");
            manage.m_Trains = new[] { train.gameObject };

            ring = Add<DragPullRing>("PullRing", null, "PullRing");
            ring.gameObject.AddComponent<DragObject>();
            ring.gameObject.AddComponent<Animator>();
            ringCollider = ring.gameObject.AddComponent<BoxCollider2D>();
            Tween<TweenPosition>(ring.gameObject);
            ring.transform.localPosition = new Vector3(0f, ring.hidePosY, 0f);
            ring.limitTrigger = (limit = Trigger("Limit")).gameObject;
            ring.topLimit = Trigger("Top").gameObject;
        }

        /// <summary>
        /// A train as the level holds it: the head (the player's collider), the middle body (the
        /// train box) and rear body with their seats, one wheel and the smoke.
        /// </summary>
        public static TrainMove MakeTrain(string name)
        {
            TrainMove train = Add<TrainMove>(name);
            GameObject ensemble = Go("Ensemble", train.gameObject);
            train.trainBodyHead = Add<Rigidbody2D>("Head", ensemble, "Player").gameObject;
            train.trainBodyHead.AddComponent<BoxCollider2D>();
            train.trainBodyMiddle = Add<Rigidbody2D>("MiddleBody", ensemble, "TrainBox").gameObject;
            train.trainBodyMiddle.AddComponent<BoxCollider2D>();
            train.trainBodyRear = Add<Rigidbody2D>("RearBody", ensemble).gameObject;
            for (int i = 1; i <= 6; i++)
                Go("Monstertransform_0" + i, i <= 3 ? train.trainBodyMiddle : train.trainBodyRear);
            train.COMofHead = train.COMofMiddle = train.COMofRear = Go("COM", train.gameObject);
            train.Wheels = new[] { Add<Rigidbody2D>("Wheel", train.gameObject, "Wheel").gameObject };
            train._smoke = Add<ParticleSystem>("Smoke", train.gameObject);
            train._backSmoke = Add<ParticleSystem>("BackSmoke", train.gameObject);
            return train;
        }

        /// <summary>The player pulls the ring down to its limit and lets go.</summary>
        public void PullRing()
        {
            UICamera.DragOver(ring.gameObject);
            UICamera.Drag(ring.gameObject, new Vector2(0f, -2f));
            Physics2D.Contact(limit, ringCollider);
            UICamera.DragOut(ring.gameObject);
        }
    }
}
