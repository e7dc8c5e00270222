using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using C = HexaObjectDefine.ColorType;

// Level end and shuffle, hints, tutorial steps, and the rules they rest on. Levels 11 to 14 of the
// bundled data are one column of cells, x 2, y 2 down to 8 (10 for level 14).
public class LevelEndTests
{
    // Level n from its lobby button (four to a row), with levels up to n unlocked.
    static void Play(int level, int coins = 60)
    {
        StartTests.Boot(level, coins);
        GameHost.Command("tap " + (120 + 160 * ((level - 1) % 4)) + " " + (1180 - 150 * ((level - 1) / 4)));
        GameHost.Run(4f);
    }

    static void Send(string target, string method)
    {
        Assert.Equal("", GameHost.Command("send " + target + " " + method));
        GameHost.Run(2f);
    }

    static HexaObject At(int x, int y) { return CreateManager.Instance.SelectBlockData(x, y); }

    // A person's drag (TurnTests.Drag), then the turn plays out.
    static void Drag(int x, int y, int x2, int y2, float seconds = 3f) { TurnTests.Drag(x, y, x2, y2, seconds); }

    // Level 13: one move collects its three reds; the four moves left fire as finale shots.
    [Fact]
    public void WinningSavesTheClearAndUnlocksTheNextLevel()
    {
        Play(13);
        Drag(2, 7, 2, 6, 20f);
        Assert.True(LevelClearPopup.Instance.Switch.activeSelf);
        Assert.Equal(new[] { 14, 3 }, new[] { PlayerPrefs.GetInt("LevelNum"), PlayerPrefs.GetInt("TrophyLevel_13") });
        Assert.Equal(1, GameManager.Instance.CheckCountQuest(1)); // the saved level 13 was the frontier
        Send("LevelClearPopup", "Close");
        Assert.Equal("LobbyTestScene", SceneManager.GetActiveScene().name);
        Assert.Contains("LevelBallList_4/levelButton1 (280, 730) (on)", GameHost.Command("dump levelButton"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    // From level 30 on, the first return from a clear asks for a review and later ones do not.
    [Fact]
    public void OnlyTheFirstClearFromLevel30AsksForAReview()
    {
        StartTests.Boot(30);
        foreach (bool asked in new[] { true, false })
        {
            GameHost.Command("tap 120 730");
            GameHost.Run(4f);
            Drag(2, 7, 2, 6, 20f);
            Send("LevelClearPopup", "Close");
            Assert.Equal(asked ? POPUP_DEFINE.POPUP_REVIEW : POPUP_DEFINE.PopupState.None, POPUP_DEFINE.POPUP_STATE);
            if (asked) Send("ReviewPopup", "Close");
        }
        Assert.Empty(EngineLoop.Exceptions);
    }

    // Level 14 has one move and a goal out of reach; level 12 has no three blocks of a colour to shuffle.
    [Fact]
    public void LosingOutOfMovesOrWithNoShufflePossible()
    {
        Play(14, 40);
        Drag(2, 7, 2, 6);
        Assert.True(ComtinuePopup.Instance.Switch.activeSelf);
        Send("ComtinuePopup", "ContinueButton");
        Assert.Equal(new[] { 5, 10 }, new[] { MoveManager.Instance.moveCount, LocalDataManager.Instance.myCoin });

        Play(14, 20);
        Drag(2, 7, 2, 6);
        Send("ComtinuePopup", "ContinueButton");
        Assert.Equal(POPUP_DEFINE.POPUP_COINSHOP, POPUP_DEFINE.POPUP_STATE);
        Send("InGameCoinShopPopup", "Close");
        Send("ComtinuePopup", "Close");
        Assert.True(LevelFailPopup.Instance.Switch.activeSelf);
        Send("LevelFailPopup", "RetryButton");
        Assert.Equal(new[] { 14, 1 }, new[] { GameGlobalData.NowPlayLevel, MoveManager.Instance.moveCount });

        Play(12);
        GameHost.Run(2f);
        Assert.True(LevelFailPopup.Instance.Switch.activeSelf);
        Send("LevelFailPopup", "Close");
        Assert.Equal("LobbyTestScene", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // At player level 14 (up to force_missmatch_level) the first hint comes at once; three misses force it.
    [Fact]
    public void IdleHintAfterTheDelayAndForcedAfterMisses()
    {
        Play(14);
        HintManager hint = HintManager.Instance;
        Assert.Equal(new[] { At(2, 6), At(2, 7) }, new[] { hint.nowHintList.moveBlock, hint.nowHintList.targetBlock });
        Assert.False(hint.isForceHint);
        for (int i = 0; i < 3; i++) Drag(2, 9, 2, 10, 1f);
        Assert.True(hint.isForceHint && DestroyManager.Instance.BlockBlocker.activeSelf);
        Assert.Equal(1, MoveManager.Instance.moveCount);
        Assert.Empty(EngineLoop.Exceptions);
    }

    // Level 1: two steps read with Next, the third waits for the swap it shows and refuses another. Level 2's step is skipped.
    // Level 4's step is the tile help popup.
    [Fact]
    public void TutorialStepsAdvanceAndTheHelpPopupCloses()
    {
        UnityEngine.Random.InitState(1);
        Play(1);
        TutorialManager tutorial = TutorialManager.Instance;
        Assert.Equal("Swap two neighbouring blocks to line up three of a colour.", tutorial.desText.text);
        Send("TutorialManager", "CLoseNextStep");
        Send("TutorialManager", "CLoseNextStep");
        Assert.Equal(new[] { "Drag this block to make a match.", "Teddy" }, new[] { tutorial.desText.text, tutorial.characterName.text });
        Assert.True(tutorial.isSwapAction);
        Drag(2, 2, 2, 4);
        Assert.True(tutorial.Switch.activeSelf && GameGlobalData.isTutorial);
        Drag(2, 11, 2, 10, 10f);
        Assert.False(tutorial.Switch.activeSelf || GameGlobalData.isTutorial);
        Assert.DoesNotContain("TutorialManager/", GameHost.Command("dump"));

        Play(2);
        Assert.True(TutorialManager.Instance.Switch.activeSelf);
        Send("TutorialManager", "SkipButton");
        Assert.False(TutorialManager.Instance.Switch.activeSelf || GameGlobalData.isTutorial);

        Play(4);
        Assert.Equal(POPUP_DEFINE.POPUP_PLAYTUTORIAL, POPUP_DEFINE.POPUP_STATE);
        Assert.Equal(new[] { "Paper tiles", "Match blocks on the paper tiles to clear them." }, new[] { TutorialPlayPopup.Instance.titleText.text, TutorialPlayPopup.Instance.descriptionText.text });
        Send("TutorialPlayPopup", "Close");
        Assert.False(TutorialPlayPopup.Instance.Switch.activeSelf || GameGlobalData.isTutorial);
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void MissionNeedsEveryGoalAndTheFirstStar()
    {
        Play(11);
        GoalManager goals = GoalManager.Instance;
        goals.colCount = new int[4];
        ScoreManager.Instance.currentScore = GameGlobalData.star_point_1;
        Assert.True(goals.isMissionSuccess());
        goals.colCount[3] = 1;
        Assert.False(goals.isMissionSuccess());
        goals.colCount[3] = 0;
        ScoreManager.Instance.currentScore--;
        Assert.False(goals.isMissionSuccess());
        GameGlobalData.isTreauseLevel = true;
        Assert.True(goals.isMissionSuccess());
    }

    // Gives level 11's column these colours, from y 2 down.
    static void Paint(params C[] colours)
    {
        for (int y = 2; y <= 8; y++) At(2, y).hexaObjectAttribute.colorType = colours[y - 2];
    }

    // Level 11 starts with no move, so it shuffles first.
    [Fact]
    public void ShuffleNeedsThreeOfAColourOnALine()
    {
        Play(11);
        GameHost.Run(3f);
        Assert.Equal(1, GameGlobalData.NUMBER_OF_SHUFFLES);
        Assert.Equal(TimelineManager.EventType.ReadyInput, TimelineManager.Instance.currentEventTypeRxProp.Value);
        Paint(C.Red, C.Blue, C.Green, C.Red, C.Blue, C.Green, C.Yellow);
        Assert.False(ShuffleManager.Instance.isShuffle());
        Paint(C.Red, C.Blue, C.Green, C.Red, C.Blue, C.Green, C.Red);
        Assert.True(ShuffleManager.Instance.isShuffle());
    }

    // The only move: (2,7) into (2,6) lines up reds at y 2, 4, 6. A fence on that side forbids it.
    [Fact]
    public void HintFindsTheMoveUnlessAFenceStandsBetween()
    {
        Play(11);
        Paint(C.Red, C.Green, C.Red, C.Yellow, C.Blue, C.Red, C.Purple);
        HintManager hint = HintManager.Instance;
        hint.ResetHintList();
        hint.ShowHint();
        Assert.Equal(new[] { At(2, 6), At(2, 7) }, new[] { hint.nowHintList.moveBlock, hint.nowHintList.targetBlock });
        hint.ResetHintList();
        CreateManager.Instance.SelectTileData(2, 6).isFence[(int)TileObject.Direction.RightBottom] = true;
        hint.ShowHint();
        Assert.Null(hint.nowHintList);
    }
}
