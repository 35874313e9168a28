/*
 * Exercises the stopping places on the track: a food station, the pull ring that releases a parked
 * train, a small-monster station with its work zone, and a track switch with its lever. Each test
 * builds a Level and adds the station parts with their inspector values. It lets 0.02 s pass so
 * the scripts start, then drives contacts, taps, presses, drags and ring pulls. At the food
 * station, control passes from the station (PCControl) to nobody with stopMove set, and pulling
 * the ring returns it to the player.
 */
using UnityEngine;
using Xunit;

public class StationTests : World
{
    [Fact]
    public void FoodStationParksTheTrainDropsCyclingFoodAndTheRingLetsItLeave()
    {
        Level level = new Level();
        Collider2D trigger = Trigger("Station");
        StationManage station = trigger.gameObject.AddComponent<StationManage>();
        station.hopeTrainPosition = Go("Hope").transform;
        // The train should park near x 10. The camera target's y of 3 is checked later on the
        // camera.
        station.hopeTrainPosition.position = new Vector3(10f, 0f, 0f);
        station.cameraTargetPosition = Go("View").transform;
        station.cameraTargetPosition.position = new Vector3(12f, 3f, 0f);
        FoodStation food = station._foodStation = Add<FoodStation>("FoodStation");
        // With a limit of 2, the dropped food cycles 1, 2, 1.
        food.foodMaxNum = 2;
        food.leftButtonAudio = "button_food";
        food.leftButton = Go("LeftButton");
        food.rightButton = Go("RightButton");
        foreach (GameObject button in new[] { food.leftButton, food.rightButton })
        {
            button.AddComponent<CircleCollider2D>();
            button.AddComponent<Animator>();
        }
        // Food_1 is tagged Food and carries DestoryFood, which the final check uses to find the
        // dropped pieces.
        food.Food_1 = Add<DestoryFood>("Food_1", null, "Food").gameObject;
        food.Food_1.AddComponent<BoxCollider2D>();
        food.foodSpawn_1 = Go("Spawn").transform;
        // Dropped food is expected under RearCenter. MiddleCenter only has to exist.
        GameObject rear = Go("RearCenter");
        Go("MiddleCenter");
        BodyRotation exit = Add<BodyRotation>("MealExit");
        Tween<TweenRotation>(exit.gameObject);
        food._mealExit = new[] { exit };
        food.exitCollider = new[] { Go("ExitCollider") };
        // The buttons' click and press events are wired here through UIEventListener, so UICamera
        // taps and presses reach the food station.
        UIEventListener.Get(food.leftButton).onClick += go => food.LeftButtonOnClick();
        UIEventListener.Get(food.leftButton).onPress += (go, down) =>
        {
            if (down)
                food.LeftButtonOnPress();
            else
                food.LeftButtonOffPress();
        };
        Run(0.02f);

        // The station trigger is touched by the middle body's collider, not by the head.
        Physics2D.Contact(level.trainBox, trigger);
        Run(0.1f);
        Assert.Equal(TrainMove.TrainControl.PCControl, level.train._trainControl);
        // The station first drives the train at 4. Moving the head to 10.5, half a unit past the
        // hoped position, lets it park within 2.1 s.
        Assert.Equal(4f, level.train.Wheels[0].GetComponent<Rigidbody2D>().velocity.x);
        level.head.transform.position = new Vector3(10.5f, 0f, 0f);
        Run(2.1f);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, level.train._trainControl);
        Assert.True(level.train.stopMove);
        Assert.Equal(3f, level.cam.transform.position.y, 3);
        Assert.True(food.exitCollider[0].activeSelf);
        // A tap right after parking drops nothing yet.
        UICamera.Tap(food.leftButton);
        Assert.Equal(0, rear.transform.childCount);

        Run(1f);
        // One second later, a press plays the configured button sound.
        UICamera.Press(food.leftButton, true);
        Assert.NotNull(Sound("button_food"));
        Run(1f);
        UICamera.Press(food.leftButton, false);
        UICamera.Tap(food.leftButton);
        Run(0.5f);
        UICamera.Tap(food.leftButton);
        Run(1f);
        // Three drops in all, with names starting FristFood and following the cycle set by
        // foodMaxNum.
        Assert.Equal(new[] { "FristFood_1", "FristFood_2", "FristFood_1" }, System.Array.ConvertAll(rear.transform.GetComponentsInChildren<DestoryFood>(), f => f.name));
        // The ring waits at its default height, ready to be pulled.
        Assert.Equal(level.ring.defaultPosY, level.ring.transform.localPosition.y);

        // A pull plays train-steam. The train stays held through 3.9 s and by 4.1 s is back under
        // player control with its back smoke playing.
        level.PullRing();
        Assert.NotNull(Sound("train-steam"));
        Run(3.9f);
        Assert.True(level.train.stopMove);
        Run(0.2f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, level.train._trainControl);
        Assert.False(level.train.stopMove);
        Assert.True(level.train._backSmoke.isPlaying);
    }

    [Fact]
    public void StationSteersBackATrainThatOvershotItsWindow()
    {
        Level level = new Level();
        Collider2D trigger = Trigger("Station");
        trigger.gameObject.AddComponent<StationManage>().hopeTrainPosition = Go("Hope").transform;
        Run(0.02f);
        // With the hoped position at the origin, a head at 0.9 counts as overshot, and the station
        // reverses the wheel at -4.
        level.head.transform.position = new Vector3(0.9f, 0f, 0f);
        Physics2D.Contact(level.trainBox, trigger);
        Run(0.1f);
        Assert.Equal(-4f, level.train.Wheels[0].GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void RingLetGoAboveItsLimitSpringsBackWithoutLeaving()
    {
        Level level = new Level();
        Run(0.02f);
        // The ring is shown with PullRingJoin. 0.6 s later it is dragged down by 2 without ever
        // touching its limit trigger.
        level.ring.PullRingJoin();
        Run(0.6f);
        UICamera.DragOver(level.ring.gameObject);
        UICamera.Drag(level.ring.gameObject, new Vector2(0f, -2f));
        UICamera.DragOut(level.ring.gameObject);
        // Released short of the limit, it springs back to defaultPosY within 0.4 s and isLeave
        // stays false.
        Run(0.4f);
        Assert.False(level.ring.isLeave);
        Assert.Equal(level.ring.defaultPosY, level.ring.transform.localPosition.y, 3);
    }

    [Fact]
    public void MonstersJumpToSeatsOrFallAndTheEmptyStationTurnsOff()
    {
        Level level = new Level();
        Collider2D trigger = Trigger("MonsterStation");
        SmallMonsterStation station = trigger.gameObject.AddComponent<SmallMonsterStation>();
        StationOperationStop stop = Add<StationOperationStop>("Platform");
        stop.monsterStationPosition = new Transform[3];
        SmallMonsterManage[] monsters = new SmallMonsterManage[3];
        for (int i = 0; i < 3; i++)
        {
            // Three seat positions under the platform, each holding a monster whose picture has
            // its own animator and sprite.
            stop.monsterStationPosition[i] = Go("Position", stop.gameObject).transform;
            monsters[i] = Add<SmallMonsterManage>("Monster", stop.monsterStationPosition[i].gameObject);
            monsters[i]._smallMonsterStation = station;
            monsters[i].gameObject.AddComponent<BoxCollider2D>();
            monsters[i].gameObject.AddComponent<UIDragObject>();
            monsters[i].monsterPicture = Add<Animator>("Picture", monsters[i].gameObject).gameObject;
            monsters[i].monsterPicture.AddComponent<SpriteRenderer>();
        }
        // Moving the platform after parenting carries the positions and monsters up to y 10 with
        // it.
        stop.transform.position = new Vector3(0f, 10f, 0f);
        Collider2D zone = Trigger("WorkZone");
        StationWorkOnOff onOff = stop._stationWorkOnOff = zone.gameObject.AddComponent<StationWorkOnOff>();
        onOff.workStartTrigger = Trigger("WorkStart").gameObject;
        Run(0.02f);

        // An enter followed by an exit leaves the zone enabled. The second enter turns on the work
        // start trigger.
        Physics2D.Contact(level.player, zone);
        Physics2D.Contact(level.player, zone, false);
        Assert.True(zone.enabled);
        Physics2D.Contact(level.player, zone);
        Assert.True(onOff.workStartTrigger.activeSelf);
        // Contact with the station trigger fills monsterTransform with the train's seats. Seats 0
        // to 5 are then spread 2 units apart, at x 0, -2, and so on to -10.
        Physics2D.Contact(level.player, trigger);
        Transform[] seats = station.monsterTransform;
        for (int i = 0; i < 6; i++)
            seats[i].localPosition = new Vector3(-2f * i, 0f, 0f);
        // During warm-up, a tap at 1.9 s leaves monster 0 on its platform.
        station.MonsterStationWarmingUp();
        Run(1.9f);
        UICamera.Tap(monsters[0].gameObject);
        Assert.Same(stop.monsterStationPosition[0], monsters[0].transform.parent);
        Run(0.2f);

        // From 2.1 s, monster 0 is tapped, monster 1 is dragged onto seat 4 and released, and
        // monster 2 is pressed and released without moving.
        UICamera.Tap(monsters[0].gameObject);
        UICamera.Press(monsters[1].gameObject, true);
        UICamera.Press(monsters[2].gameObject, true);
        Run(0.3f);
        UICamera.Drag(monsters[1].gameObject, seats[4].position - monsters[1].transform.position);
        UICamera.Press(monsters[1].gameObject, false);
        UICamera.Press(monsters[2].gameObject, false);
        Run(1.6f);
        // A tapped monster takes a train seat: seat, body, Ensemble and train are its four parents
        // going up.
        Assert.StartsWith("Monstertransform_0", monsters[0].transform.parent.name);
        Assert.Same(level.train.transform, monsters[0].transform.parent.parent.parent.parent);
        Assert.Same(seats[4], monsters[1].transform.parent);
        // A monster let go away from any seat falls with normal gravity.
        Assert.False(monsters[2].GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(1f, monsters[2].GetComponent<Rigidbody2D>().gravityScale);

        // Leaving the zone now disables it and its work start trigger.
        Physics2D.Contact(level.player, zone, false);
        Assert.False(zone.enabled);
        Assert.False(onOff.workStartTrigger.activeSelf);
    }

    [Fact]
    public void TrackSwitchHoldsTheTrainAndItsLeverSwitchesTheTrack()
    {
        Level level = new Level();
        Collider2D platform = Trigger("Platform");
        platform.enabled = false;
        SwitchRoadManage road = platform.gameObject.AddComponent<SwitchRoadManage>();
        Collider2D left = Trigger("LeftTrigger");
        road.m_LeftTrigger = left.gameObject;
        road.trafficLightAnim = Add<Animator>("TrafficLight");
        road.cameraTargetPosition = new Vector3(30f, 2f, 0f);
        RockerBarSwitch rocker = Add<RockerBarSwitch>("RockerBar");
        rocker._switchRoadManage = road;
        rocker.gameObject.AddComponent<BoxCollider2D>();
        DragRecognizer drag = rocker.gameObject.AddComponent<DragRecognizer>();
        Tween<TweenRotation>(rocker.gameObject);
        road.m_RockerBar = rocker.gameObject;
        PolygonCollider2D terrain = Add<PolygonCollider2D>("TargetTerrain");
        road.targetTerrain = new[] { terrain.gameObject };
        road._spriteOrdeManage.redBarSprite = Add<SpriteRenderer>("RedBar");
        road._spriteOrdeManage.rockerBarDockSprite = Add<SpriteRenderer>("Dock");
        Run(0.02f);

        // The left trigger turns the light red. The platform contact then holds the train with
        // nobody in control.
        Physics2D.Contact(level.player, left);
        Assert.True(road.trafficLightAnim.GetBool("isRed"));
        Physics2D.Contact(level.player, platform);
        Assert.True(level.train.stopMove);
        Assert.Equal(TrainMove.TrainControl.NobodyControl, level.train._trainControl);
        // After 3.2 s the lever is dragged right. One drag leaves the target terrain solid after
        // 0.2 s, and a second makes it a trigger by 0.6 s.
        Run(3.2f);
        drag.Drag(new Vector2(1f, 0f));
        Run(0.2f);
        Assert.False(terrain.isTrigger);
        drag.Drag(new Vector2(1f, 0f));
        Run(0.6f);
        Assert.True(terrain.isTrigger);
        // The ring waits at its default height, and the camera has moved to the switch's target x
        // of 30.
        Assert.Equal(level.ring.defaultPosY, level.ring.transform.localPosition.y);
        Assert.Equal(30f, level.cam.transform.position.x, 3);

        level.PullRing();
        // After the pull the light stays red through 3.7 s and turns off by 3.9 s with bleeps_loop
        // playing. The player has control 0.5 s later.
        Run(3.7f);
        Assert.True(road.trafficLightAnim.GetBool("isRed"));
        Run(0.2f);
        Assert.False(road.trafficLightAnim.GetBool("isRed"));
        Assert.NotNull(Sound("bleeps_loop"));
        Run(0.5f);
        Assert.Equal(TrainMove.TrainControl.PlayerControl, level.train._trainControl);
    }
}
