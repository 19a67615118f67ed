// The host's part: builds the two scenes that the scripts load by name, as the engine would from
// scene files, and registers them with the stand-in's scene table.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // At 600 wide the middle is x 300, so the tests' touches at 100 and 599 fall on either
        // side of it.
        Screen.width = 600;
        // Engine.Step calls the builder for a pending name after clearing all objects and
        // repeating invokes, so each load starts from an empty scene.
        Engine.scenes["menuGame"] = BuildMenu;
        Engine.scenes["scene1"] = BuildLevel;
    }

    static void BuildMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.creditsPanel = Hidden("CreditsPanel");
        menu.ScorePanel = Hidden("ScorePanel");
        menu.SettingsPanel = Hidden("SettingsPanel");
        // Each scene gets its own AudioManager; in the menu its highScore text lives on the hidden
        // ScorePanel, so that text is found only while the panel is open.
        menu.Am = AddShared(menu.ScorePanel, menu.SettingsPanel);
    }

    static void BuildLevel()
    {
        var track = Add<TrackMove>("Track");
        track.speed = 1;
        // The track's scrolling is read from this Renderer's material.mainTextureOffset.
        track.gameObject.AddComponent<Renderer>();

        var ui = Add<UIManager>("UIManager");
        ui.scoreText = Add<Text>("Score");
        ui.highScoreText = Add<Text>("Best");
        ui.StagesText = Hidden("Stage");
        // The stage Text sits on the hidden Stage object, so it only shows up once the banner is
        // activated.
        ui.stageText = ui.StagesText.AddComponent<Text>();
        ui.gameOverPanel = Hidden("GameOverPanel");
        ui.scoreGameOverText = ui.gameOverPanel.AddComponent<Text>();
        ui.PausePanel = Hidden("PausePanel");
        ui.SettingsPanelLevel1 = Hidden("SettingsPanel");
        ui.Am = AddShared(ui.PausePanel, ui.SettingsPanelLevel1);

        var car = Add<CarController>("Car", -3.5f);
        car.carSpeed = 5;
        car.uiInstanciate = ui;
        // The car shares the UI's AudioManager, so crash and engine sounds play on the same
        // sources the UI stops and starts.
        car.Am = ui.Am;
        // The engine moves a Rigidbody2D's object by its velocity in each step, and the 1 × 2 box
        // is what enemies collide with.
        car.gameObject.AddComponent<Rigidbody2D>();
        car.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);

        var spawner = Add<CarSpawner>("CarSpawner", 6);
        spawner.delayTimer = 1;
        // The six prefabs stay inactive, so they neither update nor collide; their Instantiate
        // copies come out active.
        spawner.cars = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            var enemy = spawner.cars[i] = Hidden("EnemyCar" + i);
            enemy.tag = "EnemyCar";
            // A 180° turn reverses Translate: the angle is π, so (0, 1) becomes roughly (0, −1)
            // and the enemy's forward is down the screen.
            enemy.transform.rotation = Quaternion.Euler(0, 0, 180);
            enemy.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            enemy.AddComponent<EnemyCarMove>();
        }
        // At y −7 the 10-wide box lies below the car at −3.5 and spans the road, so cars driving
        // down reach it.
        Add<DestroyerEnemy>("DestroyerEnemy", -7).gameObject.AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
    }

    // What both scenes have: the camera, the volume slider and the sounds.
    static AudioManager AddShared(GameObject highScorePanel, GameObject settingsPanel)
    {
        Add<screenAdjust>("Main Camera").gameObject.AddComponent<Camera>();
        Add<SoundsVolumes>("SoundsVolumes").Volume = settingsPanel.AddComponent<Slider>();
        var am = Add<AudioManager>("AudioManager");
        am.highScore = highScorePanel.AddComponent<Text>();
        am.CarSound = Add<AudioSource>("CarSound");
        am.CarCrash = Add<AudioSource>("CarCrash");
        am.GameSound = Add<AudioSource>("GameSound");
        am.Clicks = Add<AudioSource>("Clicks");
        return am;
    }

    /// <summary>
    /// The Transform stays first among the object's components, which Instantiate relies on when it
    /// skips it.
    /// </summary>
    static T Add<T>(string name, float y = 0) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(0, y, 0);
        return gameObject.AddComponent<T>();
    }

    // Closed panels, the stage banner and the prefabs.
    static GameObject Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
