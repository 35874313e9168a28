/*
 * Checks three things. The train named in PlayerPrefs replaces the level's own train, which is
 * turned off. Full horizontal input gives its first wheel a speed of 8. The camera follows the
 * train's head until it stops at x 5.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : World
{
    [Fact]
    public void StoredTrainIsTheLevelsAndInputDrivesItWithinItsCap()
    {
        PlayerPrefs.SetString("TrainName", "redtrain");
        Level level = new Level();
        TrainMove red = Level.MakeTrain("redtrain");
        level.manage.m_Trains = new[] { level.train.gameObject, red.gameObject };
        level.follow.horizontalBorderForScene = new Vector2(-100f, 5f);
        Input.SetAxis("Horizontal", 1f);
        Run(0.1f);
        Assert.Same(red.gameObject, SceneManage._instance.m_Train);
        Assert.False(level.train.gameObject.activeSelf);
        Assert.Equal(8f, red.Wheels[0].GetComponent<Rigidbody2D>().velocity.x);

        red.trainBodyHead.GetComponent<Rigidbody2D>().velocity = new Vector2(4f, 0f);
        Run(1f);
        Assert.Equal(red.trainBodyHead.transform.position.x, level.cam.transform.position.x, 3);
        Run(1f);
        // The expected 5 is the second value of the horizontal border set earlier, where the
        // camera should come to rest.
        Assert.Equal(5f, level.cam.transform.position.x);
    }
}
