/*
 * Each test checks the splash, title menu, level map and story screens through Play's commands and
 * printed lines. Most tests begin with Menu, a fresh start that waits two seconds past the splash
 * into scene 1. Saved prefs lines decide which level buttons show and how. One test runs the
 * program as a separate process so that it writes PlayerPrefs.txt in a folder of its own.
 * Lightning timing is checked by polling in 0.02 s steps.
 */
using System.IO;
using Xunit;

/// <summary>Splash, main menu, saved progress and story screens.</summary>
public class MenuTests : Play
{
    [Fact]
    public void SplashLoadsTheMenuAfterItsWait()
    {
        // After 1 s only the splash, scene 0, has been printed; a run that waits 2 s ends having
        // loaded scene 1.
        Program.Run(new StringReader("wait 1"), printed);
        Assert.Equal("scene 0\n", Printed);
        Program.Run(new StringReader("wait 2"), printed);
        Assert.EndsWith("scene 0\nscene 1\n", Printed);
    }

    [Fact]
    public void FirstStartSavesTheStartingValuesAndLaterStartsLoadTheSave()
    {
        // The program writes PlayerPrefs.txt in its working folder, so a temporary folder keeps
        // this run apart from the others.
        string folder = Directory.CreateTempSubdirectory().FullName;
        RunAlone(folder, "wait 2\n");
        string saved = File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
        // A first start saves the starting values, from SAVE=1 and p0.1=1 through music=0.
        Assert.StartsWith("SAVE=1\np0.1=1\npt0.1=0\np0.2=0\n", saved);
        Assert.EndsWith("p3.8=0\npt3.8=0\nmusic=0\n", saved);
        // Editing p0.2 to 1 before a second start proves the save is loaded: level 2's button then
        // shows.
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), saved.Replace("p0.2=0", "p0.2=1"));
        string shown = RunAlone(folder, "wait 2\ntap GUIButton_startTheGame\nshow GUIButton_lvl_02\n");
        Assert.Contains("GUIButton_lvl_02: active True", shown);
        Assert.Contains("renderer on", shown);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void MusicButtonTogglesTheMusicAndItIsRestoredOnTheNextStart()
    {
        Menu();
        Do("tap GUIButton_musicOnOff");
        Assert.Contains("text music#off", Show("GUIButton_musicOnOff"));
        Assert.Contains("playing False", Show("inGameMusic"));
        Assert.Contains("music=1", Saved);
        // A second Menu is a fresh start, so the music stays off only because music=1 was saved.
        Menu();
        Assert.Contains("text music#off", Show("GUIButton_musicOnOff"));
        Do("tap GUIButton_musicOnOff");
        Assert.Contains("text music#on", Show("GUIButton_musicOnOff"));
        Assert.Contains("playing True", Show("inGameMusic"));
    }

    [Fact]
    public void StartTheGameShowsTheLevelsByProgressAndStopsTheLightning()
    {
        Save("SAVE=1", "p0.1=2", "p0.2=1", "pt0.2=3", "p0.3=1");
        Menu();
        // Sixteen seconds is past the first lightning window of 12–15 s, so no snd_lighting shows
        // that opening the map stops it.
        Do("tap GUIButton_startTheGame", "wait 16");
        Assert.Contains("active False", Show("titleCamera"));
        Assert.Contains("active True", Show("planetCamera"));
        // With this save, levels 1 and 2 show as opened, level 3 as ready, level 4 is hidden, and
        // the back arrow is off on the first planet.
        Assert.Contains("texture level_opened", Show("GUIButton_lvl_01"));
        Assert.Contains("texture level_opened", Show("GUIButton_lvl_02"));
        Assert.Contains("renderer on", Show("GUIButton_lvl_03"));
        Assert.Contains("texture level_ready", Show("GUIButton_lvl_03"));
        Assert.Contains("renderer off", Show("GUIButton_lvl_04"));
        Assert.Contains("active False", Show("GUIButton_arrowBack"));
        Assert.DoesNotContain("snd_lighting", Printed);
    }

    [Fact]
    public void ArrowsMoveAlongThePlanetsAndStartShowsOnReadyOnes()
    {
        Save("SAVE=1", "p0.1=1", "p1.1=1");
        Menu();
        // Each forward step moves the planet camera 30 along x; start shows where a level is
        // ready, so it shows here for planet 1 but not for the planet after it.
        Do("tap GUIButton_startTheGame", "tap GUIButton_arrowForward");
        Assert.Contains("position (30.00, 100.00", Show("planetCamera"));
        Assert.Contains("renderer on", Show("GUIButton_startLvl"));
        Assert.Contains("active True", Show("GUIButton_arrowBack"));
        Do("tap GUIButton_arrowForward");
        Assert.Contains("renderer off", Show("GUIButton_startLvl"));
        // After three steps the forward arrow hides, and three steps back return to x 0 with the
        // back arrow hidden.
        Do("tap GUIButton_arrowForward");
        Assert.Contains("active False", Show("GUIButton_arrowForward"));
        Do("tap GUIButton_arrowBack", "tap GUIButton_arrowBack", "tap GUIButton_arrowBack");
        Assert.Contains("position (0.00, 100.00", Show("planetCamera"));
        Assert.Contains("active False", Show("GUIButton_arrowBack"));
        Assert.Contains("renderer on", Show("GUIButton_startLvl"));
    }

    [Fact]
    public void TappedLevelPulsesAloneAndStartLoadsItsScene()
    {
        Save("SAVE=1", "p0.1=2", "p0.2=1");
        Menu();
        // After 0.5 s level 1's shown line is unchanged while level 2's has changed, so only the
        // last tapped level pulses.
        Do("tap GUIButton_startTheGame", "tap GUIButton_lvl_01", "tap GUIButton_lvl_02");
        string first = Show("GUIButton_lvl_01"), second = Show("GUIButton_lvl_02");
        Do("wait 0.5");
        Assert.Equal(first, Show("GUIButton_lvl_01"));
        Assert.NotEqual(second, Show("GUIButton_lvl_02"));
        // Level 2 loads as scene 3, one past level 1's scene 2.
        Do("tap GUIButton_startLvl");
        Assert.EndsWith("scene 3\n", Printed);
    }

    [Fact]
    public void BackToTheTitleAndExitQuits()
    {
        Menu();
        Do("tap GUIButton_startTheGame", "tap GUIButton_exitToMainMenu");
        Assert.Contains("active True", Show("titleCamera"));
        Assert.Contains("active False", Show("planetCamera"));
        // Exit prints the click sound and quit; the show after it adds nothing, so Printed ends
        // with quit.
        Program.Run(new StringReader("wait 2\ntap GUIButton_exit\nshow GUIButton_exit"), printed);
        Assert.EndsWith("scene 1\nsound clickSound\nquit\n", Printed);
    }

    [Fact]
    public void LightningFlashesAfterTwelveToFifteenSecondsThenEveryEightToTwelve()
    {
        Menu();
        string planet = Show("planet");
        Do("wait 11.5");
        Assert.DoesNotContain("snd_lighting", Printed);
        // The first flash is polled for up to 4 s (200 steps of 0.02 s) after 11.5 s.
        for (int i = 0; i < 200 && Count("sound snd_lighting") == 0; i++)
            Do("wait 0.02");
        // The flash lasts under 0.62 s, and afterwards the scene is dark: black background,
        // planet_dark texture and a white exit button.
        Assert.Contains("active True", Show("lightings"));
        Do("wait 0.62");
        Assert.Contains("active False", Show("lightings"));
        Assert.Contains("background RGBA(0.000, 0.000, 0.000, 1.000)", Show("titleCamera"));
        Assert.Contains("texture planet_dark", Show("planet"));
        Assert.Contains("renderer on RGBA(1.000, 1.000, 1.000, 1.000)", Show("GUIButton_exit"));
        Assert.NotEqual(planet, Show("planet"));
        // After 7.92 s (0.62 + 7.3) it is still under the 8 s minimum gap, so there is no flash;
        // by 12.92 s a second one has come and light colors return.
        Do("wait 7.3");
        Assert.Equal(1, Count("sound snd_lighting"));
        Do("wait 5");
        Assert.Equal(2, Count("sound snd_lighting"));
        Assert.Contains("background RGBA(1.000, 1.000, 1.000, 1.000)", Show("titleCamera"));
        Assert.Contains("renderer on RGBA(0.000, 0.000, 0.000, 1.000)", Show("GUIButton_exit"));
    }

    [Fact]
    public void StoryButtonsStepThroughThePagesAndBackToTheMenu()
    {
        // Scene 14 holds the story; next and back switch between its cameras, and menu loads scene
        // 1.
        Start(14);
        Do("tap GUIButton_next");
        Assert.Contains("active True", Show("storyCamera1"));
        Assert.Contains("active False", Show("storyCamera0"));
        Do("tap GUIButton_back");
        Assert.Contains("active True", Show("storyCamera0"));
        Do("tap GUIButton_menu");
        Assert.EndsWith("scene 1\n", Printed);
    }
}
