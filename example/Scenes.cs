// The host's part, not the game's: the build list and its scenes, put together in code from the project's
// scripts where Unity would load scene files. 0 menu, 1-8 level1..level8, 9 endless1.
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Rebuilds the build list from scratch, so a second call does not append duplicates. The order
    /// of the adds is the build index: menu at 0, level1 to level8 at 1 to 8, and endless1 at 9.
    /// </summary>
    public static void Fill()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(("menu", Menu));
        for (int i = 1; i <= 8; i++)
        {
            // Each lambda needs its own copy; capturing the loop variable directly would leave
            // every level scene calling Level(9) once the loop ends.
            int level = i;
            Engine.scenes.Add(("level" + level, () => Level(level)));
        }
        // Index 9 is the value Level reads as the endless layout.
        Engine.scenes.Add(("endless1", () => Level(9)));
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas");
        GameObject background = Make("Background", canvas);
        background.AddComponent<RectTransform>();
        background.AddComponent<ImageProcess>();
        GameObject menu = Make("Menu", canvas);
        GameObject[] levels = new GameObject[8];
        for (int i = 0; i < levels.Length; i++)
        {
            // Finished1 to Finished8 start inactive under Menu and are handed to showFinshLevels
            // in that order.
            levels[i] = Make("Finished" + (i + 1), menu, active: false);
        }
        GameObject manager = Make("MenuManager");
        manager.AddComponent<menuManager>();
        isFinsh finsh = manager.AddComponent<isFinsh>();
        // The hint label is created inactive, since false is passed as its active flag.
        finsh.hint = Label("Hint", canvas, "Finish level 8 to open endless mode", false).gameObject;
        finsh.menu = menu;
        manager.AddComponent<showFinshLevels>().levels = levels;
        manager.AddComponent<copyText>().group = Label("Group", canvas, "123456789");
        Music();
    }

    /// <summary>
    /// Fields are assigned after AddComponent. This works because the scene is built while the
    /// engine's loading flag is set, so no Awake runs until the whole scene exists.
    /// </summary>
    static void Level(int index)
    {
        GameObject zero = Make("Zero");
        GameObject player = Make("Player");
        // Both characters start at (0.5, 2.5) under Player, and the inner one comes first in
        // GameManager's Player array.
        GameObject inner = Character("Inner_Female", player, 1);
        GameObject outer = Character("Outer_Male", player, 0);
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.Player = new[] { inner, outer };
        game.zero = zero.transform;

        GameObject canvas = Make("Canvas");
        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        ui.pauseButton = Make("PauseButton", canvas);
        ui.PauseMenu = Make("PauseMenu", canvas, active: false);
        ui.PauseMenu.AddComponent<Image>();
        ui.PauseMenu.AddComponent<Animator>();
        ui.PausePanel = Make("PausePanel", ui.PauseMenu, active: false);
        ui.Btn_Resume = Make("Btn_Resume", ui.PausePanel);
        ui.Btn_Resume.AddComponent<Button>();
        ui.LevelPanel = Make("LevelPanel", ui.PauseMenu, active: false);
        ui.StaffPanel = Make("StaffPanel", ui.PauseMenu, active: false);
        ui.deadPanel = Make("DeadPanel", canvas, active: false);
        ui.LevelComplete = Make("LevelComplete", canvas, active: false);

        // The camera starts at the characters' position and follows the inner character at an
        // offset of -10 on z.
        GameObject camera = Make("Main Camera", null, 0.5f, 2.5f);
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.target = inner;
        follow.offset = new Vector3(0, 0, -10);
        CameraShaker shaker = camera.AddComponent<CameraShaker>();
        // These fields are private, so they are set by name through reflection; a wrong name
        // leaves GetField null and the call throws.
        Serialize(shaker, "shakeDuration", 0.5f);
        Serialize(shaker, "shakeXMagnitude", 0.2f);
        Serialize(shaker, "shakeYMagnitude", 0.2f);

        FXChange fx = Make("FXChange").AddComponent<FXChange>();
        fx.charaIn = inner;
        fx.charaOut = outer;
        fx.turnBlueFX = Make("TurnBlueFX", active: false);
        fx.turnBlueFX.AddComponent<ColorChangeFX>();
        fx.turnRedFX = Make("TurnRedFX", active: false);
        fx.turnRedFX.AddComponent<ColorChangeFX>();
        Make("Background").AddComponent<BackgroundMove>();
        Music();

        // A link room is a floor 30 long whose top is at zero's height; its Goal waits inactive at the far end.
        GameObject link = Make("LinkRoom", active: false);
        // The floor is centred at x 15 with width 30, so it spans 0 to 30; it is centred at y -0.5
        // with height 1, so its top lies at 0.
        Floor(link, 15, 30);
        // The Goal's 1 by 3 trigger sits at x 28 and spans y 0 to 3, resting right on top of the
        // floor.
        GameObject goal = Make("Goal", link, 28, 1.5f, false);
        Box<Collider2D>(goal, 1, 3, true);
        // The endless scene gets 28 rooms and each level gets 7, all inactive until a map script
        // uses them.
        GameObject[] rooms = new GameObject[index == 9 ? 28 : 7];
        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i] = Room(i);
        }
        // The endless scene returns early, so its Goal gets no goal script, and it uses
        // CreatEndlessMap instead of MapGenerator.
        if (index == 9)
        {
            CreatEndlessMap map = Make("Map").AddComponent<CreatEndlessMap>();
            map.zero = zero.transform;
            map.grids = rooms;
            map.linkRoom = link;
            // Both arrays start with six empty slots.
            map.willDestory = new GameObject[6];
            map.currentDestory = new GameObject[6];
            map.distance = Label("Distance", canvas, "0m");
            map.showFarthestDistance = Label("FarthestDistance", canvas, "");
            map.player = inner.transform;
            map.PlayerMovement = inner.GetComponent<PlayerMovement>();
            return;
        }
        // Only level 8 ends in Goal1 with its extra UI; levels 1 to 7 use the plain Goal.
        if (index == 8)
        {
            Goal1 end = goal.AddComponent<Goal1>();
            end.Boy = Make("Boy", active: false);
            end.pauseButton = ui.pauseButton;
            end.showLevel = Make("ShowLevel", canvas, active: false);
            end.tips = Label("Tips", end.showLevel, "");
            end.keepOn = Make("KeepOn", end.showLevel, active: false);
        }
        else
        {
            goal.AddComponent<Goal>();
        }
        MapGenerator generator = Make("Map").AddComponent<MapGenerator>();
        generator.zero = zero.transform;
        generator.grids = rooms;
        generator.linkRoom = link;
    }

    static GameObject Character(string name, GameObject parent, float alpha)
    {
        GameObject go = Make(name, parent, 0.5f, 2.5f);
        go.tag = "Player";
        go.AddComponent<Rigidbody2D>().gravityScale = 3;
        // A 1 by 1 box starting at y 2.5 falls until its bottom meets a floor top at 0, and comes
        // to rest at y 0.5.
        Box<Collider2D>(go, 1, 1);
        // The alpha passed in becomes the sprite's starting alpha: 1 for the inner character and 0
        // for the outer one.
        go.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
        go.AddComponent<Animator>();
        go.AddComponent<PlayerMovement>();
        go.AddComponent<PlayerAnimation>();
        return go;
    }

    // A room is 50 long with a gap from 20 to 30 that only its BLUE bridge closes.
    static GameObject Room(int i)
    {
        GameObject room = Make("Room" + i, active: false);
        // The two floors span x 0 to 20 and 30 to 50 with their tops at 0; the bridge at x 25, 10
        // wide, fills 20 to 30 at the same height.
        Floor(room, 10, 20);
        Floor(room, 40, 20);
        GameObject bridge = Make("Bridge", room, 25, -0.5f);
        // Even-numbered rooms get a sprite bridge with BLUE and odd ones a tilemap bridge with
        // BLUEforTileMap, so every scene, with at least seven rooms, has both kinds.
        if (i % 2 == 0)
        {
            Box<Collider2D>(bridge, 10, 1);
            bridge.AddComponent<SpriteRenderer>();
            bridge.AddComponent<BLUE>();
        }
        else
        {
            Box<TilemapCollider2D>(bridge, 10, 1);
            bridge.AddComponent<Tilemap>();
            bridge.AddComponent<TilemapRenderer>();
            bridge.AddComponent<BLUEforTileMap>();
        }
        // The blue piece floats at (25, 5), above the middle of the gap, with a solid 1 by 1 box.
        GameObject piece = Make("BluePiece", room, 25, 5);
        Box<Collider2D>(piece, 1, 1);
        piece.AddComponent<SpriteRenderer>();
        piece.AddComponent<BLUEcolor>();
        // The item is a 1 by 3 trigger standing on the first floor at x 10, spanning y 0 to 3.
        GameObject item = Make("Item", room, 10, 1.5f);
        Box<Collider2D>(item, 1, 3, true);
        item.AddComponent<Animator>();
        item.AddComponent<ItemMove>();
        return room;
    }

    static void Floor(GameObject room, float x, float width)
    {
        // Every floor is 1 high and centred at y -0.5, so its top is at the room's height.
        Box<Collider2D>(Make("Floor", room, x, -0.5f), width, 1);
    }

    static void Music()
    {
        GameObject music = Make("BGM");
        music.AddComponent<AudioSource>();
        // Each scene gets its own BGM object with two clips: an 8-second intro and a 60-second
        // loop.
        music.AddComponent<BGMManager>().audios = new[] { new AudioClip { name = "intro", length = 8 }, new AudioClip { name = "loop", length = 60 } };
    }

    /// <summary>
    /// Positions are offsets from the parent's world position, so Make("Goal", link, 28, 1.5f)
    /// lands at (28, 1.5) while link sits at the origin. An object made inactive, or placed under
    /// an inactive parent, is not awoken until it is activated later.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, 0);
        // SetActive asks the engine to awaken the object, which the engine skips while a scene is
        // being built.
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The new() constraint lets both Collider2D and TilemapCollider2D be added through this one
    /// helper.
    /// </summary>
    static T Box<T>(GameObject go, float width, float height, bool trigger = false) where T : Collider2D, new()
    {
        T box = go.AddComponent<T>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // Sets a [SerializeField] private field, as Unity does when it loads a scene.
    static void Serialize(object target, string field, float value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
