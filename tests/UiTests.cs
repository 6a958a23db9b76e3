/*
 * Tests for the intro logo, the level countdown and the clock text, each driven through PlayerLoop
 * frames from a fresh scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : Level
{
    static GameObject Intro()
    {
        GameObject intro = Make("Intro", Vector3.zero);
        GameObject logo = Make("Logo", Vector3.zero);
        logo.transform.parent = intro.transform;
        logo.AddComponent<LogoAnim>();
        return intro;
    }

    [Fact]
    public void LogoAsksItsAdsAndASecondLoadSkipsTheIntro()
    {
        // OnAnimDone and the ad log are static and outlive a scene load, so they are reset first;
        // the second load must then add one more request (0) and hide the intro at once.
        LogoAnim.OnAnimDone = false;
        ConsoliAds.Instance.Asked.Clear();
        GameObject intro = Intro();
        Wait(Frame);
        Assert.True(intro.activeSelf);
        GameObject.Find("Logo").GetComponent<LogoAnim>().CallAd();
        GameObject.Find("Logo").SendMessage("OnAnimEnd");
        Assert.Equal(new[] { 7, 0 }, ConsoliAds.Instance.Asked);
        Assert.False(intro.activeSelf);

        PlayerLoop.LoadScene();
        intro = Intro();
        Wait(Frame);
        Assert.Equal(new[] { 7, 0, 0 }, ConsoliAds.Instance.Asked);
        Assert.False(intro.activeSelf);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsAndFailsTheLevelOnce()
    {
        GameObject panel = Make("LevelFailPanel", Vector3.zero);
        panel.SetActive(false);
        Make("UIController", Vector3.zero).AddComponent<UIController>().levelFailPanel = panel;
        Timer timer = Make("Timer", Vector3.zero).AddComponent<Timer>();
        timer.timerText = timer.gameObject.AddComponent<Text>();
        // After one quarter-second frame, 126 s leaves 125.75 s, which must read 02:05 in minutes
        // and whole seconds.
        timer.Level_clockTime = 126;
        timer.allowTimer = true;
        Wait(Frame);
        Assert.Equal("02:05", timer.timerText.text);
        Assert.False(panel.activeSelf);

        // From 1.2 s, one frame must raise the fail panel; once it is hidden, a further second
        // must not raise it again.
        timer.Level_clockTime = 1.2f;
        Wait(Frame);
        Assert.True(panel.activeSelf);
        panel.SetActive(false);
        Wait(1);
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ClockCountsWholeSecondsWithoutDriftUpToTenMinutes()
    {
        GameObject clock = Make("Clock", Vector3.zero);
        Text text = clock.AddComponent<Text>();
        clock.AddComponent<Timer2>();
        // 0.3125 is exact in binary, so 32 frames sum to exactly 10 s and 1920 frames to 600 s;
        // any drift the test sees comes from the clock itself.
        PlayerLoop.Run(10, 0.3125f);
        Assert.Equal("00:10", text.text);
        PlayerLoop.Run(590, 0.3125f);
        Assert.Equal("10:00", text.text);
    }
}
