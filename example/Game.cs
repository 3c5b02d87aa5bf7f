// The engine's part of a phone: frames, the player's finger and the scene's buttons, one typed
// command at a time. Each command is a run of input changes, one frame after each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using SocialConnector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the engine through Host: a caller alternates Next on a command's enumerator with Frame,
/// so each yield of a command is one engine frame. Commands look up their targets in Scenes and the
/// active hierarchy at the moment the command is built, not when it was typed.
/// </summary>
public class Game
{
    // Where the buttons are pressed: away from the board.
    static readonly Vector3 ButtonPoint = new Vector3(6, 6);
    /// <summary>
    /// Commands that need no frame return this; an empty enumeration makes the first Next false, so
    /// Run steps no frame for them.
    /// </summary>
    static readonly object[] Nothing = new object[0];

    readonly TextWriter output;
    readonly float step;
    readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// Keyed by the first word of a line; each entry gets the whole split line, so a[1] and a[2]
    /// are its arguments. A missing argument throws IndexOutOfRangeException inside Command's try
    /// and is printed there.
    /// </summary>
    readonly Dictionary<string, Func<string[], IEnumerable>> commands;
    /// <summary>
    /// Engine time in seconds as of the last Frame; Wait compares against it, so it only moves when
    /// Frame is called.
    /// </summary>
    double now;
    bool paused;

    // A step of 0 runs frames in real time; tests give a fixed one.
    public Game(TextWriter output, float step = 0)
    {
        this.output = output;
        this.step = step;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        // "drag" with the word delete as its target aims at the DeleteArea instead of a slot.
        // "wait" parses with InvariantCulture so "0.5" reads the same in any locale. The
        // throw-expressions in "banner" and "store" fail while the command is built, so Command
        // prints the reason and no frame runs.
        commands = new Dictionary<string, Func<string[], IEnumerable>>
        {
            ["tap"] = a => Tap(Slot(a[1])),
            ["drag"] = a => Drag(Slot(a[1]), a[2] == "delete" ? Scenes.DeleteArea.transform.position : Slot(a[2])),
            ["wait"] = a => Wait(double.Parse(a[1], CultureInfo.InvariantCulture)),
            ["show"] = a => Do(Show),
            ["picture"] = a => Button(Ctrl.PictureButton),
            ["trade"] = a => Button(Ctrl.TradeButton),
            ["bonus"] = a => Button(Ctrl.AutoButton),
            ["option"] = a => Button(Scenes.OptionButton.OptionOpen),
            ["watch"] = a => Question(true),
            ["cancel"] = a => Question(false),
            ["video"] = a => Video(a[1]),
            ["detail"] = a => Entry<MagiPictureMenuController>(a[1], 1, (m, image) => m.ShowDetails(image)),
            ["buy"] = a => Entry<MagiTradeMenuController>(a[1], 2, (m, image) => m.TradeButton(image)),
            ["back"] = a => Back(),
            ["help"] = a => Button(Open<MagiOptionWindow>().HelpOpen),
            ["sound"] = a => Button(Open<MagiOptionWindow>().SoundOpen),
            ["tips"] = a => Tips(int.Parse(a[1])),
            ["close"] = a => Button(Open<MagiOptionWindow>().WindowClose),
            ["privacy"] = a => Button(Open<MagiOptionWindow>().LinkPP),
            ["bgm"] = a => Volume(0, a[1], w => w.BGMVol()),
            ["se"] = a => Volume(1, a[1], w => w.SEVol()),
            ["tweet"] = a => Tweet(),
            ["banner"] = a => Scenes.Ads.bannerView.Shown ? Do(Scenes.Ads.bannerView.Tap) : throw new InvalidOperationException("the banner is not shown"),
            ["store"] = a => Scenes.DangoBanner.activeInHierarchy ? Button(Scenes.Ads.LinkDngy) : throw new InvalidOperationException("the placeholder banner is not shown"),
            ["reset"] = a => Button(Scenes.ResetText.ResetBt),
            ["endcheck"] = a => Button(Scenes.ResetText.EndCheckBt),
            ["pause"] = a => Do(() => Host.Pause(paused = true)),
            ["resume"] = a => Do(() => Host.Pause(paused = false)),
            ["escape"] = a => Key(KeyCode.Escape),
            ["quit"] = a => Do(Application.Quit),
        };
    }

    // True once the main scene has run a frame.
    public bool Ready { get; private set; }

    // One frame, unless the app is paused; time goes on either way.
    public void Frame()
    {
        // With a fixed step, time moves exactly step per call (step 0.1 gives now 0.1, 0.2, 0.3…);
        // otherwise it is wall-clock time since the Game was made, so deltaTime is the real gap
        // between calls.
        double t = step > 0 ? now + step : clock.Elapsed.TotalSeconds;
        float deltaTime = (float)(t - now);
        now = t;
        if (paused) return;
        // Checked before Step, and Host only swaps scenes at the end of a step, so this turns true
        // on the first frame that begins with WHmain active.
        Ready = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "WHmain";
        Host.Step(deltaTime);
    }

    // The frames of one command; an unknown command or a missing target prints one line.
    public IEnumerable Command(string line)
    {
        // Runs of spaces count as one, so a blank line gives no words and returns without a frame.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return Nothing;
        if (!commands.TryGetValue(a[0], out var command))
        {
            output.WriteLine("unknown command: " + a[0]);
            return Nothing;
        }
        // Only catches what happens while the enumeration is built (a bad slot number, a closed
        // window); failures in the frames themselves surface through Next.
        try { return command(a); }
        catch (Exception e)
        {
            output.WriteLine(a[0] + ": " + e.Message);
            return Nothing;
        }
    }

    /// <summary>
    /// Each call advances a command to its next frame; an exception in a command's own steps is
    /// printed and ends that command, here or in Run.
    /// </summary>
    public bool Next(IEnumerator command)
    {
        try { return command.MoveNext(); }
        catch (Exception e)
        {
            output.WriteLine(e.Message);
            return false;
        }
    }

    // Runs a command to its end.
    public void Run(string line)
    {
        // Each true from Next is followed by exactly one Frame, so the input a command sets before
        // a yield is what that frame's Update sees.
        var command = Command(line).GetEnumerator();
        while (Next(command)) Frame();
    }

    /// <summary>
    /// Scenes.Controller is only set when WHmain is built, so until then every command that needs
    /// it fails with this message.
    /// </summary>
    static MagiGameController Ctrl => Scenes.Controller ?? throw new InvalidOperationException("the game is still loading");

    /// <summary>
    /// n indexes Scenes.Slots, 0 to 3; a number outside that range, or one that is not a number,
    /// throws and Command prints it.
    /// </summary>
    static Vector3 Slot(string n) => Scenes.Slots[int.Parse(n)].transform.position;

    /// <summary>
    /// Depth-first, each parent before its children, but it stops at any object whose activeSelf is
    /// false, so the active children of a hidden object are skipped too.
    /// </summary>
    static IEnumerable<GameObject> Active(Transform t) =>
        t.gameObject.activeSelf ? Enumerable.Range(0, t.childCount).SelectMany(i => Active(t.GetChild(i))).Prepend(t.gameObject) : Enumerable.Empty<GameObject>();

    /// <summary>
    /// The first T found on an active object, roots in Host's order; null when there is none, for
    /// example while no menu is open.
    /// </summary>
    static T Find<T>() where T : Component => Host.Roots.SelectMany(r => Active(r.transform)).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    static T Open<T>() where T : Component => Find<T>() ?? throw new InvalidOperationException("no " + typeof(T).Name + " is open");

    /// <summary>
    /// The action runs when the command is built, not on a frame, so Command prints anything it
    /// throws.
    /// </summary>
    static IEnumerable Do(Action action)
    {
        action();
        return Nothing;
    }

    /// <summary>
    /// Press and release land on separate frames, so one Update sees the press and the next sees
    /// the release.
    /// </summary>
    static IEnumerable Tap(Vector3 at)
    {
        Host.Press(at);
        yield return null;
        Host.Release(at);
        yield return null;
    }

    // Held past TappingMargin over the target, released there, then the board settles.
    IEnumerable Drag(Vector3 from, Vector3 to)
    {
        Host.Press(from);
        yield return null;
        // Wait is lazy, so its end is taken after the press frame; with Scenes.Margin at 0.2 the
        // finger then rests on the target for 0.4 s of engine time.
        foreach (var frame in Wait(Scenes.Margin * 2)) { Host.Move(to); yield return frame; }
        Host.Release(to);
        foreach (var frame in Wait(0.5)) yield return frame;
    }

    IEnumerable Wait(double seconds)
    {
        // When seconds is 0 or less, nothing is yielded. With a step of 0.1, waiting 0.5 yields
        // about five frames; summed floating-point steps can add one more.
        for (double end = now + seconds; now < end;) yield return null;
    }

    // A press and release on a button, which runs its handler on release.
    static IEnumerable Button(Action click)
    {
        // ButtonPoint keeps the touch off the board, so Update sees a real press and release
        // without hitting a slot. The handler is called straight after the release, before that
        // frame's Update runs.
        Host.Press(ButtonPoint);
        yield return null;
        Host.Release(ButtonPoint);
        click();
        yield return null;
    }

    static IEnumerable Key(KeyCode key)
    {
        Host.PressKey(key);
        yield return null;
    }

    static IEnumerable Question(bool watch)
    {
        var ctrl = Ctrl;
        // Cancel presses CancelButton for either question. Otherwise child 1 of MessagePnl, which
        // Scenes builds as BonusQuestion, tells the bonus question from the crystal one. When both
        // panels are open, MessagePnl wins.
        if (ctrl.MessagePnl.activeSelf)
            return Button(!watch ? ctrl.CancelButton : ctrl.MessagePnl.transform.GetChild(1).gameObject.activeSelf ? ctrl.AutoReward : ctrl.CrystalReward);
        if (ctrl.WelcomePnl.activeSelf)
            return Button(watch ? ctrl.DoublePointReward : ctrl.DoublePointCancel);
        throw new InvalidOperationException("no question is open");
    }

    // How the next rewarded video goes: watched, closed early, or no ad to be had.
    static IEnumerable Video(string how)
    {
        var ad = RewardBasedVideoAd.Instance;
        // These flags are only read by the ad's next LoadAd and Show; "skip" leaves Available as
        // it was, and "fail" leaves CloseEarly.
        if (how == "ok") { ad.Available = true; ad.CloseEarly = false; }
        else if (how == "skip") ad.CloseEarly = true;
        else if (how == "fail") ad.Available = false;
        else throw new FormatException("say ok, skip or fail");
        return Nothing;
    }

    // The picture of the entry of a level in the open list; the list starts at level first.
    static IEnumerable Entry<T>(string level, int first, Action<T, Image> click) where T : Component
    {
        var menu = Open<T>();
        // The picture list starts at level 1 and the trade list at level 2. So "detail 1" is entry
        // 0, "buy 2" is entry 0 and "buy 100" is entry 98, which is 100 - first, the last index
        // allowed.
        int index = int.Parse(level) - first;
        if (index < 0 || index > 100 - first) throw new InvalidOperationException("no entry for level " + level);
        // Each entry's child 0 is its Picture, as Scenes.Menu builds it.
        var image = menu.GetComponent<MagiButtonLayout>().Viewport.GetChild(index).GetChild(0).GetComponent<Image>();
        return Button(() => click(menu, image));
    }

    static IEnumerable Back()
    {
        // When several are open, the order decides: picture book first, then trade shop, then
        // congratulations. The option window counts only when its child 1, the Tips window in
        // Scenes, is active.
        var picture = Find<MagiPictureMenuController>();
        if (picture != null) return Button(picture.BackButton);
        var trade = Find<MagiTradeMenuController>();
        if (trade != null) return Button(trade.BackButton);
        var congratulations = Find<MagiCongratulationsCanvas>();
        if (congratulations != null) return Button(congratulations.BackBt);
        var window = Find<MagiOptionWindow>();
        if (window != null && window.transform.GetChild(1).gameObject.activeSelf) return Button(window.BackBt);
        throw new InvalidOperationException("nothing to go back from");
    }

    static IEnumerable Tips(int n)
    {
        var window = Open<MagiOptionWindow>();
        return Button(() => window.TipsOpen(n));
    }

    // The sound panel's slider moved to a value.
    static IEnumerable Volume(int index, string value, Action<MagiOptionWindow> apply)
    {
        var window = Open<MagiOptionWindow>();
        // Child 0 of the option window is Panels and child 2 of Panels is Sound; index 0 picks BGM
        // and 1 picks SE, each with its Slider as child 0.
        var panel = window.transform.GetChild(0).GetChild(2);
        if (!panel.gameObject.activeSelf) throw new InvalidOperationException("the sound panel is not open");
        var slider = panel.GetChild(index).GetChild(0).GetComponent<Slider>();
        // Parsed before any frame, so a bad number is printed by Command and the slider is left as
        // it was.
        float v = float.Parse(value, CultureInfo.InvariantCulture);
        // The slider is set before apply, so BGMVol or SEVol reads the new value on the release
        // frame.
        return Button(() => { slider.value = v; apply(window); });
    }

    static IEnumerable Tweet()
    {
        var canvas = Open<MagiCongratulationsCanvas>();
        // Child 1 of the congratulations canvas is the Tweet object; child 0 is its Time label.
        var tweet = canvas.transform.GetChild(1).GetComponent<MagiTweetButton>();
        return Button(() => { canvas.TweetSE(); tweet.Tweet(); });
    }

    // What the screen holds: texts, pictures, sounds, the ad banner and the screen size.
    void Show()
    {
        foreach (var root in Host.Roots) Print(root.transform, root.name);
        output.WriteLine("banner: " + (Scenes.Ads.bannerView.Shown ? "shown" : "hidden"));
        output.WriteLine("screen: " + Screen.width + "x" + Screen.height);
    }

    void Print(Transform t, string path)
    {
        // A hidden object hides its whole subtree, as in Active.
        if (!t.gameObject.activeSelf) return;
        var text = t.GetComponent<Text>();
        // Newlines are replaced so each text stays on one output line.
        if (text != null && text.enabled) output.WriteLine(path + ": " + text.text.Replace("\n", " "));
        var image = t.GetComponent<Image>();
        // Images with no sprite are left out, such as the Detail Picture that Scenes builds with a
        // null sprite.
        if (image != null && image.enabled && image.sprite != null) output.WriteLine(path + " [" + image.sprite.name + "] at " + t.position);
        var audio = t.GetComponent<AudioSource>();
        // A source with no clip prints an empty name.
        if (audio != null) output.WriteLine(path + ": " + audio.clip?.name + ", volume " + audio.volume + (audio.mute ? ", muted" : "") + ", played " + audio.Plays);
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
