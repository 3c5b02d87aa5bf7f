// The game's two scenes, built in code as the Unity scenes hold them: every object and field that the
// scripts read, at the child indices they read. Art and sound are blank placeholders.
using SocialConnector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the two scenes Host can load. Register must run before the first load. WHmain also
/// fills the static references that Game's commands use, so they always point at the latest build
/// of that scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Shared by the monster prefab and every slot; Game's drag holds for 2 * Margin so the press
    /// lasts past TappingMargin.
    /// </summary>
    public const float Radius = 1, Margin = 0.2f;

    // What the commands press, set each time WHmain is built.
    public static MagiGameController Controller;
    public static AdMob Ads;
    public static MagiOptionButton OptionButton;
    public static Reset ResetText;
    public static GameObject DangoBanner, DeleteArea;
    /// <summary>
    /// The same array as the controller's ob, so Game's slot numbers are the controller's slot
    /// indices 0 to 3.
    /// </summary>
    public static GameObject[] Slots;

    public static void Register()
    {
        Host.AddScene("Loading", Loading);
        Host.AddScene("WHmain", WHmain);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // A null parent makes a root object; positions are local, so a child's x and y are offsets
        // from its parent.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        // Host wakes no objects while a scene is being built; after the builder returns it awakens
        // every active one, so scripts see fully wired fields in Awake.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
    static Sprite Art(string name) => new Sprite { name = name };
    static Text Label(string name, GameObject parent, string text = "") { var t = Add<Text>(Make(name, parent)); t.text = text; return t; }
    static GameObject Picture(string name, GameObject parent, string sprite, bool active = true)
    {
        var go = Make(name, parent, active);
        // Passing null gives an Image with no sprite, which Game.Print leaves out.
        Add<Image>(go).sprite = sprite == null ? null : Art(sprite);
        return go;
    }

    static GameObject Sound(string name, string clip)
    {
        var go = Make(name);
        // Clip names only label the sound in Game's show output.
        Add<AudioSource>(go).clip = new AudioClip { name = clip };
        return go;
    }

    static void Event(GameObject go, string method, float time)
    {
        var animator = Add<Animator>(go);
        animator.EventMethod = method;
        animator.EventTime = time;
    }

    static void Loading()
    {
        Add<MagiSoundController>(Sound("SoundController", "bgm"));
        var loading = Make("Loading");
        Add<MagiLoading>(loading);
        Add<Animator>(Make("Witch", Make("Screen", loading)));
        Add<Camera>(Make("Main Camera"));
    }

    static GameObject Menu<T>(string name, GameObject prefabs, bool trade) where T : Component, new()
    {
        var menu = Make(name, prefabs);
        var controls = Make("Menu", menu);
        Add<T>(controls);
        var list = Make("List", Make("Scroll", controls));
        var entry = Picture("Entry", list, "frame");
        Picture("Picture", entry, "monster001");
        Label("Label", entry, "Lv.1");
        var layout = Add<MagiButtonLayout>(controls);
        layout.Content = entry;
        layout.Viewport = list.transform;
        layout.UnknownTx = Art("unknown");
        // 100 entries, matching the 100 levels and the range Game.Entry checks.
        layout.count = 100;
        layout.isTrade = trade;
        if (trade)
        {
            var error = Make("Error", menu, false);
            var box = Make("Message", error);
            Picture("BoardFull", box, "board_full");
            Picture("ShortOfPower", box, "short_of_power");
            Picture("Close", error, "close");
        }
        else
        {
            var detail = Make("Detail", menu, false);
            Picture("Picture", detail, null);
            Label("Text", Make("Name", detail));
        }
        return menu;
    }

    static void WHmain()
    {
        Add<Camera>(Make("Main Camera"));
        var gc = Make("GameController");
        Add<AudioSource>(gc);
        Add<MagiSEController>(gc);
        var ctrl = Controller = Add<MagiGameController>(gc);

        // Prefabs: never active, only cloned.
        var prefabs = Make("Prefabs", null, false);
        GameObject Effect(string name, float seconds, bool autoDestroy = true)
        {
            var go = Make(name, prefabs);
            // Duration is PositiveInfinity for the monster effects and BonusParticle;
            // BonusParticle gets no AutoDestroyPar.
            Add<ParticleSystem>(go).Duration = seconds;
            if (autoDestroy) Add<AutoDestroyPar>(go);
            return go;
        }
        var monsterEF = new GameObject[6];
        // The manager reads these by MagiNumberSetting.MonsterEF; for example, level 45 gives (45
        // - 1) / 20 = 2.
        for (int i = 0; i < 6; i++) monsterEF[i] = Effect("MonsterEF" + i, float.PositiveInfinity);
        // Kept in this order, Release, Break, LevelUp, LevelUp40, because the controller reads
        // them by index.
        ctrl.CrystalPar = new[] { Effect("Release", 1), Effect("Break", 1), Effect("LevelUp", 1), Effect("LevelUp40", 1) };
        ctrl.TapEF = Effect("TapEF", 0.5f);
        ctrl.TapEF2 = Effect("TapEF2", 0.5f);
        ctrl.BonusParticle = Effect("BonusParticle", float.PositiveInfinity, false);

        var monster = Make("MonsterObject", prefabs);
        var status = Add<MagiObjectStatus>(monster);
        // Monsters are tappable and draggable; slots, further down, are tappable and droppable but
        // not draggable.
        status.TappingPossible = status.Draggable = true;
        status.Radius = Radius;
        status.TappingMargin = Margin;
        Add<MagiObjectDestroyer>(monster);
        Add<MagiObjectMoveController>(monster).MoveSpeed = 0.5f;
        Add<MagiObjectAreaChecker>(monster);

        var button = Make("MonsterButton", prefabs);
        var face = Make("Monster", button);
        Add<Image>(face);
        Add<Animator>(face);
        Add<MagiMButtonMoveController>(face).MonsterEF = monsterEF[0];
        Make("Effect", face);

        var number = Make("InjectionNumber", prefabs);
        Add<MagiInjectionNumber>(number);
        Event(number, "SelfDestroy", 1);
        Label("Number", number);

        // menu[0] is the picture book and menu[1] the trade shop; only the trade shop has isTrade
        // set.
        ctrl.menu = new[] { Menu<MagiPictureMenuController>("PictureBook", prefabs, false), Menu<MagiTradeMenuController>("TradeShop", prefabs, true) };

        var option = Make("OptionCanvas", prefabs);
        Add<MagiOptionWindow>(option);
        // Game reads these by child index: Panels is child 0 with Menu, Help and Sound at 0, 1 and
        // 2. Sound holds BGM and SE at 0 and 1, and Tips is the canvas's child 1. Only Menu starts
        // shown.
        var panels = Make("Panels", option);
        Picture("Menu", panels, "option_menu");
        Picture("Help", panels, "help", false);
        var sound = Make("Sound", panels, false);
        Add<Slider>(Make("Slider", Make("BGM", sound)));
        Add<Slider>(Make("Slider", Make("SE", sound)));
        Label("Text", Make("Window", Make("Tips", option, false)));

        var congratulations = Make("CongratulationCanvas", prefabs);
        // CompTx is the Time label, child 0; Tweet becomes child 1, as Game.Tweet reads.
        Add<MagiCongratulationsCanvas>(congratulations).CompTx = Label("Time", congratulations);
        Add<MagiTweetButton>(Make("Tweet", congratulations));
        ctrl.CongratulationCvs = congratulations;

        // The board: slots, the monsters' and buttons' places, magic circles and the delete area.
        var board = Make("Board");
        var manager = ctrl.ObjectManager = Add<MagiObjectManager>(board);
        manager.MonsterObject = monster;
        manager.MonsterButton = button;
        manager.MonsterEF = monsterEF;
        var slots = Make("Slots", board);
        manager.MoPlace = Make("MoPlace", board);
        manager.MbPlace = Make("MbPlace", board);
        var magic = Make("Magic", board);
        // No two places share an x: MagiObjectAreaChecker takes a point straight below a place as on it.
        float[,] places = { { 0, 3 }, { -3, 0 }, { 1, 0 }, { 4, 0 } };
        // Slots sit at (0, 3), (-3, 0), (1, 0) and (4, 0), one per row of places, and each gets a
        // magic circle at the same point.
        Slots = ctrl.ob = new GameObject[4];
        ctrl.magic = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            var slot = ctrl.ob[i] = Make("Slot" + i, slots, true, places[i, 0], places[i, 1]);
            var s = Add<MagiObjectStatus>(slot);
            s.index = i;
            s.TappingPossible = s.Dropable = true;
            s.Radius = Radius;
            s.TappingMargin = Margin;
            // Each slot carries its own generator with TapMax 2.
            Add<MagiObjectGenerator>(slot).TapMax = 2;
            Add<MagiObjectAreaChecker>(slot);
            Add<Animator>(ctrl.magic[i] = Make("Magic" + i, magic, true, places[i, 0], places[i, 1]));
        }
        // A root of its own at (-1, -4) with a radius of 1.5, wider than a slot's 1; Game's "drag
        // n delete" aims at its position.
        DeleteArea = ctrl.DeleteArea = Make("DeleteArea", null, true, -1, -4);
        Add<MagiObjectStatus>(DeleteArea).Radius = 1.5f;
        Add<MagiObjectAreaChecker>(DeleteArea);

        var canvas = Make("Canvas");
        ctrl.PointText = Label("PointText", canvas);
        ctrl.PowerIMG = Picture("PowerIMG", canvas, "power");
        ctrl.PowerIMGR = Picture("PowerIMGR", canvas, "power_reserve");
        manager.ExpGage = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each gauge sits one unit below its slot, for example (0, 2) under slot 0, and starts
            // hidden.
            var gage = manager.ExpGage[i] = Make("Gage" + i, canvas, false, places[i, 0], places[i, 1] - 1);
            Add<MagiExpGageController>(gage);
            Picture("Meter", Picture("Mask", gage, "gage_mask"), "gage");
            Label("Level", gage);
            Label("Slash", gage, "/");
            Label("Exp", gage);
            Label("Next", gage);
        }
        ctrl.BlueFireSprite = Art("blue_fire");
        ctrl.RebootSprite = Art("reboot");
        var auto = ctrl.AutoTimeButton = Make("AutoTimeButton", canvas);
        Add<Image>(Make("Icon", auto)).sprite = ctrl.BlueFireSprite;
        ctrl.AutoTimeText = Label("Time", auto);
        Picture("Ready", auto, "bonus");
        ctrl.RebootTimeText = Label("Reboot", auto);
        // The reboot countdown starts hidden; the time text and Ready picture share the button.
        ctrl.RebootTimeText.gameObject.SetActive(false);

        // MessagePnl holds Window, BonusQuestion, CrystalQuestion, Cancel and Error at children 0
        // to 4; Game.Question reads child 1. Both question panels start hidden.
        var message = ctrl.MessagePnl = Make("MessagePnl", canvas, false);
        Picture("Window", message, "message");
        Picture("BonusQuestion", message, "bonus_question");
        Picture("CrystalQuestion", message, "crystal_question");
        Label("Text", Picture("Cancel", message, "button"));
        Picture("Error", message, "error", false);
        var welcome = ctrl.WelcomePnl = Make("WelcomePnl", canvas, false);
        var window = Make("Window", welcome);
        Label("Message", window);
        Picture("Error", window, "error", false);
        ctrl.CompBt = Picture("CompBt", canvas, "complete");
        var loadPnl = Picture("LoadPnl", canvas, "loading", false);
        // Starts active; Game's "store" command only works while it is active in the hierarchy.
        DangoBanner = Picture("DangoBanner", canvas, "dango_banner");

        OptionButton = Add<MagiOptionButton>(Picture("OptionButton", canvas, "option"));
        OptionButton.OptionCvs = option;
        // The GameCtrl fields take the GameController object, not the controller component.
        OptionButton.GameCtrl = gc;
        ResetText = Add<Reset>(Make("Reset", canvas));
        Add<Text>(ResetText.gameObject);
        ResetText.GameCtrl = gc;
        var fade = Make("Fade", canvas);
        var magiFade = Add<MagiFade>(fade);
        magiFade.GameCtrl = gc;
        magiFade.Tut2 = Art("tutorial2");
        Event(fade, "FadeIn", 1);
        Picture("Tutorial", fade, "tutorial1", false);
        Picture("Tutorial3", fade, "tutorial3", false);
        ctrl.ParParent = Make("ParParent", canvas);
        ctrl.InjectionNumber = number;

        ctrl.BonusBGM = Sound("BonusBGM", "bonus_bgm");
        Add<MagiSoundController2>(ctrl.BonusBGM);
        // Ordered release, break, button; the controller reads them by index.
        ctrl.se = new[] { new AudioClip { name = "se_release" }, new AudioClip { name = "se_break" }, new AudioClip { name = "se_button" } };

        var ads = Make("AdMob");
        // Also handed to the controller; Game reads Scenes.Ads for the banner and the store link.
        Ads = ctrl.adMob = Add<AdMob>(ads);
        Ads.GameCtrl = gc;
        Ads.DangoBanner = DangoBanner;
        Ads.LoadPnl = loadPnl;
    }
}
