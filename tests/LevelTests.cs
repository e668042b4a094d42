/*
 * Each test drives a runner level only through Play's text commands (waits, taps, tilts and keys),
 * then checks the printed sound lines, the last shown line for an object, and the prefs file. Most
 * tests begin with Running, which loads scene 2 and waits out the loading screen and countdown, so
 * their timings count from the moment the hero starts to run. Asking captures the yes/no rule the
 * pause and win menus share.
 */
using UnityEngine;
using Xunit;

/// <summary>Runner levels: start, run, jump, coins, checkpoints, deaths, finish, pause and win menus.</summary>
public class LevelTests : Play
{
    [Fact]
    public void LevelIgnoresTapsWhileLoadingThenCountsDownAndTheHeroRuns()
    {
        // music=1 makes the level start with its music off, as the button text and inGameMusic
        // confirm.
        Save("SAVE=1", "p0.1=1", "music=1");
        Start(2);
        // A tap one second in falls inside the loading screen, so it must give no click sound.
        Do("wait 1", "tap Player");
        Assert.DoesNotContain("snd_click", Printed);
        Assert.Contains("active True", Show("loadingCamera"));
        Assert.Contains("text music#off", Show("GUIButton_musicOnOff"));
        Assert.Contains("playing False", Show("inGameMusic"));
        // At 1.6 s, the same wait Running uses, the tap starts the countdown from 3 on the game
        // camera.
        Do("wait 0.6", "tap Player");
        Assert.Contains("text 3", Show("GUIText_tapToStart"));
        Assert.Contains("active True", Show("gameCamera"));
        // 3.02 s of countdown gives three clicks, one per number, and then hides the countdown
        // text.
        Do("wait 3.02");
        Assert.Equal(3, Count("sound snd_click"));
        Assert.Contains("active False", Show("GUIText_tapToStart"));
        string mesh = Show("playerMesh");
        Do("wait 0.7");
        // After 0.7 s the hero is at x 0.6–0.8, and one second later at 2.5–2.9, so it covers
        // about 1.7–2.3 per second.
        Assert.InRange(At("Player").x, 0.6f, 0.8f);
        Assert.NotEqual(mesh, Show("playerMesh"));
        Do("wait 1");
        Assert.InRange(At("Player").x, 2.5f, 2.9f);
    }

    [Fact]
    public void TapJumpsOncePerReload()
    {
        Running();
        // A second tap right after the first adds no jump; only after 0.8 s does a tap jump again,
        // and Show reports two forces, one per jump.
        Do("tap Player", "tap Player");
        Assert.Equal(1, Count("sound snd_jump"));
        Do("wait 0.8", "tap Player");
        Assert.Equal(2, Count("sound snd_jump"));
        Assert.Contains("forces 2", Show("Player"));
    }

    [Fact]
    public void BlockedHeroStandsStillForASecondThenRunsAgain()
    {
        Running();
        Do("wait 1");
        Transform hero = GameObject.Find("Player").transform;
        js_player player = hero.GetComponent<js_player>();
        Vector3 wall = hero.position;
        // The hero is put back at the same spot every 0.02 s until its speed drops to 0, for at
        // most 100 steps (2 s).
        for (int i = 0; i < 100 && player.speed != 0; i++)
        {
            hero.position = wall;
            Do("wait 0.02");
        }
        Assert.Equal(0, player.speed);
        // It stays at the wall's x for 0.9 s and has moved on by 1.1 s, which bounds the
        // standstill near one second.
        Do("wait 0.9");
        Assert.Equal(wall.x, hero.position.x);
        Do("wait 0.2");
        Assert.True(hero.position.x > wall.x);
    }

    [Fact]
    public void CoinsCountAndLeaveTheLevel()
    {
        Running();
        // Show prints "no coin1" once coin1 is gone, so this checks both the counter and the
        // coin's removal.
        Do("wait 2.5");
        Assert.Contains("text 3", Show("coin_counter"));
        Assert.Equal("no coin1", Show("coin1"));
    }

    [Fact]
    public void CheckpointTurnsYellowAndTheHeroRespawnsThere()
    {
        Running();
        // By 4 s the checkpoint has sounded once and turned yellow.
        Do("wait 4");
        Assert.Equal(1, Count("sound snd_checkpoint"));
        Assert.Contains(Color.yellow.ToString(), Show("checkpoint"));
        // The loop waits up to 10 s (500 steps) for heart2 to vanish, that is, for a life to be
        // lost; the hero then stands at the checkpoint, (7, 0, 0).
        for (int i = 0; i < 500 && GameObject.Find("heart2") != null; i++)
            Do("wait 0.02");
        Assert.Equal(new Vector3(7, 0, 0).ToString(), At("Player").ToString());
    }

    [Fact]
    public void DangerTakesALifeEachTimeAndTheThirdShowsTheLoseMenu()
    {
        Running();
        // At 9.5 s the first hit has played snd_hit and snd_noMoreLives once each and hidden
        // heart2 only.
        Do("wait 9.5");
        Assert.Equal(1, Count("sound snd_hit"));
        Assert.Equal(1, Count("sound snd_noMoreLives"));
        Assert.Contains("active False", Show("heart2"));
        Assert.Contains("active True", Show("heart1"));
        // Twenty seconds later three hits have taken every heart, and the lose menu is shown with
        // the camera moved to (-50, 50).
        Do("wait 20");
        Assert.Equal(3, Count("sound snd_hit"));
        Assert.Contains("active False", Show("heart0"));
        Assert.Contains("active True", Show("LoseMenu"));
        Assert.Contains("position (-50.00, 50.00", Show("gameCamera"));
    }

    [Fact]
    public void FinishShowsTheWinMenuAndOpensTheNextLevel()
    {
        Running();
        // Tilting right and running 22 s reaches the finish.
        Do("tilt 1 0", "wait 22");
        Assert.Equal(1, Count("sound snd_lvlComplited"));
        Assert.Contains(Color.yellow.ToString(), Show("Finish"));
        Assert.Contains("active False", Show("inGameMusic"));
        Assert.Contains("active True", Show("WinMenu"));
        Assert.Contains("position (0.00, 50.00", Show("gameCamera"));
        // Finishing level 1 saves p0.2=1 and its three coins as pt0.1=3.
        Assert.Contains("p0.2=1\n", Saved);
        Assert.Contains("pt0.1=3\n", Saved);
        // Leaving by the confirmed exit and opening the map shows the level 2 button that the save
        // unlocked.
        Do("tap GUIButton_exitToMap (inGameWinMenu)", "tap GUIButton_yes (inGameWinMenu)", "wait 0.1", "tap GUIButton_startTheGame");
        Assert.Contains("renderer on", Show("GUIButton_lvl_02"));
    }

    /// <summary>
    /// Scene 5 with p0.4 saved opens p1.1; scene 30 with p3.8 saved prints Gameover; scene 2 with
    /// five coins saved keeps pt0.1=5 over the run's three. The expected text may be printed or
    /// saved, so both are searched.
    /// </summary>
    [Theory]
    [InlineData(5, "p0.4=1", "p1.1=1\n")]
    [InlineData(30, "p3.8=1", "Gameover\n")]
    [InlineData(2, "pt0.1=5", "pt0.1=5\n")]
    public void FinishOpensTheNextPlanetAfterTheLastLevelAndKeepsTheBestCoins(int scene, string saved, string expected)
    {
        Save("SAVE=1", saved);
        Running(scene);
        Do("tilt 1 0", "wait 22");
        Assert.Contains(expected, Printed + Saved);
    }

    [Fact]
    public void EscapePausesAndTheMenuConfirmsRestartAndExit()
    {
        Running();
        // Escape shows the pause menu and moves the camera to (50, 50).
        Do("key escape", "wait 0.1");
        Assert.Contains("active True", Show("PauseMenu"));
        Assert.Contains("position (50.00, 50.00", Show("gameCamera"));
        float x = At("Player").x;
        // The hero's x is unchanged after a second paused, and tapping restart only asks yes or
        // no.
        Do("wait 1", "tap GUIButton_restartLvl (inGameMenu)");
        Assert.Equal(x, At("Player").x);
        Asking("inGameMenu", true);
        // "no" cancels restart, exit asks again, and tapping the background cancels that question
        // too.
        Do("tap GUIButton_no (inGameMenu)", "tap GUIButton_exitToMap (inGameMenu)", "tap background");
        Asking("inGameMenu", false);
        Assert.Contains("active True", Show("GUIButton_restartLvl (inGameMenu)"));
        Do("tap GUIButton_musicOnOff");
        Assert.Contains("text music#off", Show("GUIButton_musicOnOff"));
        Assert.Contains("playing False", Show("inGameMusic"));
        Assert.Contains("music=1", Saved);
        // A second escape closes the menu, and the hero moves on within 0.5 s.
        Do("key escape", "wait 0.5");
        Assert.Contains("active False", Show("PauseMenu"));
        Assert.True(At("Player").x > x);
        // Confirmed restart reloads scene 2; a confirmed exit after the next countdown loads scene
        // 1.
        Do("key escape", "wait 0.1", "tap GUIButton_restartLvl (inGameMenu)", "tap GUIButton_yes (inGameMenu)");
        Assert.EndsWith("scene 2\n", Printed);
        Do("wait 1.6", "tap Player", "wait 3.02", "key escape", "wait 0.1", "tap GUIButton_exitToMap (inGameMenu)", "tap GUIButton_yes (inGameMenu)");
        Assert.EndsWith("scene 1\n", Printed);
    }

    /// <summary>While the menu asks yes or no, its exit button, not the one confirmed, hides.</summary>
    void Asking(string menu, bool asking)
    {
        // Show prints active as True or False, so the flag is formatted to match; the exit button
        // shows the opposite of the yes/no group.
        Assert.Contains("active " + asking, Show("GUIButtons_yesNo (" + menu + ")"));
        Assert.Contains("active " + !asking, Show("GUIButton_exitToMap (" + menu + ")"));
    }

    [Fact]
    public void WinMenuConfirmsTheNextLevel()
    {
        Running();
        // From the win menu, next level first asks, "no" cancels, and a confirmed yes loads scene
        // 3.
        Do("tilt 1 0", "wait 22", "tap GUIButton_nextLvl (inGameWinMenu)");
        Asking("inGameWinMenu", true);
        Do("tap GUIButton_no (inGameWinMenu)");
        Asking("inGameWinMenu", false);
        Do("tap GUIButton_nextLvl (inGameWinMenu)", "tap GUIButton_yes (inGameWinMenu)");
        Assert.EndsWith("scene 3\n", Printed);
    }
}
