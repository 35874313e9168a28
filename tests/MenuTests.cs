/*
 * Drives the logo intro, the train and map choice screens and the in-app purchase gate through
 * simulated time. Each test assembles only the objects a screen needs with the World helpers,
 * advances the clock with Run, then injects taps, key presses, contacts and store answers.
 * Outcomes are read from the scenes list, PlayerPrefs, playing sounds and component state. Timings
 * are bracketed, with one assertion just before a deadline and one just after it.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The constructor rigs one logo train, so both tests start from the same intro.
/// </summary>
public class LogoTests : World
{
    readonly LogoTrainManage logo;
    /// <summary>
    /// The head's collider, used as the body that touches the stop trigger.
    /// </summary>
    readonly Collider2D head;

    public LogoTests()
    {
        logo = Add<LogoTrainManage>("Logo");
        logo.trainBodyHead = Add<Rigidbody2D>("Head").gameObject;
        head = logo.trainBodyHead.AddComponent<BoxCollider2D>();
        logo.trainBodyMiddle = Add<Rigidbody2D>("Middle").gameObject;
        logo.trainBodyRear = Add<Rigidbody2D>("Rear").gameObject;
        // All three centre-of-mass fields point at one shared object.
        logo.COMofHead = logo.COMofMiddle = logo.COMofRear = Go("COM");
        logo.Wheels = new[] { Add<Rigidbody2D>("Wheel").gameObject };
        // With speed 3 the first test expects the wheel at -3 on x, so the logo train runs
        // leftward.
        logo.speed = 3f;
        logo.trainheadAnim = Add<Animator>("TrainHead");
        logo.catchballAnim = Add<Animator>("CatchBall");
        logo.stopTrigger = Trigger("Stop").gameObject;
        // One large and two small spark animators.
        logo.brakeSpark = new[] { Add<Animator>("Big"), Add<Animator>("Small"), Add<Animator>("Small") };
    }

    [Fact]
    public void TrainStopsAtTheTriggerPlaysItsSoundsAndOpensTitle()
    {
        // A tenth of a second lets the train start moving before the wheel's velocity is read.
        Run(0.1f);
        Assert.Equal(-3f, logo.Wheels[0].GetComponent<Rigidbody2D>().velocity.x);
        // Touching the stop trigger with the head starts the stop, and the wheel's rotation is
        // frozen within one second.
        Physics2D.Contact(logo.stopTrigger.GetComponent<Collider2D>(), head);
        Run(1f);
        Assert.True(logo.Wheels[0].GetComponent<Rigidbody2D>().freezeRotation);
        Run(1.3f);
        Assert.NotNull(Sound("train_get-coin"));
        Assert.NotNull(Sound("cartoon_train-horn"));
        // Counted from the contact, the sounds play by 1 + 1.3 = 2.3 s. No scene has loaded at 6.2
        // s and the title has loaded at 6.3 s.
        Run(3.9f);
        Assert.Empty(scenes);
        Run(0.1f);
        Assert.Equal(new[] { "title" }, scenes);
    }

    [Fact]
    public void KeyAfterTheFirstHalfSecondSkipsToTitle()
    {
        // Key presses at 0 s and at 0.4 s are both ignored. Only the press at 1.4 s skips, and the
        // title loads within 0.1 s of it.
        Input.PressKey();
        Run(0.4f);
        Input.PressKey();
        Run(1f);
        Assert.Empty(scenes);
        Input.PressKey();
        Run(0.1f);
        Assert.Equal(new[] { "title" }, scenes);
    }
}

public class MenuTests : World
{
    /// <summary>
    /// The tint expected on a locked train or map.
    /// </summary>
    static readonly Color grey = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>The train screen: four trains, their smoke and the lock icons.</summary>
    static SelectTrain TrainScreen()
    {
        SelectTrain select = Add<SelectTrain>("SelectTrain");
        // Index 0 is blue, 1 red, 2 orange and 3 green. There are only three locks, and the tests
        // read lock 0 as the red train's.
        select.train = new GameObject[4];
        select._particle = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject train = select.train[i] = Go("Train" + i);
            train.AddComponent<BoxCollider2D>();
            train.AddComponent<SpriteRenderer>();
            Tween<TweenPosition>(train);
            select._particle[i] = Add<ParticleSystem>("Smoke" + i);
        }
        select.blueTrain = select.train[0];
        select.redTrain = select.train[1];
        select.orangeTrain = select.train[2];
        select.greenTrain = select.train[3];
        select.m_Lock = new[] { Go("Lock1"), Go("Lock2"), Go("Lock3") };
        // Links the screen to its MS_SelectTrain companion on a separate object.
        Add<MS_SelectTrain>("MS")._selectTrain = select;
        return select;
    }

    /// <summary>The map screen: four maps with their parts and lock icons.</summary>
    static SelectMap MapScreen()
    {
        SelectMap select = Add<SelectMap>("SelectMap");
        // Map one gets no lock. Maps two to four each get one, plus their own parts.
        select.mapOne = new MapOne { map = Part("MapOne"), fruit_1 = Part("Fruit1"), fruit_2 = Part("Fruit2") };
        select.mapTwo = new MapTwo { map = Part("MapTwo"), maplock = Go("Lock2"), food = Part("Food") };
        select.mapThree = new MapThree { map = Part("MapThree"), maplock = Go("Lock3"), candy_1 = Part("Candy1"), candy_2 = Part("Candy2"), light_1 = Part("Light1"), light_2 = Part("Light2") };
        select.mapFour = new MapFour { map = Part("MapFour"), maplock = Go("Lock4"), monster_1 = Part("Monster1"), monster_2 = Part("Monster2"), monster_3 = Part("Monster3") };
        select.gameObject.AddComponent<MS_SelectMap>()._selectMap = select;
        return select;
    }

    /// <summary>A map part: its sprite, its animator and its collider, both off.</summary>
    static GameObject Part(string name)
    {
        GameObject go = Go(name);
        go.AddComponent<SpriteRenderer>();
        // Starting disabled lets the test check that a locked map's collider is still off after
        // its animation message.
        go.AddComponent<Animator>().enabled = false;
        go.AddComponent<BoxCollider2D>().enabled = false;
        return go;
    }

    [Fact]
    public void BlueTrainIsStoredAndOpensMapsWhileLockedRedIsNotChosen()
    {
        SelectTrain select = TrainScreen();
        // After 0.1 s the red train is already grey and its lock is shown, since nothing has been
        // bought.
        Run(0.1f);
        Assert.Equal(grey, select.redTrain.GetComponent<SpriteRenderer>().color);
        Assert.True(select.m_Lock[0].activeSelf);

        // A tap on the locked red train stores no choice and loads nothing, even after 3 s.
        UICamera.Tap(select.redTrain);
        Run(3f);
        Assert.Null(PlayerPrefs.GetString("TrainName", null));
        Assert.Empty(scenes);

        // Tapping blue writes "bluetrain" at once. The scene change follows between 1.9 s and 2.1
        // s later.
        UICamera.Tap(select.blueTrain);
        Assert.Equal("bluetrain", PlayerPrefs.GetString("TrainName", null));
        Run(1.9f);
        Assert.Empty(scenes);
        // Before the change a looping sound is playing. After it, no audio source plays at all.
        Assert.Contains(App.MgrAudio.gameObject.GetComponents<AudioSource>(), s => s.isPlaying && s.loop);
        Run(0.2f);
        Assert.Equal(new[] { "selectmap" }, scenes);
        Assert.DoesNotContain(App.MgrAudio.gameObject.GetComponents<AudioSource>(), s => s.isPlaying);
    }

    [Fact]
    public void MapOneOpensItsLevelWhileLockedMapTwoStaysGreyAndShut()
    {
        SelectMap select = MapScreen();
        Run(0.1f);
        select.gameObject.SendMessage("MapOneAnimation");
        select.gameObject.SendMessage("MapTwoAnimation");
        Assert.Equal(grey, select.mapTwo.map.GetComponent<SpriteRenderer>().color);
        Assert.False(select.mapTwo.map.GetComponent<Collider2D>().enabled);

        // The tap on grey map two is ignored for 2 s, while map one loads level e_01 within 1.1 s.
        UICamera.Tap(select.mapTwo.map);
        Run(2f);
        Assert.Empty(scenes);
        UICamera.Tap(select.mapOne.map);
        Run(1.1f);
        Assert.Equal(new[] { "e_01" }, scenes);
    }

    [Fact]
    public void PaidLevelFreezesTheTrainUntilThePurchaseCompletes()
    {
        // Adding MS_EXP to the SceneManage object is what makes this the paid-level case.
        Level level = new Level();
        level.manage.gameObject.AddComponent<MS_EXP>();
        // The train still runs at 2.9 s and is frozen, with nobody in control, by 3.1 s.
        Run(2.9f);
        Assert.False(level.train.stopMove);
        Run(0.2f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, level.train._trainControl);
        Assert.True(level.train.stopMove);

        // The store answer takes effect synchronously: control and movement return without another
        // Run.
        AppStore.AnswerOpenPurchase(true);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, level.train._trainControl);
        Assert.False(level.train.stopMove);
    }

    [Fact]
    public void RefusedPurchaseKeepsTheLevelsTrainFrozen()
    {
        Level level = new Level();
        level.manage.gameObject.AddComponent<MS_EXP>();
        // By 3.1 s the freeze has begun. A refusal then leaves nobody in control and the wheel's
        // angle fixed.
        Run(3.1f);
        AppStore.AnswerOpenPurchase(false);
        Run(0.1f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, level.train._trainControl);
        Assert.True(level.train.Wheels[0].GetComponent<Rigidbody2D>().fixedAngle);
    }

    [Fact]
    public void PurchaseOnTheTrainScreenUnlocksItAndTheMapScreen()
    {
        SelectTrain select = TrainScreen();
        Run(0.1f);
        // Tapping the locked red train opens the purchase. A positive answer unlocks the trains,
        // shown by green turning white and the first lock hiding.
        UICamera.Tap(select.redTrain);
        AppStore.AnswerOpenPurchase(true);
        Assert.Equal(new Color(1f, 1f, 1f, 1f), select.greenTrain.GetComponent<SpriteRenderer>().color);
        Assert.False(select.m_Lock[0].activeSelf);

        // Once bought, red is stored as the choice and selectmap loads within 2.1 s.
        UICamera.Tap(select.redTrain);
        Assert.Equal("redtrain", PlayerPrefs.GetString("TrainName", null));
        Run(2.1f);
        // The map screen is built in the same test, so the purchase must also unlock map two
        // there. The scenes list keeps both loads in order.
        SelectMap maps = MapScreen();
        Run(0.1f);
        maps.gameObject.SendMessage("MapTwoAnimation");
        UICamera.Tap(maps.mapTwo.map);
        Run(1.1f);
        Assert.Equal(new[] { "selectmap", "e_02" }, scenes);
    }
}
