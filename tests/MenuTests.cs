/*
 * Drives the menu, level, coin, store, hint, pause, lost and sound panels through the GameTest
 * helpers. Tests start the game or enter a level, find panels with Find and call their button
 * handlers directly. They then check alpha, active flags, sprites, saved PlayerPrefs values and
 * LevelManager state. Time is advanced with Host.Step or Host.Run before checking anything that
 * animates or is destroyed. Destroyed objects are tested with == null, because Unity's overloaded
 * equality reports a destroyed object as null while the C# reference itself is not null.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void HomePageOpensLevelSelectAndMore()
    {
        StartGame();
        Panel_HomePage home = Find<Panel_HomePage>();
        Vector3 start = home.startObj.position;
        // Moving the start object away first lets the later position check prove that SelectLevel
        // puts it back where it began.
        home.startObj.position = new Vector3(0, 300, 0);

        home.SelectLevel();
        Assert.Equal(1, Alpha(Find<Panel_SelectLevel>()));
        Assert.Equal(start, home.startObj.position);

        // Popping the level select goes back to the home page before More is tried.
        UIManager.Instance.PopPanel();
        home.More();
        Assert.NotNull(Find<Panel_More>());
    }

    [Fact]
    public void MoreMarksOneChoiceAndOpensTheNotAvailablePanel()
    {
        StartGame();
        Find<Panel_HomePage>().More();
        Panel_More more = Find<Panel_More>();

        // Only the chosen option carries the isSelect sprite and the other two show noSelect, so
        // choosing option 3 after option 2 clears option 2.
        more.Select_2();
        Assert.Equal(new[] { more.noSelect, more.isSelect, more.noSelect }, new[] { more.select_1.sprite, more.select_2.sprite, more.select_3.sprite });
        more.Select_3();
        Assert.Equal(new[] { more.noSelect, more.noSelect, more.isSelect }, new[] { more.select_1.sprite, more.select_2.sprite, more.select_3.sprite });

        // Pay and Share both open the not-available panel. OK destroys it, and the frame step lets
        // Unity's deferred Destroy finish before the == null check.
        more.Pay();
        Panel_Unrealized unrealized = Find<Panel_Unrealized>();
        unrealized.OnClickOK();
        Host.Step(Frame);
        Assert.True(unrealized == null);
        more.Share();
        Assert.NotNull(Find<Panel_Unrealized>());
        Find<Panel_Unrealized>().OnClickOK();

        // Close is expected to destroy the More panel itself, checked one frame later for the same
        // reason.
        more.Close();
        Host.Step(Frame);
        Assert.True(more == null);
    }

    [Fact]
    public void SavedProgressOpensLevelsAndAFirstPassShrinksItsMarker()
    {
        // Level 3 is registered with an empty setup so it can be opened and passed below.
        RegisterLevel(3, scene => { });
        // With 3 passed to StartGame, the expected progress marks levels 1 and 2 Pass, level 3
        // Open and level 4 Lock.
        StartGame(3);
        Assert.Equal(new[] { LevelState.Pass, LevelState.Pass, LevelState.Open, LevelState.Lock }, LevelManager.levelStates.Take(4));
        Panel_SelectLevel select = Find<Panel_SelectLevel>();
        // The passed marker shows for each Pass level and the open marker only for level 3. An
        // already passed level's marker rests at scale 1.
        Assert.Equal(new[] { true, true, false }, select.Image_PassLevel.Take(3).Select(o => o.activeSelf));
        Assert.Equal(new[] { false, false, true, false }, select.Image_OpenLevel.Take(4).Select(o => o.activeSelf));
        Assert.Equal(1, select.Image_PassLevel[1].transform.GetChild(0).localScale.x);

        Find<Panel_HomePage>().SelectLevel();
        // Level 4 is locked, so selecting it must not create its level panel.
        select.SelectLevel_4();
        Assert.Null(GameObject.Find("Panel_Level_4(Clone)"));

        // Passing level 3 for the first time shows its marker at scale 3, which is expected to
        // shrink to between 0.9 and 1 within half a second.
        OpenLevel(3).PassLevel();
        Transform mark = select.Image_PassLevel[2].transform.GetChild(0);
        Assert.True(mark.gameObject.activeInHierarchy);
        Assert.Equal(3, mark.localScale.x);
        Host.Run(0.5f, Frame);
        Assert.InRange(mark.localScale.x, 0.9f, 1f);
    }

    [Fact]
    public void PassingALevelOpensTheNextAndSavedProgressNeverGoesBack()
    {
        // Tagging the scene's Player child lets the test check that passing the level removes it.
        RegisterLevel(1, scene => Child(scene, "Player").tag = "Player");
        RegisterLevel(2, scene => { });
        StartGame();
        Find<Panel_HomePage>().SelectLevel();

        Panel_Level_Base level1 = OpenLevel(1);
        // The level's main scene is expected as the first child of the level panel.
        GameObject scene = level1.transform.GetChild(0).gameObject;
        Assert.Equal("Panel_MainScene_1(Clone)", scene.name);
        Assert.Equal(1, LevelManager.currentLevel);
        Assert.Equal(1, Alpha(level1));
        // Passing destroys the scene (visible after one frame), hides the level panel, marks level
        // 1 FirstPass, opens level 2 and saves currentMaxLevel as 2.
        level1.PassLevel();
        Host.Step(Frame);
        Assert.True(scene == null);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
        Assert.Equal(0, Alpha(level1));
        Assert.Equal(new[] { LevelState.FirstPass, LevelState.Open }, LevelManager.levelStates.Take(2));
        Assert.Equal(2, PlayerPrefs.GetInt("currentMaxLevel"));

        // Trace: passing level 2 raises currentMaxLevel to 3. Replaying level 1 turns its
        // FirstPass into Pass but leaves the saved maximum at 3 instead of lowering it to 2.
        OpenLevel(2).PassLevel();
        OpenLevel(1).PassLevel();
        Assert.Equal(LevelState.Pass, LevelManager.levelStates[0]);
        Assert.Equal(3, PlayerPrefs.GetInt("currentMaxLevel"));

        // After a restart, the saved maximum of 3 alone must reopen level 3.
        Restart();
        StartGame();
        Assert.Equal(LevelState.Open, LevelManager.levelStates[2]);
    }

    [Fact]
    public void CoinsComeFromSavedDataAndEachChangeIsShownAndSaved()
    {
        StartGame();
        // A fresh start is expected to show 100 coins, both in Money and in the text.
        Assert.Equal(100, Gold.Money);
        Assert.Equal("100", Gold.moneyText.text);

        // Trace: 100 - 30 = 70, then 70 + 50 = 120. Each change updates the text and the saved
        // PlayerMoney value, which a restart reads back.
        Gold.Consumption(30);
        Assert.Equal("70", Gold.moneyText.text);
        Gold.TopUpRecharge(50);
        Assert.Equal("120", Gold.moneyText.text);
        Assert.Equal(120, PlayerPrefs.GetInt("PlayerMoney"));

        Restart();
        StartGame();
        Assert.Equal("120", Gold.moneyText.text);
    }

    [Fact]
    public void SpendingPastTheBalanceOrToppingUpPast10000IsRefusedWithItsNotice()
    {
        StartGame();
        Gold gold = Gold;
        // 101 exceeds the balance of 100, so the spend is refused with the notice at child 1 and
        // Money stays 100. Spending exactly 100 is allowed and leaves 0.
        gold.Consumption(101);
        Assert.True(gold.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(100, gold.Money);
        gold.Consumption(100);
        Assert.Equal(0, gold.Money);

        // The top-up limit is inclusive: 10001 is refused with the notice at child 0, while 10000
        // takes 0 to exactly 10000.
        gold.TopUpRecharge(10001);
        Assert.True(gold.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0, gold.Money);
        gold.TopUpRecharge(10000);
        Assert.Equal(10000, gold.Money);
    }

    [Fact]
    public void StoreTopsUpBelowEachLimitAndTogglesTheNoticeAtIt()
    {
        // Trace from 9500: X480 gives 9980. X66 would reach 10046, so it is refused and shows the
        // notice, and a second refused X66 hides it again. X15 gives 9995. X20 would reach 10015,
        // so it is refused and the notice shows.
        PlayerPrefs.SetInt("PlayerMoney", 9500);
        EnterLevel<Player_1>(1).Store();
        Panel_Store store = Find<Panel_Store>();

        store.X480();
        Assert.Equal(9980, Gold.Money);
        store.X66();
        Assert.True(store.overfulfilTheQuota.activeSelf);
        store.X66();
        Assert.False(store.overfulfilTheQuota.activeSelf);
        store.X15();
        Assert.Equal(9995, Gold.Money);
        store.X20();
        Assert.Equal(9995, Gold.Money);
        Assert.True(store.overfulfilTheQuota.activeSelf);

        // Close is expected to destroy the store panel, checked after one frame.
        store.Close();
        Host.Step(Frame);
        Assert.True(store == null);
    }

    /// <summary>
    /// Reads the Text on the first child of a hint text panel, where the bought hint is written.
    /// </summary>
    static Text HintText(GameObject panelText)
    {
        return panelText.transform.GetChild(0).GetComponent<Text>();
    }

    [Fact]
    public void BoughtHintsAreShownAndRestoredWhenReopened()
    {
        Player_1 player = EnterLevel<Player_1>(1);
        // Clearing the gyroscope flag first lets the check after Close prove that closing the hint
        // panel sets it back to true.
        Player_4.isDetectionGyroscope = false;
        player.Hint();
        Panel_Hint hint = Find<Panel_Hint>();

        // Hint 2 cannot be selected before it is bought, so its selection mark stays hidden.
        hint.SelectHint_2();
        Assert.False(hint.selectHint_2.activeSelf);
        // Buying hint 1 costs 5 coins (100 to 95) and fills its text panel.
        hint.BuyHint_1();
        Assert.Equal(95, Gold.Money);
        Assert.Equal("别让他睡觉！", HintText(hint.Panel_Text_1).text);
        hint.BuyHint_2();
        hint.SelectHint_2();
        Assert.True(hint.selectHint_2.activeSelf);

        hint.Close();
        Host.Step(Frame);
        Assert.True(hint == null);
        Assert.True(Player_4.isDetectionGyroscope);

        // Reopening rebuilds the panel from what was bought. Texts 1 and 2 are shown and text 3 is
        // hidden. The hint 2 selection comes back and hint 1 stays unselected.
        player.Hint();
        hint = Find<Panel_Hint>();
        Assert.Equal(new[] { true, true, false }, new[] { hint.Panel_Text_1, hint.Panel_Text_2, hint.Panel_Text_3 }.Select(o => o.activeSelf));
        Assert.Equal("看看柜子有什么好东西", HintText(hint.Panel_Text_2).text);
        Assert.True(hint.selectHint_2.activeSelf);
        Assert.False(hint.selectHint_1.activeSelf);
    }

    [Fact]
    public void AHintNeedsTheOneBeforeItAndEnoughCoins()
    {
        // With 14 coins, hint 1 leaves 9. Hint 3 cannot be selected while hint 2 is unbought. Hint
        // 2 is refused at 9 coins with the NoMoney notice, no text and no charge.
        PlayerPrefs.SetInt("PlayerMoney", 14);
        EnterLevel<Player_1>(1).Hint();
        Panel_Hint hint = Find<Panel_Hint>();

        hint.BuyHint_1();
        hint.SelectHint_3();
        Assert.False(hint.selectHint_3.activeSelf);
        hint.BuyHint_2();
        Assert.True(hint.NoMoney.activeSelf);
        Assert.False(hint.Panel_Text_2.activeSelf);
        Assert.Equal(9, Gold.Money);
        hint.NoMoneyClose();
        Assert.False(hint.NoMoney.activeSelf);
    }

    [Fact]
    public void PauseSlidesTheSoundSwitchAndContinuesRestartsOrGoesHome()
    {
        Player_1 player = EnterLevel<Player_1>(1);
        AudioManager audioManager = Tagged<AudioManager>("AudioManager");
        // Opening pause swaps the player's pause button to the level's own sprite and places the
        // sound bar at x 50, with sound on.
        player.Pause();
        Panel_Pause pause = Find<Panel_Pause>();
        Assert.Same(Resources.Load<Sprite>("Level_1/Pause"), player.pauseImage.sprite);
        Assert.Equal(50, pause.AudioBar.position.x);

        Host.Step(Frame);
        // The sound switch slides before it takes effect: at 0.2 s the listener is still unpaused,
        // and by 0.5 s it is paused with audioState false.
        pause.Level_ChangeAudioPlay();
        Host.Run(0.2f, Frame);
        Assert.False(AudioListener.pause);
        Host.Run(0.3f, Frame);
        Assert.True(AudioListener.pause);
        Assert.False(audioManager.audioState);

        // Continue restores the common pause sprite and destroys the pause panel.
        pause.Continue();
        Assert.Same(Resources.Load<Sprite>("Common/Pause"), player.pauseImage.sprite);
        Host.Step(Frame);
        Assert.True(pause == null);

        player.Pause();
        pause = Find<Panel_Pause>();
        // A new pause panel starts with the bar at x -50, matching sound now being off. Switching
        // back unpauses and sets audioState true.
        Assert.Equal(-50, pause.AudioBar.position.x);
        Host.Step(Frame);
        pause.Level_ChangeAudioPlay();
        Host.Run(0.5f, Frame);
        Assert.False(AudioListener.pause);
        Assert.True(audioManager.audioState);

        // Resart replaces the player with a new one tagged Player and shows the level 1 panel
        // again.
        pause.Resart();
        Host.Step(Frame);
        Assert.True(player == null);
        player = Tagged<Player_1>("Player");
        Assert.Equal(1, Alpha(Find<Panel_Level_1>()));

        player.Pause();
        // Home hides the level and level select panels and shows the home page.
        Find<Panel_Pause>().Home();
        Assert.Equal(0, Alpha(Find<Panel_Level_1>()));
        Assert.Equal(0, Alpha(Find<Panel_SelectLevel>()));
        Assert.Equal(1, Alpha(Find<Panel_HomePage>()));
    }

    [Fact]
    public void LostShowsTheLevelsTextAndRestartsOrGoesHome()
    {
        Player_1 player = EnterLevel<Player_1>(1, (scene, p) => Inventory<Inventory>(scene));
        // After Hold(1), three attacks are expected to bring up the lost panel with level 1's
        // text.
        Hold(1);
        player.Attack();
        player.Attack();
        player.Attack();
        Assert.Equal("叮叮叮，我有金刚不坏之身", LostText);

        // Resart removes the lost panel and the old player. currentLevel stays 1, so the same
        // level is replayed.
        Find<Panel_Lost>().Resart();
        Host.Step(Frame);
        Assert.Null(Find<Panel_Lost>());
        Assert.True(player == null);
        player = Tagged<Player_1>("Player");
        Assert.Equal(1, LevelManager.currentLevel);

        Hold(1);
        player.Attack();
        player.Attack();
        player.Attack();
        Find<Panel_Lost>().Home();
        Assert.Equal(0, Alpha(Find<Panel_Level_1>()));
        Assert.Equal(0, Alpha(Find<Panel_SelectLevel>()));
        Assert.Equal(1, Alpha(Find<Panel_HomePage>()));
    }

    [Fact]
    public void SoundSwitchFlipsIconsPauseAndStateWhileCloseAndOpenSetOnlyIcons()
    {
        StartGame();
        AudioManager audio = Tagged<AudioManager>("AudioManager");
        CanvasGroup open = audio.openAudioIcon.GetComponent<CanvasGroup>();
        CanvasGroup close = audio.CloseAudioIcon.GetComponent<CanvasGroup>();

        // ChangeAudioPlay flips icon alpha, raycast blocking, AudioListener.pause and audioState
        // together. A second call restores the starting values.
        audio.ChangeAudioPlay();
        Assert.Equal((0f, false, 1f, true, true, false), (open.alpha, open.blocksRaycasts, close.alpha, close.blocksRaycasts, AudioListener.pause, audio.audioState));
        audio.ChangeAudioPlay();
        Assert.Equal((1f, true, 0f, false, false, true), (open.alpha, open.blocksRaycasts, close.alpha, close.blocksRaycasts, AudioListener.pause, audio.audioState));

        // CloseAudio and OpenAudio set the icons and audioState but leave AudioListener.pause as
        // it was. Setting it to true before OpenAudio shows that it is not touched.
        audio.CloseAudio();
        Assert.Equal((0f, 1f, false, false), (open.alpha, close.alpha, AudioListener.pause, audio.audioState));
        AudioListener.pause = true;
        audio.OpenAudio();
        Assert.Equal((1f, 0f, true, true), (open.alpha, close.alpha, AudioListener.pause, audio.audioState));
    }
}
