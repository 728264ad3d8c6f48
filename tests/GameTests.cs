using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on the engine stand-in, one at a time from a reset engine.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test and clears
    /// what the previous test left in the static engine state.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Scenes.Fill();
    }

    /// <summary>
    /// Looks the player up by path on every read, so after Engine.Load it returns the newly loaded
    /// scene's player rather than a stale one.
    /// </summary>
    static PlayerMovement Inner => GameObject.Find("Player/Inner_Female").GetComponent<PlayerMovement>();
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// A press frame followed by a release frame, so one Tap is a complete touch whose start and
    /// end each land in a frame of their own.
    /// </summary>
    static void Tap(float x, float y)
    {
        Engine.Touch(x, y);
        Engine.Frame();
        Engine.Release();
        Engine.Frame();
    }

    /// <summary>
    /// Buttons are named as "Class.Method"; the frame after the call lets whatever the handler
    /// started take effect before the asserts.
    /// </summary>
    static void Click(string button)
    {
        Program.Click(button);
        Engine.Frame();
    }

    /// <summary>
    /// The 6000-frame cap and the final assert make a condition that never comes true fail the test
    /// instead of looping forever.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 6000 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    [Fact]
    public void MusicPlaysTheIntroOnceThenLoopsAndOneManagerLivesOn()
    {
        Engine.Load(0);
        Engine.Run(1);
        AudioSource music = Object.FindObjectOfType<AudioSource>();
        Assert.Equal("intro", music.clip.name);
        // Eight more seconds are enough for the intro to finish and the looping clip to replace
        // it.
        Engine.Run(8);
        Assert.Equal("loop", music.clip.name);
        Assert.True(music.loop);
        Click("menuManager.Level1");
        Engine.Frame();
        Assert.Equal("level1", Scene);
        // Single() fails if a second BGMManager exists after the scene change, and Assert.Same
        // checks that the menu's own source is the one still playing.
        Assert.Same(music, Object.FindObjectsOfType<BGMManager>().Single().GetComponent<AudioSource>());
        Assert.Equal("loop", music.clip.name);
    }

    [Fact]
    public void TouchInTheLeftHalfSwitchesWorldAndShowsTheEffect()
    {
        Engine.Load(1);
        Engine.Run(0.5f);
        FXChange fx = Object.FindObjectOfType<FXChange>();
        // The level opens in the red world; a tap at (100, 100), low in the left half, switches it
        // to blue.
        Assert.True(UIManager.isRed);
        Tap(100, 100);
        Assert.False(UIManager.isRed);
        Assert.Equal(1f, fx.charaOut.GetComponent<SpriteRenderer>().color.a);
        Assert.True(fx.turnBlueFX.activeSelf);
        Assert.False(fx.turnRedFX.activeSelf);
        // The blue effect is placed within half a unit behind the player's x.
        Assert.InRange(fx.turnBlueFX.transform.position.x, Inner.transform.position.x - 0.5f, Inner.transform.position.x);
        // Finish hides the effect again; the next tap switches back to red and shows the red
        // effect instead.
        Click("ColorChangeFX.Finish");
        Assert.False(fx.turnBlueFX.activeSelf);
        Tap(100, 100);
        Assert.True(UIManager.isRed);
        Assert.True(fx.turnRedFX.activeSelf);
    }

    [Fact]
    public void TheSwitchCountsOncePerTouchOnlyInItsRegionAndNotWhilePaused()
    {
        Engine.Load(1);
        Engine.Run(0.5f);
        // Holding one touch over half a second and several frames switches only once, and
        // releasing it does not switch back.
        Engine.Touch(100, 100);
        Engine.Run(0.5f);
        Assert.False(UIManager.isRed);
        Engine.Frame();
        Assert.False(UIManager.isRed);
        Engine.Release();
        Engine.Frame();
        Assert.False(UIManager.isRed);
        // Neither the right half (x 1500 of 1920) nor a point high in the left half (y 1000 of
        // 1080) switches the world.
        Tap(1500, 100);
        Tap(100, 1000);
        Assert.False(UIManager.isRed);
        // While paused, a tap in the switch region changes neither the world nor the effects.
        Click("UIManager.PauseBtn");
        Tap(100, 100);
        Assert.False(UIManager.isRed);
        Assert.False(Object.FindObjectOfType<FXChange>().turnRedFX.activeSelf);
    }

    [Fact]
    public void BlueObjectsAreSolidOnlyInTheBlueWorld()
    {
        Engine.Load(1);
        Engine.Run(0.5f);
        BLUE blue = Object.FindObjectOfType<BLUE>();
        BLUEcolor piece = Object.FindObjectOfType<BLUEcolor>();
        BLUEforTileMap tiles = Object.FindObjectOfType<BLUEforTileMap>();
        // In the red world, BLUE and BLUEforTileMap are non-solid at 0.4 alpha, while BLUEcolor is
        // the reverse: solid but fully transparent.
        Assert.False(blue.GetComponent<Collider2D>().enabled);
        Assert.Equal(0.4f, blue.GetComponent<SpriteRenderer>().color.a);
        Assert.True(piece.GetComponent<Collider2D>().enabled);
        Assert.Equal(0f, piece.GetComponent<SpriteRenderer>().color.a);
        Assert.False(tiles.GetComponent<TilemapCollider2D>().enabled);
        Assert.Equal(0.4f, tiles.GetComponent<Tilemap>().color.a);
        Tap(100, 100);
        Engine.Frame();
        Assert.True(blue.GetComponent<Collider2D>().enabled && tiles.GetComponent<TilemapCollider2D>().enabled);
        Assert.Equal(1f, blue.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, piece.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(1f, tiles.GetComponent<Tilemap>().color.a);
    }

    [Fact]
    public void ThePlayerRunsJumpsOnGroundAndDiesInTheRedWorldCountedOnce()
    {
        Engine.Load(1);
        Engine.Run(1);
        PlayerMovement inner = Inner;
        Animator anim = inner.GetComponent<Animator>();
        Assert.Equal("run", anim.state);
        float x = inner.transform.position.x;
        // A tap in the right half makes the player jump.
        Tap(1500, 500);
        Rigidbody2D body = inner.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0);
        Assert.Equal("jump", anim.state);
        Engine.Run(0.1f);
        float rising = body.velocity.y;
        // A second tap in the air must not add upward speed, so the vertical velocity stays below
        // the value sampled 0.1 s into the jump.
        Tap(1500, 500);
        Assert.True(body.velocity.y < rising);
        Assert.True(inner.transform.position.x > x + 1);

        GameObject camera = Object.FindObjectOfType<CameraShaker>().gameObject;
        // With following off, any change in camera height after death can only come from the
        // shake.
        camera.GetComponent<CameraFollow>().enabled = false;
        Vector3 still = camera.transform.position;
        // Without a switch to blue the player stays in the red world until it dies.
        RunUntil(() => inner.isDead);
        Engine.Frame();
        Assert.NotEqual(still.y, camera.transform.position.y);
        Assert.Equal("dead", anim.state);
        // The death animation is flagged done between 0.9 and 1.1 seconds after death.
        Engine.Run(0.9f);
        Assert.False(inner.isAnimDone);
        Engine.Run(0.2f);
        Assert.True(inner.isAnimDone);
        UIManager ui = UIManager.instance;
        Assert.True(ui.deadPanel.activeSelf);
        Assert.False(ui.pauseButton.activeSelf);
        Assert.False(ui.Btn_Resume.GetComponent<Button>().enabled);
        // After death, neither the pause button nor Escape opens the pause menu.
        Click("UIManager.PauseBtn");
        Engine.Press(KeyCode.Escape);
        Engine.Run(1);
        Assert.False(GameManager.instance.isPauseShow);
        // A death in a story level adds one to the story counter and leaves the endless counter at
        // zero.
        Assert.Equal(1, PlayerPrefs.GetInt("deathNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("EndLessDeathNumber"));
    }

    [Fact]
    public void AStoryLevelLaysTheRoomsWithLinksAndEndsAtTheGoal()
    {
        Engine.Load(1);
        Assert.Equal(new Vector3(0.5f, 2.5f, 0), Inner.transform.position);
        Transform map = Object.FindObjectOfType<MapGenerator>().transform;
        // Trailing digits are trimmed, so "Room3" compares as "Room". The layout has link rooms at
        // both ends and between pairs of rooms, with one link room after a single room.
        Assert.Equal(new[] { "LinkRoom", "Room", "Room", "LinkRoom", "Room", "Room", "LinkRoom", "Room", "LinkRoom" },
            Enumerable.Range(0, map.childCount).Select(i => map.GetChild(i).gameObject.name.TrimEnd("0123456".ToCharArray())));
        // Only the last link room shows its goal, which sits at x 368.
        Transform goal = map.GetChild(8).Find("Goal");
        Assert.True(goal.gameObject.activeSelf);
        Assert.Equal(368f, goal.position.x);
        Assert.False(map.GetChild(0).Find("Goal").gameObject.activeSelf);
    }

    [Fact]
    public void TheGoalSavesTheLevelAndTheButtonsLoadScenes()
    {
        Engine.Load(1);
        // One switch to blue lets the run reach the goal.
        Tap(100, 100);
        RunUntil(() => GameManager.instance.isGoalShow);
        // At the goal the player's speed is cut to 0.1, and level 1 is recorded as finished.
        Assert.Equal(0.1f, Inner.speed);
        Assert.Equal(1, PlayerPrefs.GetInt("finshLevel"));
        Assert.True(UIManager.instance.LevelComplete.activeSelf);
        Click("UIManager.PauseBtn");
        Assert.False(GameManager.instance.isPauseShow);
        // The clicks follow one another without a reload, so after the first one each button runs
        // in the scene the previous one loaded.
        foreach ((string button, string scene) in new[] { ("NextLevel", "level2"), ("NewGame", "level2"), ("Level5", "level5"),
            ("NewGameForEndless", "endless1") })
        {
            Click("GameManager." + button);
            Assert.Equal(scene, Scene);
        }
        Click("GameManager.MainMenu");
        // Main Menu loads the menu after a delay of between 0.9 and 1.1 seconds.
        Engine.Run(0.9f);
        Assert.Equal("endless1", Scene);
        Engine.Run(0.2f);
        Assert.Equal("menu", Scene);
        Engine.Load(1);
        Click("GameManager.QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AnEarlierGoalNeverLowersTheFinishedLevel()
    {
        // Finishing level 1 with level 3 already saved leaves 3, so the saved value only rises.
        PlayerPrefs.SetInt("finshLevel", 3);
        Engine.Load(1);
        Tap(100, 100);
        RunUntil(() => GameManager.instance.isGoalShow);
        Assert.Equal(3, PlayerPrefs.GetInt("finshLevel"));
    }

    [Fact]
    public void TheFinalGoalStopsThePlayerAndShowsTheStoryDeaths()
    {
        PlayerPrefs.SetInt("deathNumber", 4);
        Engine.Load(8);
        Tap(100, 100);
        Goal1 goal = Object.FindObjectsOfType<Goal1>().Single();
        RunUntil(() => goal.showLevel.activeSelf);
        PlayerMovement inner = Inner;
        Assert.Equal(0, inner.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal("idle", inner.GetComponent<Animator>().state);
        Assert.False(inner.enabled || inner.GetComponent<PlayerAnimation>().enabled);
        Assert.True(goal.Boy.activeSelf);
        // The text shows the story death count of 4 set above.
        Assert.Contains(">4<", goal.tips.text);
        Assert.False(goal.pauseButton.activeSelf);
        Assert.Equal(8, PlayerPrefs.GetInt("finshLevel"));
        Assert.False(goal.keepOn.activeSelf);
        // The keep-on control appears about a second after the final goal panel.
        Engine.Run(1.05f);
        Assert.True(goal.keepOn.activeSelf);
    }

    [Fact]
    public void ThePauseMenuOpensAfterItsAnimationAndShowsLevelAndStaffViews()
    {
        Engine.Load(1);
        Engine.Run(0.5f);
        UIManager ui = UIManager.instance;
        Image menu = ui.PauseMenu.GetComponent<Image>();
        Click("UIManager.PauseBtn");
        Assert.True(GameManager.instance.isPauseShow);
        // The pause panel appears between 0.15 and 0.25 seconds after the click, and time stops
        // only then.
        Engine.Run(0.15f);
        Assert.False(ui.PausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.1f);
        Assert.True(ui.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Click("UIManager.ChooseLevel");
        // The level view first shows the loading sprite, then the blank menu sprite 0.1 seconds
        // later, with the pause panel hidden.
        Assert.Equal("Menu_Loading", menu.overrideSprite.name);
        Engine.Run(0.1f);
        Assert.Equal("Menu_Space", menu.overrideSprite.name);
        Assert.False(ui.PausePanel.activeSelf);
        Click("UIManager.StaffBtn");
        Engine.Run(0.1f);
        Assert.Equal("Menu_StaffName", menu.overrideSprite.name);
        Assert.True(ui.StaffPanel.activeSelf);
        Click("UIManager.CloseStaffMenu");
        Assert.Equal("Menu_Space", menu.overrideSprite.name);
        Assert.True(ui.PausePanel.activeSelf && !ui.StaffPanel.activeSelf);
        // Resume restores time at once, and the menu closes within 0.25 seconds; Escape later
        // reopens it and stops time again.
        Click("UIManager.Resume");
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.25f);
        Assert.False(ui.PauseMenu.activeSelf);
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.25f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EscapeClosesTheWholeMenuFromTheLevelView()
    {
        Engine.Load(1);
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.3f);
        Click("UIManager.ChooseLevel");
        Engine.Press(KeyCode.Escape);
        Engine.Run(0.3f);
        Assert.False(GameManager.instance.isPauseShow || GameManager.instance.isLevelShow);
        Assert.False(UIManager.instance.PauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheMainMenuContinuesShowsFinishedLevelsAndCopiesTheGroup()
    {
        PlayerPrefs.SetInt("finshLevel", 3);
        Engine.Load(0);
        Engine.Frame();
        // With finshLevel 3, exactly three level markers are active.
        Assert.Equal(3, Object.FindObjectsOfType<showFinshLevels>().Single().levels.Count(l => l.activeSelf));
        isFinsh finsh = Object.FindObjectOfType<isFinsh>();
        // With the story unfinished, this button keeps the menu scene and shows the hint in place
        // of the menu.
        Click("isFinsh.judegFinsh");
        Assert.Equal("menu", Scene);
        Assert.True(finsh.hint.activeSelf);
        Assert.False(finsh.menu.activeSelf);
        Click("copyText.copyGroup");
        Assert.Equal(Object.FindObjectOfType<copyText>().group.text, GUIUtility.systemCopyBuffer);
        // Continue opens the level after the last finished one: 3 gives level4.
        Click("menuManager.continueGame");
        Assert.Equal("level4", Scene);
        // Each button is clicked in a freshly loaded menu scene, so one button's result does not
        // carry into the next check.
        foreach ((string button, string scene) in new[] { ("Level8", "level8"), ("NextLevel", "level1"), ("NewGameForEndless", "endless1") })
        {
            Engine.Load(0);
            Click("menuManager." + button);
            Assert.Equal(scene, Scene);
        }
        Engine.Load(0);
        Click("menuManager.QuitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AtLevelEightContinueReplaysItAndEndlessOpens()
    {
        // Once level 8 is finished, Continue replays level8 and the same button opens endless
        // mode.
        PlayerPrefs.SetInt("finshLevel", 8);
        Engine.Load(0);
        Click("menuManager.continueGame");
        Assert.Equal("level8", Scene);
        Engine.Load(0);
        Click("isFinsh.judegFinsh");
        Assert.Equal("endless1", Scene);
    }

    [Fact]
    public void EndlessModeLaysBatchesCountsDistanceAndKeepsTheRecord()
    {
        Engine.Load(9);
        CreatEndlessMap map = Object.FindObjectOfType<CreatEndlessMap>();
        Assert.Equal(6, map.transform.childCount);
        Tap(100, 100);
        Engine.Run(10);
        // The distance is startTime times 5.21, truncated. The score of 52 matches ten seconds,
        // since 10 × 5.21 = 52.1 truncates to 52.
        Assert.Equal((int)(map.startTime * 5.21) + "m", map.distance.text);
        Assert.Equal(52, map.score);
        // Once the player passes x 381, a second batch of six rooms is laid, giving 12 children
        // with the first at x 240.
        RunUntil(() => map.player.position.x > 381);
        Engine.Frame();
        Assert.Equal(12, map.transform.childCount);
        Assert.True(map.currentDestory.All(o => o != null) && map.transform.GetChild(0).position.x == 240);
        // A second tap returns to red, so the endless run ends in death.
        Tap(100, 100);
        RunUntil(() => map.PlayerMovement.isAnimDone);
        Engine.Frame();
        int score = map.score;
        // The run's score becomes the record, and the death is counted in the endless counter
        // only.
        Assert.Equal(score, PlayerPrefs.GetInt("farthestDistance"));
        Assert.Equal(1, PlayerPrefs.GetInt("EndLessDeathNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("deathNumber"));
        Engine.Load(9);
        Assert.Equal("最远距离: " + score + "m", Object.FindObjectOfType<CreatEndlessMap>().showFarthestDistance.text);

        // A direct call appends a batch whose last eight children end in a link room with an
        // active goal.
        Object.FindObjectOfType<CreatEndlessMap>().RoomRandomGenerate();
        Transform root = Object.FindObjectOfType<CreatEndlessMap>().transform;
        Assert.Equal("Room0 Room1 LinkRoom Room2 Room3 LinkRoom Room4 LinkRoom",
            string.Join(" ", Enumerable.Range(root.childCount - 8, 8).Select(i => root.GetChild(i).gameObject.name)));
        Assert.True(root.GetChild(root.childCount - 1).Find("Goal").gameObject.activeSelf);
    }

    [Fact]
    public void AnEndlessRunBelowTheRecordKeepsTheRecord()
    {
        PlayerPrefs.SetInt("farthestDistance", 1000);
        Engine.Load(9);
        // Without any tap the player dies in the red world, and the shorter run leaves the record
        // of 1000 unchanged.
        RunUntil(() => Inner.isAnimDone);
        Engine.Run(1);
        Assert.Equal(1000, PlayerPrefs.GetInt("farthestDistance"));
    }

    [Fact]
    public void TheCameraFollowsXAndKeepsItsHeightThroughJumps()
    {
        Engine.Load(1);
        Engine.Run(2);
        CameraFollow follow = Object.FindObjectOfType<CameraFollow>();
        // The camera's x stays up to three units behind the player.
        Assert.InRange(follow.transform.position.x, Inner.transform.position.x - 3, Inner.transform.position.x);
        Tap(1500, 500);
        Engine.Run(0.3f);
        // The camera holds its height of 2.5 through a jump, and it follows downward only after
        // the player has fallen below -6.
        Assert.Equal(2.5f, follow.transform.position.y);
        RunUntil(() => Inner.transform.position.y < -6);
        Engine.Run(0.5f);
        Assert.True(follow.transform.position.y < 0);

        follow.enabled = false;
        CameraShaker shaker = follow.GetComponent<CameraShaker>();
        Vector3 start = follow.transform.position;
        shaker.StartCoroutine(shaker.Shake());
        // During the shake the x moves, but by no more than 0.2. By 0.6 seconds the shake has
        // ended and the position stays fixed.
        Engine.Run(0.2f);
        Assert.InRange(follow.transform.position.x, start.x - 0.2f, start.x + 0.2f);
        Assert.NotEqual(start.x, follow.transform.position.x);
        Engine.Run(0.4f);
        Vector3 end = follow.transform.position;
        Engine.Run(0.2f);
        Assert.Equal(end, follow.transform.position);
    }

    [Fact]
    public void SceneryScrollsFitsTheScreenAndItemsMoveWhenReached()
    {
        Engine.Load(0);
        // The image is sized to the stub's fixed 1920 by 1080 screen.
        Assert.Equal(new Vector2(1920, 1080), Object.FindObjectOfType<ImageProcess>().GetComponent<RectTransform>().sizeDelta);
        Engine.Load(1);
        BackgroundMove background = Object.FindObjectOfType<BackgroundMove>();
        Engine.Run(2);
        // After two seconds the background has moved to x -0.02, compared to three decimal places.
        Assert.Equal(-0.02f, background.transform.position.x, 3);
        Animator item = Object.FindObjectOfType<ItemMove>().GetComponent<Animator>();
        // The item's animator stays off until the player reaches it, then plays "itemMove".
        Assert.False(item.enabled);
        RunUntil(() => item.enabled);
        Assert.Equal("itemMove", item.state);
    }
}
