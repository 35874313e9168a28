/*
 * Checks the title screen: the title language, the looping music and the tap that opens train
 * choice.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class TitleTests : World
{
    [Fact]
    public void TitleLoopsItsTrackAndOneTapOpensTrainChoice()
    {
        // A Chinese UI culture shows the Chinese title and hides the English one.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        HomePageManage home = Add<HomePageManage>("Home");
        home.englishTitle = Go("English");
        home.chineseTitle = Go("Chinese");
        home.Wheels = new GameObject[0];
        home.button = Go("Button");
        home.button.AddComponent<CircleCollider2D>();
        home.button.AddComponent<TweenScale>();
        Run(0.1f);
        Assert.True(home.chineseTitle.activeSelf);
        Assert.False(home.englishTitle.activeSelf);
        Run(11.1f);
        Assert.True(Sound("index_2_loop").loop);

        // Two quick taps still load selecttrain only once, between 1.2 s and 1.4 s.
        UICamera.Tap(home.button);
        UICamera.Tap(home.button);
        Run(1.2f);
        Assert.Empty(scenes);
        Run(0.2f);
        Assert.Equal(new[] { "selecttrain" }, scenes);
    }
}
