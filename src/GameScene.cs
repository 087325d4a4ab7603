/*
 * Load is the only entry point. It creates every object through Make, which parents it at once, so
 * both the hierarchy and Frame.objects follow the order of the calls. Set writes each reference a
 * script would receive from its serialized fields, while MakeMap, MakeBlock, Popup and Blank build
 * the shapes that repeat. No game logic runs during the build; Awake calls happen only when the
 * root is switched on at the end.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene holds, as Unity's loader does from the scene file: the
/// objects, their components and serialized fields, the prefabs under an inactive holder, blank
/// placeholder art, silent clips, the animation events, and one placeholder map per level. All
/// of it stays under an inactive root that is activated last, so Awake runs in hierarchy order.
/// </summary>
public static class GameScene
{
    public static GameObject Load() {
        GameObject root = new GameObject("Scene");
        // The root is made inactive before anything is added, so AddComponent wakes nothing while
        // the scene is built. Every reference set by Set is therefore in place before any Awake
        // reads it.
        root.active = false;
        Transform scene = root.transform;

        // Chapters 1..5 and block types 1..7 index these.
        Color[] colors = {
            new Color(0.2f, 0.5f, 1f), new Color(0.6f, 0.3f, 0.9f), new Color(1f, 0.3f, 0.3f),
            new Color(1f, 0.6f, 0.1f), new Color(1f, 0.9f, 0.2f), new Color(0.3f, 0.8f, 0.3f),
            new Color(0.2f, 0.9f, 0.9f)
        };
        // One material per colour, named Theme1 to Theme7. Controller.themeMaterials receives this
        // array, so LevelMap.themeId and GameUI's (int)type - 1 both index into it.
        Material[] themeMaterials = new Material[colors.Length];
        for (int i = 0; i < colors.Length; i++) {
            themeMaterials[i] = new Material();
            themeMaterials[i].name = "Theme" + (i + 1);
            themeMaterials[i].color = colors[i];
        }
        Sprite claimedSprite = Blank("Medal");
        Sprite defaultSprite = Blank("MedalEmpty");

        // Prefabs
        Transform prefabs = Make("Prefabs", scene).transform;
        // The prefab holder stays inactive, so these templates never wake or update; only copies
        // made from them do.
        prefabs.gameObject.active = false;

        GameObject levelButtonPrefab = Make("LevelButton", prefabs);
        LevelButton levelButton = levelButtonPrefab.AddComponent<LevelButton>();
        Image[] buttonMedals = new Image[3];
        // Three medal images. LevelButton.Clean shows the claimed sprite on each index below the
        // level's star count.
        for (int i = 0; i < 3; i++) {
            buttonMedals[i] = Make("Medal" + (i + 1), levelButtonPrefab.transform).AddComponent<Image>();
        }
        Set(levelButton, "levelText", levelButtonPrefab.AddComponent<Text>());
        Set(levelButton, "medalImages", buttonMedals);
        Set(levelButton, "claimedSprite", claimedSprite);
        Set(levelButton, "defaultSprite", defaultSprite);

        GameObject chapterPrefab = Make("Chapter", prefabs);
        ChapterInfo chapterInfo = chapterPrefab.AddComponent<ChapterInfo>();
        GameObject medalText = Make("Medals", chapterPrefab.transform);
        Make("Icon", medalText.transform).AddComponent<Image>();
        Set(chapterInfo, "chapterName", chapterPrefab.AddComponent<Text>());
        Set(chapterInfo, "medalText", medalText.AddComponent<Text>());

        GameObject explodePrefab = Make("Explode", prefabs);
        explodePrefab.AddComponent<ParticleSystem>();
        explodePrefab.AddComponent<ExplodeFX>();

        GameObject fireworkPrefab = Make("Firework", prefabs);
        fireworkPrefab.AddComponent<ParticleSystem>();
        fireworkPrefab.AddComponent<ParticleFireWorkEffect>();

        GameObject starPopUpPrefab = Make("StarPopUp", prefabs);
        StarPopUpEffect starPopUp = starPopUpPrefab.AddComponent<StarPopUpEffect>();
        Set(starPopUp, "sr", Make("Star", starPopUpPrefab.transform).AddComponent<SpriteRenderer>());
        Set(starPopUp, "glowSr", Make("Glow", starPopUpPrefab.transform).AddComponent<SpriteRenderer>());
        starPopUpPrefab.AddComponent<Animator>().AddEvent(null, 0.5f, "Pop");

        // Services
        GameObject sound = Make("SoundManager", scene);
        // Adds one Sound for every SFX value, so each effect has a clip. AudioClip.Create here
        // makes a one-channel clip that is a single sample long at 44100 Hz.
        SoundPrefab soundPrefab = ScriptableObject.CreateInstance<SoundPrefab>();
        soundPrefab.clips = new List<Sound>();
        foreach (SFX name in System.Enum.GetValues(typeof(SFX))) {
            Sound s = new Sound();
            s.name = name;
            s.clip = AudioClip.Create(name.ToString(), 1, 1, 44100, false);
            soundPrefab.clips.Add(s);
        }
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        Set(soundManager, "soundPrefab", soundPrefab);
        // The first AudioSource added goes to sfxSource and the second to musicSource. They are
        // separate components on the same object.
        Set(soundManager, "sfxSource", sound.AddComponent<AudioSource>());
        Set(soundManager, "musicSource", sound.AddComponent<AudioSource>());

        Make("FireBaseManager", scene).AddComponent<FireBaseManager>();
        Make("BackButton", scene).AddComponent<BackButton>();
        Make("HintManager", scene).AddComponent<HintManager>();
        // The effect prefabs are passed in this order: explode, firework, star pop-up.
        Set(Make("EffectManager", scene).AddComponent<EffectManager>(), "effectPrefabs",
            new GameObject[] { explodePrefab, fireworkPrefab, starPopUpPrefab });
        MasterControl masterControl = Make("MasterControl", scene).AddComponent<MasterControl>();
        // Purchaser receives MasterControl through a public field; the other references in this
        // method go through Set.
        Make("Purchaser", scene).AddComponent<Purchaser>().masterControl = masterControl;

        GameObject opening = Make("TitleOpenning", scene);
        GameObject title = Make("Title", opening.transform);
        title.AddComponent<Text>().text = "TITLE";
        Set(opening.AddComponent<TitleOpenning>(), "title", title);
        Animator titleAnimator = opening.AddComponent<Animator>();
        titleAnimator.AddEvent(null, 0.5f, "SliceSFX");
        titleAnimator.AddEvent(null, 1f, "ActiveTitle");

        // Popups
        GameObject result = Popup("ResultPanel", scene);
        ResultPanel resultPanel = result.AddComponent<ResultPanel>();
        Image[] medalImages = new Image[3];
        Image[] medalImages2 = new Image[3];
        // Each empty medal image gets a child named Claimed that shows the claimed sprite.
        for (int i = 0; i < 3; i++) {
            medalImages[i] = Make("Medal" + (i + 1), result.transform).AddComponent<Image>();
            medalImages[i].sprite = defaultSprite;
            medalImages2[i] = Make("Claimed", medalImages[i].transform).AddComponent<Image>();
            medalImages2[i].sprite = claimedSprite;
        }
        Set(resultPanel, "medalImages", medalImages);
        Set(resultPanel, "medalImages2", medalImages2);
        Set(resultPanel, "claimedSprite", claimedSprite);
        Set(resultPanel, "defaultSprite", defaultSprite);
        Set(resultPanel, "buttonPanel", Make("ButtonPanel", result.transform).AddComponent<Image>());
        Set(resultPanel, "congratText", Make("Congrat", result.transform).AddComponent<Text>());
        Set(resultPanel, "watchAdButton", Make("WatchAdButton", result.transform));
        // MasterControl and GameController hold the same ResultPanel.
        Set(masterControl, "resultPanel", resultPanel);

        GameObject skip = Popup("SkipPanel", scene);
        SkipPanel skipPanel = skip.AddComponent<SkipPanel>();
        Set(skipPanel, "watchVideoIcon", Make("WatchVideoIcon", skip.transform).AddComponent<Image>());
        Set(skipPanel, "buttonPanel", Make("ButtonPanel", skip.transform).AddComponent<Image>());
        Set(skipPanel, "priceText", Make("SkipPrice", skip.transform).AddComponent<Text>());

        GameObject settingsPanel = Popup("Settings", scene);
        Settings settings = settingsPanel.AddComponent<Settings>();
        Set(settings, "soundIconImage", Make("SoundIcon", settingsPanel.transform).AddComponent<Image>());
        Set(settings, "muteSprite", Blank("Mute"));
        Set(settings, "unmuteSprite", Blank("Unmute"));
        Set(settings, "removeAdPriceText", Make("RemoveAdPrice", settingsPanel.transform).AddComponent<Text>());

        GameObject messagePanel = Make("MessagePanel", scene);
        // Inactive from the start, so the MessagePanel added to it further down does not wake
        // during activation.
        messagePanel.active = false;

        // Game
        GameObject game = Make("Game", scene);
        GameController gameController = game.AddComponent<GameController>();
        GameObject generator = Make("LevelGenerator", game.transform);
        LevelGenerator levelGenerator = generator.AddComponent<LevelGenerator>();
        Transform maps = Make("Maps", generator.transform).transform;
        // One map per level from 1 to Controller.totalLevel, in level order. MakeMap leaves each
        // one inactive.
        for (int level = 1; level <= Controller.totalLevel; level++) {
            MakeMap(level, maps, themeMaterials);
        }
        Set(levelGenerator, "mapHolder", maps);
        gameController.levelGenerator = levelGenerator;
        Set(gameController, "resultPanel", resultPanel);

        GameObject ui = Make("GameUI", scene);
        GameUI gameUI = ui.AddComponent<GameUI>();
        Set(gameUI, "sliceText", Make("Slices", ui.transform).AddComponent<Text>());
        Set(gameUI, "requirementText", Make("Requirement", ui.transform).AddComponent<Text>());
        Set(gameUI, "hintText", Make("Hints", ui.transform).AddComponent<Text>());
        Set(gameUI, "skipText", Make("Skips", ui.transform).AddComponent<Text>());
        gameController.ui = gameUI;

        // Menu
        GameObject menu = Make("Menu", scene);
        MenuController menuController = menu.AddComponent<MenuController>();
        // MenuController.SetUp fills this Data with one LevelData per level only when it is empty.
        Set(menuController, "data", menu.AddComponent<Data>());
        GameObject buttons = Make("LevelButtonManager", menu.transform);
        LevelButtonManager levelButtonManager = buttons.AddComponent<LevelButtonManager>();
        GameObject holder = Make("Holder", buttons.transform);
        // AddComponent<RectTransform> replaces the plain Transform and keeps the same parent and
        // children.
        holder.AddComponent<RectTransform>();
        Set(levelButtonManager, "levelButtonPrefab", levelButtonPrefab);
        Set(levelButtonManager, "chapterPrefab", chapterPrefab);
        Set(levelButtonManager, "holder", holder.transform);
        Set(menuController, "levelButtonManager", levelButtonManager);

        // Controller is created as the root's last child. Activation wakes the hierarchy
        // depth-first, so its Awake runs after those of every service, popup, game and menu
        // object.
        Controller controller = Make("Controller", scene).AddComponent<Controller>();
        controller.themeMaterials = themeMaterials;
        controller.messagePanel = messagePanel.AddComponent<MessagePanel>();
        Set(controller, "menuController", menuController);
        Set(controller, "gameController", gameController);

        // Switching the root on calls Frame.Activated, which calls Awake in hierarchy order.
        // Inactive branches are skipped: the prefabs, the popups, the message panel and every map.
        root.active = true;
        return root;
    }

    /// <summary>
    /// One placeholder map; modes cycle 1, 2, 3 with the level. Each has a magnet, ground and a hint.
    /// </summary>
    private static void MakeMap(int level, Transform maps, Material[] themeMaterials) {
        GameObject map = Make("Map", maps);
        map.active = false;
        LevelMap levelMap;
        // Levels 1, 4, 7 and so on use mode 1. Levels 2, 5, 8 use mode 2, and multiples of 3 use
        // mode 3.
        if (level % 3 == 1) {
            levelMap = map.AddComponent<LevelMap_Mode1>();
            MakeBlock(map, "Block", BlockType.None, 1);
            GameObject star = Make("Star", map.transform);
            star.AddComponent<SpriteRenderer>();
            star.AddComponent<BoxCollider2D>();
            star.AddComponent<Star>();
            star.AddComponent<Animator>().AddEvent("Active", 0.3f, "Deactive");
        } else if (level % 3 == 2) {
            LevelMap_Mode2 mode2 = map.AddComponent<LevelMap_Mode2>();
            // level % 7 falls between 0 and 6, so the type runs from 1 to 7. Level 2 gives type 3
            // and level 5 gives type 6, which GameUI maps to materials 2 and 5.
            mode2.type = (BlockType)(1 + level % 7);
            mode2.totalMass = 2;
            // Builds a type block and an untyped block, each of mass 3.
            MakeBlock(map, "Block", mode2.type, 3);
            MakeBlock(map, "NormalBlock", BlockType.None, 3);
            levelMap = mode2;
        } else {
            LevelMap_Mode3 mode3 = map.AddComponent<LevelMap_Mode3>();
            MakeBlock(map, "Block", BlockType.None, 1);
            GameObject box = Make("StarBox", map.transform);
            box.AddComponent<BoxCollider2D>();
            box.AddComponent<Rigidbody2D>();
            StarBox starBox = box.AddComponent<StarBox>();
            // Chooses the chapter's material. With chapters of N levels, levels 1 to N use index 0
            // and levels N+1 to 2N use index 1.
            starBox.material = themeMaterials[(level - 1) / Controller.totalLevelPerChapter];
            Set(starBox, "starSR", Make("BoxStar", box.transform).AddComponent<SpriteRenderer>());
            Set(starBox, "ani", box.AddComponent<Animator>());
            GameObject zone = Make("DeliverZone", map.transform);
            // Tag set for lookup by tag; the ground below is tagged the same way.
            zone.tag = "DeliverZone";
            zone.AddComponent<BoxCollider2D>();
            zone.AddComponent<DeliverZone>();
            levelMap = mode3;
        }

        GameObject magnet = Make("Magnet", map.transform);
        magnet.AddComponent<BoxCollider2D>();
        magnet.AddComponent<Magnet>();
        GameObject ground = Make("Ground", map.transform);
        ground.tag = "Ground";
        ground.AddComponent<BoxCollider2D>();
        // The ground gets a kinematic body, so physics forces do not move it.
        ground.AddComponent<Rigidbody2D>().isKinematic = true;

        GameObject hint = Make("Hint", map.transform);
        Transform points = Make("Points", hint.transform).transform;
        Make("A", points).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3(-2, 2);
        Make("B", points).AddComponent<SpriteRenderer>().transform.localPosition = new Vector3(2, 0);
        Make("Pointer", hint.transform).AddComponent<SpriteRenderer>();
        // hint is declared on LevelMap rather than on the mode subclass, so Set finds it by
        // walking up to the base type.
        Set(levelMap, "hint", hint.AddComponent<Hint>());
    }

    private static void MakeBlock(GameObject map, string name, BlockType type, float mass) {
        GameObject obj = Make(name, map.transform);
        obj.tag = "Block";
        // Block.Clean records localPosition the first time it runs, so (0, 3) becomes the spot
        // each block returns to.
        obj.transform.localPosition = new Vector3(0, 3);
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<BoxCollider2D>();
        obj.AddComponent<Rigidbody2D>().mass = mass;
        obj.AddComponent<Block>().type = type;
    }

    private static GameObject Popup(string name, Transform parent) {
        GameObject obj = Make(name, parent);
        // Each popup carries an animator with one event and starts inactive, so its Awake waits
        // until it is first shown.
        obj.AddComponent<Animator>().AddEvent("Close", 0.3f, "Deactive");
        obj.active = false;
        return obj;
    }

    private static GameObject Make(string name, Transform parent) {
        GameObject obj = new GameObject(name);
        // The parent setter appends the object to the parent's children list. The GameObject
        // constructor has already added it to Frame.objects.
        obj.transform.parent = parent;
        return obj;
    }

    private static Sprite Blank(string name) {
        Sprite sprite = new Sprite();
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// Sets a serialized field, private ones included, as Unity's loader does.
    /// </summary>
    private static void Set(object target, string field, object value) {
        // DeclaredOnly finds only fields declared on each exact type, so the loop walks up the
        // base classes to reach inherited private fields.
        for (System.Type type = target.GetType(); type != null; type = type.BaseType) {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public
                                                  | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (info != null) {
                info.SetValue(target, value);
                return;
            }
        }
        // A field name that no type in the chain declares fails here, during Load.
        throw new System.MissingFieldException(target.GetType().Name, field);
    }
}
