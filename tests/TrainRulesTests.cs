/*
 * Covers the train's movement rules: the reverse speed cap, a held train, and the smoke of the
 * selection-screen train.
 */
using UnityEngine;
using Xunit;

public class TrainRulesTests : World
{
    [Fact]
    public void ReverseIsCappedByBackMaxSpeedAndAHeldTrainIsNotDriven()
    {
        Level level = new Level();
        Rigidbody2D wheel = level.train.Wheels[0].GetComponent<Rigidbody2D>();
        // Full left input gives -4, the back maximum speed.
        Input.SetAxis("Horizontal", -1f);
        Run(0.1f);
        Assert.Equal(-4f, wheel.velocity.x);

        // With nobody in control and stopMove set, right input changes nothing, and the wheel's
        // angle is fixed.
        level.train._trainControl = TrainMove.TrainControl.NobodyControl;
        level.train.stopMove = true;
        Input.SetAxis("Horizontal", 1f);
        Run(0.1f);
        Assert.Equal(-4f, wheel.velocity.x);
        Assert.True(wheel.fixedAngle);
    }

    [Fact]
    public void SelectTrainSmokeFollowsItsSpeedAndBrakesOnce()
    {
        SelectTrainMove move = Add<SelectTrainMove>("Train");
        Rigidbody2D body = move.gameObject.AddComponent<Rigidbody2D>();
        move.trainBodyHead = move.trainBodyMiddle = move.trainBodyRear = move.gameObject;
        move.COMofHead = move.COMofMiddle = move.COMofRear = move.gameObject;
        move.Wheels = move.MinorWheels = new GameObject[0];
        move._smoke = Add<ParticleSystem>("Smoke");
        move._backSmoke = Add<ParticleSystem>("BackSmoke");
        // At speed 6 the smoke rate is 8, and at 4 it is 6, two above the speed in both samples.
        // Back smoke starts only after stopMove is set.
        body.velocity = new Vector2(6f, 0f);
        Run(0.1f);
        Assert.Equal(8f, move._smoke.emissionRate);
        body.velocity = new Vector2(4f, 0f);
        Run(0.1f);
        Assert.Equal(6f, move._smoke.emissionRate);
        Assert.False(move._backSmoke.isPlaying);
        move.stopMove = true;
        Run(0.1f);
        Assert.True(move._backSmoke.isPlaying);
    }
}
