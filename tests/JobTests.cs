// A test for each job the scripts offer, run one at a time: the engine's state is static.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds the class anew for each test, so this constructor restores the scene table, an
/// empty prefs file and running time before every test.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Single throws unless exactly one active object has the component.
    /// </summary>
    static T Find<T>() => FindObjectsOfType<T>().Single();

    /// <summary>
    /// One frame is enough because a pending load is carried out at the start of Engine.Step.
    /// </summary>
    static void Load(string scene)
    {
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
        Program.Run(0.02f);
    }

    // scene1 with its spawner off, or 1.1 s into traffic: one enemy car.
    static UIManager Level(bool traffic = false)
    {
        Load("scene1");
        // With traffic off, the spawner is switched off and Run(0) does zero frames.
        Find<CarSpawner>().gameObject.SetActive(traffic);
        // With traffic on, the first spawn falls within 1.1 s while the delay is still 1.
        Program.Run(traffic ? 1.1f : 0);
        return Find<UIManager>();
    }

    [Fact]
    public void MenuButtonsOpenTheirPanelsAndBackClosesAll()
    {
        Load("menuGame");
        var menu = Find<MainMenu>();
        menu.ScoreButton();
        menu.SettingsButton();
        Assert.False(menu.creditsPanel.activeSelf);
        menu.CreditsButton();
        // All three are open at once: opening one panel leaves the others as they were.
        Assert.True(menu.ScorePanel.activeSelf && menu.SettingsPanel.activeSelf && menu.creditsPanel.activeSelf);
        menu.BackButton();
        Assert.False(menu.ScorePanel.activeSelf || menu.SettingsPanel.activeSelf || menu.creditsPanel.activeSelf);
    }

    [Fact]
    public void PlayStartsARunWithTimeRunningAfterAPausedGame()
    {
        var ui = Level();
        ui.Pause();
        ui.Menu();
        // Menu only queues the load, so a frame is needed before MainMenu exists.
        Program.Run(0.02f);
        Find<MainMenu>().Play();
        Program.Run(0.02f);
        Assert.Equal("scene1", Engine.scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MenuShowsTheSavedBestScore()
    {
        Load("menuGame");
        Assert.Equal(" 0", Find<AudioManager>().highScore.text);
        PlayerPrefs.SetInt("HighScore", 42);
        Load("menuGame");
        Assert.Equal(" 42", Find<AudioManager>().highScore.text);
    }

    [Fact]
    public void VolumeSliderSetsTheVolumeAndItComesBack()
    {
        Load("menuGame");
        Assert.Equal(1, AudioListener.volume);
        Find<SoundsVolumes>().Volume.value = 0.3f;
        Program.Run(0.02f);
        Assert.Equal(0.3f, AudioListener.volume);
        // Resetting the listener means the 0.3 read after the reload must come from the saved
        // setting.
        AudioListener.volume = 1;
        Load("scene1");
        Assert.Equal(0.3f, Find<SoundsVolumes>().Volume.value);
    }

    [Fact]
    public void TouchOnEitherHalfSteersLiftingStopsAndTheCarStaysOnTheRoad()
    {
        var am = Level().Am;
        Assert.True(am.GameSound.isPlaying && am.CarSound.isPlaying);
        var car = Find<CarController>().transform;
        // x 300 is exactly the middle of the 600-wide screen, so the car does not move.
        Program.Run(0.2f, 300);
        Assert.Equal(0, car.position.x);
        // The touch's first frame sets the velocity; the nine after it move the car.
        Program.Run(0.2f, 100);
        // 9 frames × 0.02 s × carSpeed 5 = 0.9 to the left.
        Assert.Equal(-0.9f, car.position.x, 3);
        Program.Run(0.2f);
        // Going from −0.9 to −1 is one more frame at 5 units per second; after that the lift has
        // stopped the car.
        Assert.Equal(-1, car.position.x, 3);
        Program.Run(1, 599);
        // Holding right for 1 s would go 5 units, but the car stops at 2.1, and at −2.1 going
        // left.
        Assert.Equal(2.1f, car.position.x);
        Program.Run(2, 0);
        Assert.Equal(-2.1f, car.position.x);
    }

    [Fact]
    public void EnemyCarHittingThePlayerEndsTheGame()
    {
        var ui = Level(traffic: true);
        // The car is placed in the enemy's lane at its own height, so the enemy driving down hits
        // it.
        Find<CarController>().transform.position = new Vector3(Find<EnemyCarMove>().transform.position.x, -3.5f, 0);
        Program.Run(2);
        Assert.Empty(FindObjectsOfType<CarController>());
        Assert.True(ui.gameOverPanel.activeSelf && ui.Am.CarCrash.isPlaying && !ui.Am.CarSound.isPlaying);
    }

    [Fact]
    public void SpawnerSendsOneOfSixCarsAfterItsShrinkingDelay()
    {
        Load("scene1");
        var spawner = Find<CarSpawner>();
        Program.Run(1.1f);
        var enemy = Find<EnemyCarMove>().gameObject;
        // Names are compared because copies keep their prefab's name.
        Assert.Contains(spawner.cars, car => car.name == enemy.name);
        Assert.InRange(enemy.transform.position.x, -2.2f, 2.2f);
        Assert.InRange(enemy.transform.position.y, 5, 6);
        Assert.Equal(0.92f, spawner.delayTimer, 3);
        // The seventh spawn, at about 5.3 s, would leave 0.44.
        Program.Run(4.9f);
        // By 6 s seven spawns have passed and the delay stops at 0.5, not 0.44.
        Assert.Equal(0.5f, spawner.delayTimer);
    }

    [Fact]
    public void EnemyCarsDriveDownTheRoad()
    {
        Level(traffic: true);
        var enemy = Find<EnemyCarMove>().transform;
        var start = enemy.position;
        Program.Run(0.2f);
        Assert.Equal(start.x, enemy.position.x, 3);
        // 10 frames move the enemy down by 1, which is 5 units per second straight down.
        Assert.Equal(start.y - 1, enemy.position.y, 3);
    }

    [Fact]
    public void DestroyerRemovesEnemyCarsOnly()
    {
        Level(traffic: true);
        Find<CarSpawner>().gameObject.SetActive(false);
        float x = Find<EnemyCarMove>().transform.position.x;
        // The player sits on the destroyer's line in the lane away from the enemy, so only the
        // enemy can reach the destroyer's box.
        Find<CarController>().transform.position = new Vector3(x > 0 ? -2 : 2, -7, 0);
        Program.Run(3);
        Assert.Empty(FindObjectsOfType<EnemyCarMove>());
        Assert.Single(FindObjectsOfType<CarController>());
    }

    [Fact]
    public void RoadScrollsFasterEvery15SecondsUpTo2()
    {
        Level();
        var track = Find<TrackMove>();
        Program.Run(15.1f);
        Assert.Equal(1.2f, track.speed, 3);
        Assert.Equal(15.148f, track.GetComponent<Renderer>().material.mainTextureOffset.y, 3);
        Program.Run(75);
        // Steps of 0.2 reach 2 at 75 s; by 90 s another step would pass 2, so the speed is held
        // there.
        Assert.Equal(2f, track.speed);
    }

    [Fact]
    public void ScoreCountsEveryHalfSecondShowsStage1SavesTheBestAndFreezesAfterGameOver()
    {
        var ui = Level();
        Program.Run(12.9f);
        Assert.Equal(24, ui.score);
        Program.Run(0.2f);
        Assert.Equal(new[] { " 25", " 25", " 25" }, new[] { ui.scoreText.text, ui.scoreGameOverText.text, ui.highScoreText.text });
        Assert.Equal(25, PlayerPrefs.GetInt("HighScore"));
        Assert.True(ui.StagesText.activeSelf);
        Assert.Equal("Stage 1", ui.stageText.text);
        Program.Run(1.5f);
        Assert.False(ui.StagesText.activeSelf);
        ui.GameOver();
        Program.Run(2);
        // 1.5 s after 25 adds three half-second points to reach 28; the 2 s after GameOver add
        // none.
        Assert.Equal(28, ui.score);
    }

    [Fact]
    public void PauseStopsTimeScoringAndEngineAndResumes()
    {
        var ui = Level();
        Program.Run(1.1f);
        ui.Pause();
        Assert.True(Time.timeScale == 0 && ui.PausePanel.activeSelf && ui.Am.Clicks.isPlaying && !ui.Am.CarSound.isPlaying);
        ui.Am.Clicks.Stop();
        Program.Run(2);
        // Paused frames have deltaTime 0, so the clock stops and the repeating score call never
        // comes due.
        Assert.Equal(1, ui.score);
        ui.Pause();
        Assert.True(Time.timeScale == 1 && !ui.PausePanel.activeSelf && ui.Am.Clicks.isPlaying && ui.Am.CarSound.isPlaying);
    }

    [Fact]
    public void GameOverButtonsLoadTheirScenesWithAClick()
    {
        foreach (var press in new System.Action<UIManager>[] { manager => manager.Play(), manager => manager.Replay() })
        {
            var old = Level();
            // Time is stopped as after a game over; a step with deltaTime 0 still loads the
            // pending scene.
            Time.timeScale = 0;
            press(old);
            Assert.True(old.Am.Clicks.isPlaying);
            Program.Run(0.02f);
            Assert.NotSame(old, Find<UIManager>());
            Assert.Equal(1, Time.timeScale);
        }
        var ui = Find<UIManager>();
        ui.Menu();
        Assert.True(ui.Am.Clicks.isPlaying && !ui.Am.CarSound.isPlaying);
        Program.Run(0.02f);
        Assert.Equal("menuGame", Engine.scene);
    }

    [Fact]
    public void InGameSettingsOpenAndCloseWithAClick()
    {
        var ui = Level();
        ui.SettingsButton();
        Assert.True(ui.SettingsPanelLevel1.activeSelf && ui.Am.Clicks.isPlaying);
        ui.Am.Clicks.Stop();
        ui.BackBuuton();
        Assert.True(!ui.SettingsPanelLevel1.activeSelf && ui.Am.Clicks.isPlaying);
    }

    [Fact]
    public void CameraAspectIsSetTo06()
    {
        Level();
        // The stub's camera starts at 0, so 0.6 must be set by the scripts during the load.
        Assert.Equal(0.6f, Camera.main.aspect);
    }
}
