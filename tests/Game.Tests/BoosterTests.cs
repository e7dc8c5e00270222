/*
 * Drives the game through GameHost text commands (tap, down, drag, up, send, dump) and moves
 * engine time on with GameHost.Run, then checks the state of the game's singletons: booster counts
 * in LocalDataManager, popup switches, blocks by cell through CreateManager, and the current
 * TimelineManager event. Each test boots level 3 with StartTests.Boot and taps into the level.
 * Each test ends by requiring that EngineLoop recorded no exceptions. Do is the shared step: it
 * fails the test if a command answers with any text, then runs the given seconds.
 */
using UnityEngine;
using Xunit;

// Boosters and the developer panel, on level 3 from the start.
public class BoosterTests
{
    static void Do(string command, float seconds = 1f)
    {
        Assert.Equal("", GameHost.Command(command));
        GameHost.Run(seconds);
    }

    /// <summary>
    /// Block at board cell (x, y) as CreateManager holds it; a null result is read as an emptied
    /// cell.
    /// </summary>
    static HexaObject At(int x, int y) { return CreateManager.Instance.SelectBlockData(x, y); }

    [Fact]
    public void EachBoosterSpendsOneOnALiftedBlockAndAtZeroOpensTheShop()
    {
        StartTests.Boot(3);
        // Taps the level 3 lobby button: LevelEndTests.Play puts level n at x 120 + 160 * ((n - 1)
        // % 4), y 1180 - 150 * ((n - 1) / 4), which for n = 3 gives (440, 1180). The 4 seconds let
        // the level load.
        Do("tap 440 1180", 4f);
        LocalDataManager l = LocalDataManager.Instance;

        // Punch gun, dart and net: a tap on a lifted block sends it down the destroy path.
        foreach (int id in new[] { 2, 4, 5 })
        {
            // Read afresh on each pass, because the block at this cell on the pass before was
            // destroyed.
            HexaObject block = At(2, 2);
            Do("send UIManager UseItem " + id);
            Assert.True(ItemUsePopup.Instance.Switch.activeSelf);
            // A local z of -500 is how the test recognises the block as lifted while the booster
            // popup is open.
            Assert.Equal(-500f, block.transform.localPosition.z);
            // Sent without Do, so its reply goes unchecked and no time runs before the asserts
            // below see the state right after the tap.
            GameHost.Command("tap 360 937");
            Assert.Null(At(2, 2));
            Assert.False(ItemUsePopup.Instance.Switch.activeSelf);
            // Twenty seconds let the destroy and what follows play out until input is ready again.
            GameHost.Run(20f);
            Assert.Equal(TimelineManager.EventType.ReadyInput, TimelineManager.Instance.currentEventTypeRxProp.Value);
        }
        Assert.Equal(new[] { 2, 2, 2 }, new[] { l.punchGunCount, l.dartCount, l.netGunCount });
        Assert.False(GlobalDataManager.Instance.isPunchGunButton || GlobalDataManager.Instance.isDartButton || GlobalDataManager.Instance.isNetButton);
        // The net count is also checked in PlayerPrefs under "netgun".
        Assert.Equal(2, PlayerPrefs.GetInt("netgun"));
        // A dump line gives the object's path, its screen position and its quoted text, here the
        // HUD count of booster 1.
        Assert.Contains("UIManager/Item1Text (360, 640) \"2\"", GameHost.Command("dump Item1Text"));

        // The sand shovel waits for a drag onto a lifted neighbour and swaps the two.
        HexaObject a = At(2, 2), b = At(2, 4);
        Do("send UIManager UseItem 3");
        // Selecting with the shovel spends nothing yet: the count stays 3 until the drag ends.
        Do("tap 360 937");
        Assert.Equal(3, l.sandShovelCount);
        GameHost.Command("down 360 937");
        // The swap already shows after the drag, with no time run; the count drops only after the
        // release and 20 seconds.
        GameHost.Command("drag 360 847");
        Assert.Equal(new[] { b, a }, new[] { At(2, 2), At(2, 4) });
        Do("up 360 847", 20f);
        Assert.Equal(2, l.sandShovelCount);
        Assert.Equal(TimelineManager.EventType.ReadyInput, TimelineManager.Instance.currentEventTypeRxProp.Value);

        // Closing the banner spends nothing; at zero the booster opens the shop on itself.
        Do("send UIManager UseItem 15");
        Do("send ItemUsePopup Close");
        Assert.Equal(3, l.scissorCount);
        Assert.False(GlobalDataManager.Instance.isScssorsButton);
        // Takes the scissor count from 3 to 0, so the next press opens the shop instead of the
        // banner.
        l.SetMyScissor(-3);
        Do("send UIManager UseItem 15");
        Assert.True(ItemShopPopup.Instance.Switch.activeSelf);
        Assert.Equal(15, ItemShopPopup.Instance.CurrentItem);
        Assert.False(ItemUsePopup.Instance.Switch.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void DeveloperPanelButtonsRunTheirCode()
    {
        StartTests.Boot(3);
        Do("tap 440 1180", 4f);
        Assert.False(GamePlay.Instance.devObject.activeSelf);
        Do("send UIManager PauseButton");
        Assert.True(GamePlay.Instance.devObject.activeSelf);
        // The pause button also opened InGameOptionPopup, which is closed here by name.
        Do("send InGameOptionPopup Close");

        Do("send GamePlay YoYoButton");
        Assert.True(ItemShopPopup.Instance.Switch.activeSelf);
        Assert.Equal(4, ItemShopPopup.Instance.CurrentItem);
        Do("send ItemShopPopup Close");

        Do("send GamePlay AllBlockRemove", 20f);
        // Only fewer than 20 of the first goal need remain, not zero.
        Assert.True(GoalManager.Instance.colCount[0] < 20);
        Do("send GamePlay ShuffleTest", 4f);
        Assert.Equal(1, GameGlobalData.NUMBER_OF_SHUFFLES);

        // The clear button sets the moves to 0 and the score to exactly the first star's
        // threshold.
        Do("send GamePlay ClearBtn 1");
        Assert.Equal(0, MoveManager.Instance.moveCount);
        Assert.Equal(GameGlobalData.star_point_1, ScoreManager.Instance.currentScore);
        Do("send GamePlay MClear", 15f);
        Assert.True(PopupSingleton<LevelClearPopup>.Instance.Switch.activeSelf);
        Do("send GamePlay FailBtn", 2f);
        // A failed level opens ComtinuePopup, under that name.
        Assert.True(PopupSingleton<ComtinuePopup>.Instance.Switch.activeSelf);
        Assert.Empty(EngineLoop.Exceptions);
    }
}
