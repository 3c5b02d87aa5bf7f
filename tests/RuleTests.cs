/*
 * Each test seeds PlayerPrefs before Launch, drives the game with the example's commands, and then
 * checks either the screen text from Show or the saved GameStatus string. A save is a run of
 * colon-terminated slots, each either a bare number or a "level,exp" pair. Restart saves
 * PlayerPrefs and launches again on the same data, so a test can check how a second session treats
 * values the first one left behind.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void SaveFormatIsReadAndWrittenBack()
    {
        // Four slots: slot 0 holds level 3 with 12.5 exp, slots 1 and 2 hold no pair, and slot 3
        // holds level 7 with 40 exp.
        Launch("3,12.5:00:0:7,40:");
        var screen = Show();
        Assert.Contains("Gage0/Exp: 12.5", screen);
        Assert.Contains("Gage0/Next: 4", screen);
        Assert.Contains("[crystal] at (-3.0, 0.0, 0.0)", screen);
        Assert.Contains("Gage3/Level: Lv.7", screen);
        Assert.Contains("Gage3/Exp: 40", screen);
        // Slot 2 was "0" and becomes "1,0", while slot 1 keeps its "00" text, so untouched slots
        // are written back as they were read.
        Run("tap 2", "tap 2");
        Assert.Equal("3,12.5:00:1,0:7,40:", Status);
    }

    [Theory]
    [InlineData("2,0:0:0:")]
    [InlineData("2,0:0:0:0:0:")]
    public void SaveWithoutFourSlotsGivesTheFreshBoard(string status)
    {
        Launch(status);
        var screen = Show();
        // Both three slots and five slots give the same single-monster board, so a save is only
        // used when it has exactly four slots.
        Assert.Single(Regex.Matches(screen, @"\[monster"));
        Assert.Contains("[monster001] at (0.0, 3.0, 0.0)", screen);
    }

    [Fact]
    public void PowerComingInIsCappedAndGreetedOnlyAfterThreeMinutes()
    {
        PlayerPrefs.SetFloat("magiPoint", 150);
        // The last update was six hours ago, yet the power stops at 200 rather than growing
        // freely.
        PlayerPrefs.SetInt("LastUpdateTime", Now - 21600);
        Launch("1,0:0:0:0:");
        Assert.Contains("WelcomePnl/Window/Message: 魔力が50％溜まりました", Show());
        Assert.Equal(200f, PlayerPrefs.GetFloat("magiPoint"));
        Run("tap 2", "tap 2");
        Assert.Equal("1,0:0:0:0:", Status);
        // Only after the panel is cancelled do the taps place a level-1 monster in slot 2, and the
        // power stays at 200.
        Run("cancel", "tap 2", "tap 2");
        Assert.DoesNotContain("WelcomePnl", Show());
        Assert.Equal("1,0:0:1,0:0:", Status);
        Assert.Equal(200f, PlayerPrefs.GetFloat("magiPoint"));

        PlayerPrefs.SetFloat("magiPoint", 100);
        // 170 seconds is under the three-minute mark, so power grows a little with no greeting.
        PlayerPrefs.SetInt("LastUpdateTime", Now - 170);
        Restart();
        Assert.DoesNotContain("WelcomePnl", Show());
        Assert.Equal(100.8f, PlayerPrefs.GetFloat("magiPoint"), 1);
    }

    [Fact]
    public void MissingVideoForTheWelcomePanelShowsItsError()
    {
        PlayerPrefs.SetInt("LastUpdateTime", Now - 3600);
        Launch("1,0:0:0:0:");
        // With the video failing, the panel shows its error in place of the message, and cancel
        // still closes it.
        Run("video fail", "watch", "wait 1.5");
        var screen = Show();
        Assert.Contains("WelcomePnl/Window/Error [error]", screen);
        Assert.DoesNotContain("WelcomePnl/Window/Message", screen);
        Run("cancel");
        Assert.DoesNotContain("WelcomePnl", Show());
    }

    [Fact]
    public void LevelUpRefundsExcessExpAndCascades()
    {
        PlayerPrefs.SetInt("LastCrystalTime", Now);
        Launch("2,5:3,4:3,4:0:");
        // Level 2 with 5 exp rises to level 3 with 0 exp, and the power ends near 102.
        Run("tap 0");
        Assert.Equal("3,0:3,4:3,4:0:", Status);
        Assert.Equal(102f, PlayerPrefs.GetFloat("magiPoint"), 1);
        // Two level-3 monsters merge into slot 2, and the leftover exp carries the result on to
        // level 5 with 3 exp.
        Run("drag 1 2");
        Assert.Equal("3,0:0:5,3:0:", Status);
        Assert.Equal(5, PlayerPrefs.GetInt("MaxLevel"));
    }

    [Fact]
    public void OnlyEqualLevelsBelowHundredMerge()
    {
        PlayerPrefs.SetInt("LastCrystalTime", Now);
        Launch("100,0:100,0:2,0:0:");
        Run("drag 0 1");
        Assert.Equal("100,0:100,0:2,0:0:", Status);
        Assert.Contains("[monster100] at (0.0, 3.0, 0.0)", Show());
        // Unequal levels swap places instead of merging.
        Run("drag 2 1");
        Assert.Equal("100,0:2,0:100,0:0:", Status);
    }

    [Fact]
    public void CrystalLotteryStaysBetweenOneAndTheLevel()
    {
        for (int level = 1; level <= 100; level++)
            for (int i = 0; i < 200; i++)
            {
                int drawn = MagiCrystalLottery.LevelLottery(level);
                // For example, level 3 allows 1 to 3, and level 40 allows 35 to 40.
                Assert.InRange(drawn, System.Math.Max(1, level - 5), level);
            }
    }

    [Fact]
    public void TradeShopRefusesAFullBoardAndTooLittlePower()
    {
        PlayerPrefs.SetInt("MaxLevel", 8);
        Launch("1,0:1,0:1,0:1,0:");
        Run("trade", "buy 2", "wait 0.1");
        var screen = Show();
        Assert.Contains("TradeShop(Clone)/Error/Message/BoardFull", screen);
        Assert.DoesNotContain("ShortOfPower", screen);

        PlayerPrefs.SetFloat("magiPoint", 10);
        // Only one slot is filled, so the board has room and power alone is the reason for the
        // refusal.
        PlayerPrefs.SetString("GameStatus", "1,0:0:0:0:");
        Restart();
        Run("trade", "buy 2", "wait 0.1");
        screen = Show();
        Assert.Contains("TradeShop(Clone)/Error/Message/ShortOfPower", screen);
        Assert.DoesNotContain("BoardFull", screen);
        Assert.Equal("1,0:0:0:0:", Status);
        Assert.Equal(10f, PlayerPrefs.GetFloat("magiPoint"), 1);
    }

    [Fact]
    public void UnknownEntriesCannotBeOpenedOrBought()
    {
        PlayerPrefs.SetInt("MaxLevel", 5);
        Launch("1,0:0:0:0:");
        // With MaxLevel 5, entry 6 is unknown and no Detail view opens.
        Run("picture", "detail 6");
        Assert.DoesNotContain("Detail", Show());
        Run("detail 5");
        Assert.Contains("Detail/Name/Text: インプ", Show());
        // Trade 3 is refused: the shop stays open and the save is unchanged.
        Run("back", "trade", "buy 3");
        Assert.Contains("TradeShop", Show());
        Assert.Equal("1,0:0:0:0:", Status);
        // The bought level-2 monster goes into the first empty slot.
        Run("buy 2");
        Assert.Equal("1,0:2,0:0:0:", Status);
    }

    [Theory]
    [InlineData(16, 12.36f)]
    [InlineData(9, 0f)]
    public void TradeListScrollsToTheLastTrade(int last, float offset)
    {
        PlayerPrefs.SetInt("LastTradeNumber", last);
        Launch("1,0:0:0:0:");
        Run("trade");
        // The first child three levels down from the shop clone is the list whose local y offset
        // is checked.
        var list = GameObject.Find("TradeShop(Clone)").transform.GetChild(0).GetChild(0).GetChild(0);
        Assert.Equal(offset, list.localPosition.y, 3);
    }
}
