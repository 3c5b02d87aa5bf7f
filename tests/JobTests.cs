/*
 * Runs the game end to end through the Play base class: each test seeds PlayerPrefs or a board
 * string, launches, feeds text commands such as tap, drag, watch and wait to Run, then checks the
 * scene dump from Show, the Status string, PlayerPrefs and console text in Out. Status lists four
 * slots, each closed by ':', where '0' is empty, '00' a crystal and 'level,exp' a monster, so a
 * level-one monster alone in slot 2 reads '0:0:1,0:0:'. The dumps place slot 0 at (0, 3), slot 1
 * at (-3, 0), slot 2 at (1, 0) and slot 3 at (4, 0).
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One test a job that the game offers, through the example's scenes and commands.
public class JobTests : Play
{
    [Fact]
    public void LaunchLoadsTheMainSceneAtCappedResolution()
    {
        // Steps at 1/30 second a frame; the Loading scene must still be active after 1 second and
        // WHmain by 1.4 seconds.
        Game = new Game(Out, 1 / 30f);
        Run("wait 1");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Run("wait 0.4");
        Assert.Equal("WHmain", SceneManager.GetActiveScene().name);
        var screen = Show();
        // The stub screen starts at 1080x2400; 720 wide at the same ratio is 2400 * 720 / 1080 =
        // 1600 high.
        Assert.Contains("screen: 720x1600", screen);
        Assert.Contains("SoundController: bgm, volume 1, played 0", screen);
        // A first launch is expected to store the sound-effect volume as 1.
        Assert.Equal(1f, PlayerPrefs.GetFloat("SE"));
    }

    [Fact]
    public void TutorialStepsThroughThreeTapsOnFirstLaunchOnly()
    {
        Launch();
        Run("wait 1");
        // On a first launch the tutorial opens by itself and each tap moves it on one step.
        Assert.Contains("Fade/Tutorial [tutorial1]", Show());
        Run("tap 1");
        Assert.Contains("Fade/Tutorial [tutorial2]", Show());
        Run("tap 1");
        Assert.Contains("Fade/Tutorial3 [tutorial3]", Show());
        Run("tap 1");
        Assert.DoesNotContain("Fade", Show());
        // The three taps went to the tutorial, not the board.
        Assert.Equal("", Status);
        Run("tap 1", "tap 1");
        // The expected board is one level-one monster in slot 0 with slot 1 still empty.
        Assert.Equal("1,0:1,0:0:0:", Status);
        Restart();
        Run("wait 1");
        // After a restart the tutorial must not come back.
        Assert.DoesNotContain("Fade", Show());
    }

    [Fact]
    public void BoardIsRestoredFromTheSave()
    {
        // Slot 2 holds a crystal ('00'); the two taps on slot 3 summon a level-one monster there.
        Launch("3,1:0:00:0:");
        Run("tap 3", "tap 3");
        Assert.Equal("3,1:0:00:1,0:", Status);
        Restart();
        // The restored scene must put the crystal at slot 2's spot (1, 0) and the new monster at
        // slot 3's (4, 0).
        var screen = Show();
        Assert.Contains("Canvas/Gage0/Level: Lv.3", screen);
        Assert.Contains("[crystal] at (1.0, 0.0, 0.0)", screen);
        Assert.Contains("[monster001] at (4.0, 0.0, 0.0)", screen);
    }

    [Fact]
    public void TwoTapsOnAnEmptySlotSummonALevelOneMonster()
    {
        Launch("1,0:0:0:0:");
        // One tap on an empty slot must not summon yet.
        Run("tap 2");
        Assert.DoesNotContain("[monster001] at (1.0, 0.0, 0.0)", Show());
        Run("tap 2");
        Assert.Equal("1,0:0:1,0:0:", Status);
        Assert.Contains("[monster001] at (1.0, 0.0, 0.0)", Show());
    }

    [Fact]
    public void TappingAMonsterSpendsPowerForExpAndLevelsItUp()
    {
        Launch("1,0:0:0:0:");
        Run("tap 0");
        // One tap gives 1 exp and costs 1 power: 100 falls to 99, checked to one decimal place.
        var screen = Show();
        Assert.Contains("InjectionNumber(Clone)/Number: +1", screen);
        Assert.Contains("Gage0/Exp: 1", screen);
        Assert.Equal(99f, PlayerPrefs.GetFloat("magiPoint"), 1);
        // The second tap fills level 1, so the monster is level 2 with exp back at 0 and drawn as
        // monster002.
        Run("tap 0");
        screen = Show();
        Assert.Contains("Gage0/Level: Lv.2", screen);
        Assert.Contains("[monster002] at (0.0, 3.0, 0.0)", screen);
        Assert.Equal("2,0:0:0:0:", Status);
        // 0.5 power is under the one-point cost of a tap, so the next tap must give no +1 and
        // change nothing.
        PlayerPrefs.SetFloat("magiPoint", 0.5f);
        Run("wait 1.5", "tap 0");
        Assert.DoesNotContain("+1", Show());
        Assert.Equal("2,0:0:0:0:", Status);
    }

    [Fact]
    public void DraggingMergesMovesSwapsOrSlidesBack()
    {
        PlayerPrefs.SetInt("LastCrystalTime", Now);
        Launch("3,1:3,2:2,0:0:");
        // Equal levels merge into the target slot: 3,1 and 3,2 give 4,3, adding the exp, and slot
        // 0 empties.
        Run("drag 0 1");
        Assert.Equal("0:4,3:2,0:0:", Status);
        // A drop on an empty slot moves the monster there.
        Run("drag 2 3");
        Assert.Equal("0:4,3:0:2,0:", Status);
        // Different levels swap places.
        Run("drag 1 3");
        Assert.Equal("0:2,0:0:4,3:", Status);
        // A drop on its own slot slides back and changes nothing.
        Run("drag 1 1");
        Assert.Equal("0:2,0:0:4,3:", Status);
        var screen = Show();
        Assert.Contains("[monster002] at (-3.0, 0.0, 0.0)", screen);
        Assert.Contains("[monster004] at (4.0, 0.0, 0.0)", screen);
        // A long press on an empty slot released over a monster leaves no swap behind.
        Run("drag 0 1", "drag 3 3");
        Assert.Equal("0:2,0:0:4,3:", Status);
    }

    [Fact]
    public void DroppingOnTheDeleteAreaDiscardsForPower()
    {
        Launch("5,0:0:0:0:");
        // Power starts at 100% here (the trade test pays 50 and shows 50%), so the level-5 monster
        // is worth 4 points.
        Run("drag 0 delete");
        Assert.Equal("0:0:0:0:", Status);
        Assert.Contains("PointText: 104%", Show());
    }

    [Fact]
    public void CrystalIsFreedByAVideoOrBroken()
    {
        Launch("1,0:00:00:0:");
        // Slots 1 and 2 both hold crystals ('00').
        Run("tap 1");
        Assert.Contains("MessagePnl/CrystalQuestion", Show());
        // The video frees slot 1's crystal as a level-one monster; tapping slot 2 and cancelling
        // breaks that crystal, so '00:00' becomes '1,0:0'.
        Run("watch", "wait 1.5", "tap 2", "cancel", "wait 0.5");
        Assert.Equal("1,0:1,0:0:0:", Status);
        Assert.Contains("Gage1/Level: Lv.1", Show());
    }

    [Fact]
    public void PowerCameInWhileAwayIsShownAndDoubledByAVideo()
    {
        PlayerPrefs.SetFloat("magiPoint", 20);
        // 10800 seconds is 3 hours; at 100% per 6 hours (tip 1 below) that adds 50%, and 20 + 50
        // shows 70%.
        PlayerPrefs.SetInt("LastUpdateTime", Now - 10800);
        Launch("1,0:0:0:0:");
        var screen = Show();
        Assert.Contains("WelcomePnl/Window/Message: 魔力が50％溜まりました 動画を見て倍にしますか？ （魔力貯蔵の上限200％）", screen);
        Assert.Contains("PointText: 70%", screen);
        // The video doubles the 50 to 100, so 20 + 100 gives 120%.
        Run("watch", "wait 1.5");
        screen = Show();
        Assert.Contains("PointText: 120%", screen);
        Assert.Contains("PowerIMG [power] at (0.0, 0.0, 0.0)", screen);
        Assert.Contains("PowerIMGR [power_reserve] at (-537.6, 0.0, 0.0)", screen);
        // During play, seconds short of a whole step count toward the next one.
        MagiNumberSetting.UpdateTime = 60;
        int last = Now - 100;
        PlayerPrefs.SetInt("LastUpdateTime", last);
        // With 60-second steps and 100 seconds gone, one step is taken and the spare 40 seconds
        // stay owed, so the stamp moves from last to last + 60.
        Run("wait 0.1");
        // UpdateTime is static, so it is put back before the assert, which could otherwise fail
        // and leave 60 for later tests.
        MagiNumberSetting.UpdateTime = 1;
        Assert.Equal(last + 60, PlayerPrefs.GetInt("LastUpdateTime"));
        // After a doubling video cannot be had, the next power that comes in is shown, not the error.
        PlayerPrefs.SetInt("LastUpdateTime", Now - 10800);
        Run("wait 0.1", "video fail", "watch", "wait 1.5", "cancel");
        PlayerPrefs.SetInt("LastUpdateTime", Now - 10800);
        Run("wait 0.1");
        screen = Show();
        Assert.Contains("WelcomePnl/Window/Message: 魔力が", screen);
        Assert.DoesNotContain("WelcomePnl/Window/Error", screen);
    }

    [Fact]
    public void BonusMakesTapsFreeForAMinuteThenCoolsDown()
    {
        Launch("1,0:0:0:0:");
        Run("bonus", "watch", "wait 3.5");
        var screen = Show();
        Assert.Contains("SoundController: bgm, volume 1, muted", screen);
        Assert.Contains("BonusBGM: bonus_bgm, volume 1, played 1", screen);
        // Full-width digits show 58 seconds left of the bonus minute.
        Assert.Contains("AutoTimeButton/Time: ００：５８", screen);
        // During the bonus, taps cost no power: two taps level the monster while magiPoint stays
        // 100.
        Run("tap 0", "tap 0");
        Assert.Equal("2,0:0:0:0:", Status);
        Assert.Equal(100f, PlayerPrefs.GetFloat("magiPoint"), 1);
        // Once the minute is over, the button shows the reboot cooldown and pressing it opens no
        // question.
        Run("wait 60", "bonus");
        screen = Show();
        Assert.Contains("SoundController: bgm, volume 1, played 0", screen);
        Assert.Contains("AutoTimeButton/Icon [reboot]", screen);
        Assert.Contains("AutoTimeButton/Reboot:", screen);
        Assert.DoesNotContain("MessagePnl", screen);
        // A bonus that ends one second from now gives a nearly full cooldown reading.
        PlayerPrefs.SetInt("AutoEndTime", Now + 1);
        Run("wait 0.1");
        Assert.Matches("AutoTimeButton/Reboot: ６０：０[０１]", Show());
        // An end time a whole AutoRebootTime ago means the cooldown is over, so the fire icon
        // returns and the question opens.
        PlayerPrefs.SetInt("AutoEndTime", Now - MagiNumberSetting.AutoRebootTime);
        Run("wait 0.1", "bonus");
        screen = Show();
        Assert.Contains("AutoTimeButton/Icon [blue_fire]", screen);
        Assert.Contains("MessagePnl/BonusQuestion", screen);
    }

    [Fact]
    public void VideoThatCannotBeHadShowsTheErrorAndAnEarlyCloseCancels()
    {
        Launch("1,0:00:0:0:");
        // With videos failing, a loading panel shows first and the error replaces it within 1.5
        // seconds.
        Run("video fail", "bonus", "watch", "wait 0.5");
        Assert.Contains("Canvas/LoadPnl [loading]", Show());
        Run("wait 1");
        var screen = Show();
        Assert.DoesNotContain("LoadPnl", screen);
        Assert.Contains("MessagePnl/Error [error]", screen);
        // After 'video skip' the video is closed early, so the crystal question is cancelled and
        // slot 1 stays '00'.
        Run("cancel", "video ok", "video skip", "tap 1", "watch", "wait 1.5");
        Assert.DoesNotContain("MessagePnl", Show());
        Assert.Equal("1,0:00:0:0:", Status);
        // After a crystal's video cannot be had, the bonus video grants the bonus.
        Run("video fail", "tap 1", "watch", "wait 1.5", "cancel", "video ok", "bonus", "watch", "wait 5.5");
        Assert.Contains("BonusBGM: bonus_bgm, volume 1, played 1", Show());
    }

    [Fact]
    public void PictureBookShowsKnownMonstersAndTheirNames()
    {
        PlayerPrefs.SetInt("MaxLevel", 3);
        Launch("1,0:0:0:0:");
        Run("picture");
        var screen = Show();
        // MaxLevel 3 unlocks three pictures; the other 97 of the 100 entries are unknown.
        Assert.Equal(3, Regex.Matches(screen, @"/Picture \[monster").Count);
        Assert.Equal(97, Regex.Matches(screen, @"\[unknown\]").Count);
        Assert.Contains("List/Entry(Clone)/Label: Lv.100", screen);
        Run("detail 2");
        Assert.Contains("PictureBook(Clone)/Detail/Name/Text: コボルト", Show());
        // Once the book is closed, taps reach the board again: tap 0 adds 1 exp, so 1,0 becomes
        // 1,1.
        Run("back", "tap 0");
        Assert.DoesNotContain("PictureBook", Show());
        Assert.Equal("1,1:0:0:0:", Status);
    }

    [Fact]
    public void TradeShopSellsKnownMonstersForPower()
    {
        PlayerPrefs.SetInt("MaxLevel", 8);
        Launch("1,0:0:0:0:");
        Run("trade");
        var screen = Show();
        // MaxLevel 8 offers four monsters, and the first entry costs 50.
        Assert.Equal(4, Regex.Matches(screen, @"/Picture \[monster").Count);
        Assert.Contains("TradeShop(Clone)/Menu/Scroll/List/Entry/Label: 50", screen);
        // The level-5 monster lands in empty slot 1, and power drops from 100% to 50%.
        Run("buy 5");
        Assert.Equal("1,0:5,0:0:0:", Status);
        Assert.Equal(5, PlayerPrefs.GetInt("LastTradeNumber"));
        screen = Show();
        Assert.DoesNotContain("TradeShop", screen);
        Assert.Contains("PointText: 50%", screen);
    }

    [Fact]
    public void OptionsShowHelpTipsAndSetVolumes()
    {
        Launch("1,0:0:0:0:");
        Run("option", "help");
        var screen = Show();
        // Help replaces the options menu.
        Assert.Contains("OptionCanvas(Clone)/Panels/Help [help]", screen);
        Assert.DoesNotContain("Panels/Menu", screen);
        // Tips 0 to 10 must each show some non-space text.
        for (int n = 0; n <= 10; n++)
        {
            Run("tips " + n);
            Assert.Matches(@"Tips/Window/Text: \S", Show());
        }
        Run("tips 1");
        Assert.Contains("Tips/Window/Text: 貯蓄魔力は自動で増えます (６時間で１００％)", Show());
        // The BGM volume must reach both music sources, and the SE volume the GameController's
        // source.
        Run("back", "sound", "bgm 0.3", "se 0.6", "privacy");
        Assert.Contains("open https://studio.example/privacy/pp.html", Out.ToString());
        screen = Show();
        Assert.DoesNotContain("Tips", screen);
        Assert.Contains("SoundController: bgm, volume 0.3", screen);
        Assert.Contains("BonusBGM: bonus_bgm, volume 0.3", screen);
        Assert.Contains("GameController: se_button, volume 0.6", screen);
        // Closing the options lets taps reach the board again.
        Run("close", "tap 0");
        Assert.DoesNotContain("OptionCanvas", Show());
        Assert.Equal("1,1:0:0:0:", Status);
    }

    [Fact]
    public void LevelHundredShowsTheTimeAttackAndTweetsAScreenshot()
    {
        Launch("1,0:0:0:0:");
        // endcheck puts slot 0 at level 99 with 80 of 100 exp, so 20 one-exp taps reach 100 and
        // max it out.
        Run("endcheck", "wait 0.1");
        var screen = Show();
        Assert.Contains("Gage0/Level: Lv.99", screen);
        Assert.Contains("Gage0/Exp: 80", screen);
        Assert.Contains("Gage0/Next: 100", screen);
        for (int i = 0; i < 20; i++) Run("tap 0");
        screen = Show();
        Assert.Contains("Gage0/Level: Lv.Max", screen);
        Assert.Contains("Canvas/CompBt [complete]", screen);
        Assert.Matches(@"CongratulationCanvas\(Clone\)/Time: 0日0時間\d+分\d+秒", screen);
        // Tweeting saves a screenshot under persistentDataPath and shares it with the hashtag.
        Run("tweet", "wait 0.1");
        Assert.Contains("share: #魔女の館  " + Application.persistentDataPath + "/Screenshot.png", Out.ToString());
        Assert.True(File.Exists(Application.persistentDataPath + "/Screenshot.png"));
        Run("back");
        Assert.DoesNotContain("CongratulationCanvas", Show());
        // The saved level is 100 with exp 0.
        Assert.Equal("100,0:0:0:0:", Status);
    }

    [Fact]
    public void ResetClearsProgressAndResumingGivesPlayBack()
    {
        PlayerPrefs.SetInt("MaxLevel", 5);
        Launch("5,3:2,0:0:0:");
        // Pausing and resuming must each reach the Reset object.
        Run("option", "pause");
        Assert.Contains("Canvas/Reset: onPause", Show());
        Run("resume", "tap 3", "tap 3");
        Assert.Contains("Canvas/Reset: onResume", Show());
        Assert.Equal("5,3:2,0:0:1,0:", Status);
        // Reset wipes the board and MaxLevel and brings back the first-launch board and tutorial.
        Run("reset", "wait 1");
        var screen = Show();
        Assert.Equal("", Status);
        Assert.Equal(1, PlayerPrefs.GetInt("MaxLevel"));
        Assert.Single(Regex.Matches(screen, @"\[monster"));
        Assert.Contains("Fade/Tutorial [tutorial1]", screen);
        // Three taps finish the tutorial; a bonus started afterwards shows its full minute as
        // 01:00.
        Run("tap 0", "tap 0", "tap 0", "bonus", "watch", "wait 1.5");
        Assert.Contains("AutoTimeButton/Time: ０１：００", Show());
    }

    [Fact]
    public void TappedBannerHidesForThirtySeconds()
    {
        Launch("1,0:0:0:0:");
        Assert.Contains("banner: shown", Show());
        // Tapping the banner hides it and opens the DangoBanner panel, whose store button opens
        // the store page.
        Run("banner", "wait 1", "store");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=ExampleStudio", Out.ToString());
        var screen = Show();
        Assert.Contains("banner: hidden", screen);
        Assert.Contains("Canvas/DangoBanner [dango_banner]", screen);
        // 29 seconds after the tap the banner is still hidden; by 31 it is shown again and the
        // panel is gone.
        Run("wait 28");
        Assert.Contains("banner: hidden", Show());
        Run("wait 2");
        screen = Show();
        Assert.Contains("banner: shown", screen);
        Assert.DoesNotContain("DangoBanner", screen);
    }

    [Fact]
    public void BackKeyQuits()
    {
        Launch("1,0:0:0:0:");
        // Escape must end in Application.Quit, which in the stub sets Host.QuitRequested.
        Run("escape");
        Assert.True(Host.QuitRequested);
    }
}
