/*
 * Checks the props beside the track: the monster box, the ball dispenser, the ball stack, the red
 * flag, the speed-up rail, mud and water, and the terminal. Most tests build a Level for its train
 * and touch a prop's trigger with Physics2D.Contact, whose false form stands for the train
 * leaving. Speeds are set directly on the head's rigidbody first, because several props react only
 * to a fast train. Results are read from animator flags, playing sounds, active objects and the
 * train's speed limits.
 */
using UnityEngine;
using Xunit;

public class RoadsideTests : World
{
    /// <summary>
    /// Puts the animator and collider on the box itself and hands the separate trigger back through
    /// the out parameter.
    /// </summary>
    MonsterBoxManage MonsterBox(out Collider2D trigger)
    {
        MonsterBoxManage box = Add<MonsterBoxManage>("Box");
        box.gameObject.AddComponent<Animator>();
        box.gameObject.AddComponent<BoxCollider2D>();
        box.m_Trigger = (trigger = Trigger("BoxTrigger")).gameObject;
        return box;
    }

    [Fact]
    public void FastTrainBringsTheMonsterOutItsSoundFollowsAndATapMakesItShout()
    {
        Level level = new Level();
        MonsterBoxManage box = MonsterBox(out Collider2D trigger);
        Animator anim = box.GetComponent<Animator>();
        Run(0.1f);
        // At 0.5 the contact is too slow: isCome stays false and a tap plays no shout.
        level.head.velocity = new Vector2(0.5f, 0f);
        Physics2D.Contact(trigger, level.player);
        UICamera.Tap(box.gameObject);
        Assert.False(anim.GetBool("isCome"));
        Assert.Null(Sound("mst_oh1"));

        // At 3 the same contact brings the monster out at once.
        level.head.velocity = new Vector2(3f, 0f);
        Physics2D.Contact(trigger, level.player);
        Assert.True(anim.GetBool("isCome"));
        // Its monster_1 sound starts between 0.5 s and 0.7 s after the contact.
        Run(0.5f);
        Assert.Null(Sound("monster_1"));
        Run(0.2f);
        Assert.NotNull(Sound("monster_1"));
        // A tap while the monster is out plays mst_oh1 and clears isCome.
        UICamera.Tap(box.gameObject);
        Assert.NotNull(Sound("mst_oh1"));
        Assert.False(anim.GetBool("isCome"));
    }

    [Fact]
    public void TappedMonsterBoxResetsAfterASecondForTheNextTrain()
    {
        Level level = new Level();
        MonsterBoxManage box = MonsterBox(out Collider2D trigger);
        Run(0.1f);
        level.head.velocity = new Vector2(3f, 0f);
        Physics2D.Contact(trigger, level.player);
        UICamera.Tap(box.gameObject);
        // After the tap the trigger is off by 0.9 s and the box collider by 1.1 s, yet a new
        // contact brings the monster out again.
        Run(0.9f);
        Assert.False(trigger.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(box.GetComponent<Collider2D>().enabled);
        Physics2D.Contact(trigger, level.player);
        Assert.True(box.GetComponent<Animator>().GetBool("isCome"));
    }

    [Fact]
    public void DispenserDropsSixBallsClosesWhenTheTrainLeavesFastAndRefills()
    {
        Level level = new Level();
        SmallBallDrop drop = Add<SmallBallDrop>("Dispenser");
        drop.m_Trigger = Trigger("DropTrigger").gameObject;
        drop.smallBall = Go("Ball");
        // childCount is used to count the balls, which the test expects to appear under the
        // dispenser's own transform.
        drop.clonePosition = drop.transform;
        drop.plug = Go("Plug");
        // The first ball appears between 0.4 s and 0.6 s, and six are there by 4 s.
        Run(0.4f);
        Assert.Equal(0, drop.transform.childCount);
        Run(0.2f);
        Assert.Equal(1, drop.transform.childCount);
        Run(3.4f);
        Assert.Equal(6, drop.transform.childCount);

        level.head.velocity = new Vector2(3f, 0f);
        // Leaving at speed 3 opens the plug and disables the trigger at once. Both return between
        // 2.9 s and 3.1 s later, and 3.2 s after that the count reaches 12.
        Physics2D.Contact(drop.m_Trigger.GetComponent<Collider2D>(), level.player, false);
        Assert.False(drop.plug.activeSelf);
        Assert.False(drop.m_Trigger.activeSelf);
        Run(2.9f);
        Assert.False(drop.plug.activeSelf);
        Run(0.2f);
        Assert.True(drop.plug.activeSelf);
        Assert.True(drop.m_Trigger.activeSelf);
        Run(3.2f);
        Assert.Equal(12, drop.transform.childCount);
    }

    [Fact]
    public void TouchingTheFirstBallTopplesTheStack()
    {
        Level level = new Level();
        StackBall stack = Add<StackBall>("Stack");
        stack.ball = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            stack.ball[i] = Trigger("Ball" + i).gameObject;
            // All three balls start as kinematic triggers.
            stack.ball[i].AddComponent<Rigidbody2D>().isKinematic = true;
        }
        Run(0.1f);
        // Touching only the first ball makes every ball solid and dynamic.
        Physics2D.Contact(stack.ball[0].GetComponent<Collider2D>(), level.player);
        foreach (GameObject ball in stack.ball)
        {
            Assert.False(ball.GetComponent<Collider2D>().isTrigger);
            Assert.False(ball.GetComponent<Rigidbody2D>().isKinematic);
        }
    }

    [Fact]
    public void RedFlagWavesAndSoundsOnlyOnTheFirstTouch()
    {
        Level level = new Level();
        SmallRedFlag flag = Add<SmallRedFlag>("Flag");
        Animator anim = flag.gameObject.AddComponent<Animator>();
        // Disabled so that its enabling can be read as the sign of the wave.
        anim.enabled = false;
        Collider2D trigger = Trigger("FlagTrigger");
        flag.m_Trigger = trigger.gameObject;
        Run(0.1f);
        Physics2D.Contact(trigger, level.player);
        Assert.True(anim.enabled);
        Assert.NotNull(Sound("cartoon_mouse"));

        // The clip is stopped first, so a second touch would show up as a newly playing source.
        // None appears.
        App.MgrAudio.Stop("cartoon_mouse");
        Physics2D.Contact(trigger, level.player);
        Assert.Null(Sound("cartoon_mouse"));
    }

    [Fact]
    public void SpeedUpRailAlternatesAndItsEventRaisesTheSortingOrders()
    {
        // No Level is built, because the alternation needs no train.
        SpeedUpRail rail = Add<SpeedUpRail>("Rail");
        rail.firstObj = Go("First");
        rail.secondObj = Go("Second");
        rail.rail = rail.gameObject.AddComponent<SpriteRenderer>();
        rail.sign = new[] { Add<SpriteRenderer>("Sign1"), Add<SpriteRenderer>("Sign2") };
        Run(0.1f);
        Assert.True(rail.firstObj.activeSelf);
        Assert.False(rail.secondObj.activeSelf);
        // The two objects swap every half second: first on at 0.1 s, second at 0.6 s, first again
        // at 1.1 s.
        Run(0.5f);
        Assert.False(rail.firstObj.activeSelf);
        Assert.True(rail.secondObj.activeSelf);
        Run(0.5f);
        Assert.True(rail.firstObj.activeSelf);

        // ChangeOrde is called by name. Afterwards the rail sits at order 43 and both signs at 44,
        // one above it.
        rail.gameObject.SendMessage("ChangeOrde");
        Assert.Equal(43, rail.rail.sortingOrder);
        Assert.All(rail.sign, s => Assert.Equal(44, s.sortingOrder));
    }

    /// <summary>
    /// Mud and water fixtures tagged Soil and Water. The Water component on the soil carries the
    /// brown tint.
    /// </summary>
    class Mud
    {
        public StickFilth filth;
        public Collider2D soil = Trigger("Soil", null, "Soil");
        public Collider2D water = Trigger("Water", null, "Water");
        public Color brown = new Color(0.5f, 0.3f, 0.1f, 1f);

        public Mud(Level level)
        {
            // The filth and puddle-speed scripts sit on the head, the object that touches the
            // puddles.
            filth = level.head.gameObject.AddComponent<StickFilth>();
            level.head.gameObject.AddComponent<TrainInPuddleSpeed>();
            soil.gameObject.AddComponent<Water>()._Color = brown;
            filth.wheelFilth = Add<Animator>("WheelFilth").gameObject;
            filth.bodyFilth = Add<Animator>("BodyFilth").gameObject;
            filth.wheelFilth.AddComponent<SpriteRenderer>();
            filth.bodyFilth.AddComponent<SpriteRenderer>();
            filth.filthParticle = Add<SpriteRenderer>("FilthParticle").gameObject;
        }
    }

    [Fact]
    public void MudTintsAndSlowsTheTrainAndWaterWashesIt()
    {
        Level level = new Level();
        Mud mud = new Mud(level);
        Run(0.1f);
        // Entering mud at 8 shows brown wheel filth and sets both speed limits to 4. Within 0.1 s
        // the speed is pulled into 3 to 4, and leaving restores the front limit to 8.
        level.head.velocity = new Vector2(8f, 0f);
        Physics2D.Contact(mud.soil, level.player);
        Assert.True(mud.filth.wheelFilth.activeSelf);
        Assert.Equal(mud.brown, mud.filth.wheelFilth.GetComponent<SpriteRenderer>().color);
        Assert.Equal(4f, level.train.frontMaxSpeed);
        Assert.Equal(4f, level.train.backMaxSpeed);
        Run(0.1f);
        Assert.InRange(level.head.velocity.x, 3f, 4f);
        Physics2D.Contact(mud.soil, level.player, false);
        Assert.Equal(8f, level.train.frontMaxSpeed);

        // Body filth appears between 0.1 s and 0.3 s after BodyFilthShow.
        level.head.gameObject.SendMessage("BodyFilthShow");
        Run(0.1f);
        Assert.False(mud.filth.bodyFilth.activeSelf);
        Run(0.2f);
        Assert.True(mud.filth.bodyFilth.activeSelf);

        // Water washes the train: wheel filth lasts past 2 s, and both filth layers are gone by
        // 2.2 s.
        Physics2D.Contact(mud.water, level.player);
        Run(2f);
        Assert.True(mud.filth.wheelFilth.activeSelf);
        Run(0.2f);
        Assert.False(mud.filth.wheelFilth.activeSelf);
        Assert.False(mud.filth.bodyFilth.activeSelf);
    }

    [Fact]
    public void MudAgainDuringTheWashKeepsTheTrainDirty()
    {
        Level level = new Level();
        Mud mud = new Mud(level);
        Run(0.1f);
        // Soil and water at once, then soil again 1 s into the wash. At 3 s the wheels are still
        // dirty, later than the 2.2 s a plain wash takes.
        Physics2D.Contact(mud.soil, level.player);
        Physics2D.Contact(mud.water, level.player);
        Run(1f);
        Physics2D.Contact(mud.soil, level.player);
        Run(2f);
        Assert.True(mud.filth.wheelFilth.activeSelf);
    }

    [Fact]
    public void TerminalDrivesTheTrainInCheersStopsItAndOpensTrainChoice()
    {
        Level level = new Level();
        Terminal terminal = Add<Terminal>("Terminal");
        // This name is what the analytics event later logs.
        terminal._Name = "terminal_1";
        Collider2D left = Trigger("Left"), middle = Trigger("Middle"), right = Trigger("Right");
        terminal.m_leftTrigger = left.gameObject;
        terminal.m_middleTrigger = middle.gameObject;
        terminal.m_rightTrigger = right.gameObject;
        Run(0.1f);
        // The left trigger hands control to the terminal, which drives the wheel at its own
        // moveSpeed.
        Physics2D.Contact(left, level.player);
        Run(0.1f);
        Assert.Equal(TrainMove.TrainControl.PCControl, level.train._trainControl);
        Assert.Equal(terminal.moveSpeed, level.train.pcControlSpeed);
        Assert.Equal(terminal.moveSpeed, level.train.Wheels[0].GetComponent<Rigidbody2D>().velocity.x);

        // The middle trigger plays train_arrival at once and cheers between 1.9 s and 2.1 s later.
        Physics2D.Contact(middle, level.player);
        Assert.NotNull(Sound("train_arrival"));
        Run(1.9f);
        Assert.Null(Sound("cheers"));
        Run(0.2f);
        Assert.NotNull(Sound("cheers"));

        // The right trigger stops the train. Between 2.9 s and 3.1 s later the terminal's name is
        // logged and selecttrain loads.
        Physics2D.Contact(right, level.player);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, level.train._trainControl);
        Assert.True(level.train.stopMove);
        Run(2.9f);
        Assert.Empty(FireBaseAnalytic.loggedEvents);
        Run(0.2f);
        Assert.Equal(new[] { "terminal_1" }, FireBaseAnalytic.loggedEvents);
        Assert.Equal(new[] { "selecttrain" }, scenes);
    }
}
