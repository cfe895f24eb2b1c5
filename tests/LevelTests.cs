/*
 * Plays levels 1 to 8 through to a pass and through their losing paths, calling the player scripts
 * as taps, drags, the accelerometer, the gyroscope and the microphone would. Each level helper
 * builds, inside EnterLevel's build callback, the scene objects its Player_N needs before Wire
 * fills the remaining fields. Time moves only through Host.Step and Host.Run, so waits are
 * simulated seconds and checks sit just before and just after an effect is due. A pass is
 * confirmed by LevelManager recording FirstPass at index level minus one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Sets acceleration to rest and steps a frame, then sets y to 1 and steps again, so each value
    /// is read on a frame of its own.
    /// </summary>
    static void Shake()
    {
        Input.acceleration = new Vector3(0, 0, 0);
        Host.Step(Frame);
        Input.acceleration = new Vector3(0, 1, 0);
        Host.Step(Frame);
    }

    /// <summary>
    /// Accepts the open get-element panel and runs two frames, so the panel and its scene item are
    /// gone before the next check.
    /// </summary>
    static void TakeItem()
    {
        Find<Panel_GetElement>().GetThisElement();
        Host.Run(2 * Frame, Frame);
    }

    /// <summary>
    /// A draggable image starting at (0, 500); the tests drag it to x 400 past a target at x 300
    /// and expect it to end at the target's x.
    /// </summary>
    static Image DragToward(GameObject scene, string name, Image target)
    {
        Image image = At<Image>(scene, name, 0, 500);
        image.gameObject.AddComponent<DragUI_Horizontal_OnePoint>().targetImage = target;
        return image;
    }

    [Fact]
    public void Level1WakeTheSleeperInOrderShootTheQuiltThenAnyItemKills()
    {
        Player_1 player = EnterLevel<Player_1>(1, (scene, p) =>
        {
            Inventory<Inventory>(scene);
            Child(scene, "Button_Z1");
            Child(scene, "Button_Z2");
            Child(scene, "Button_Z3");
        });
        // Hidden first so the later check can see the level turn it on by itself; the other levels
        // do the same with their pass and death objects.
        player.passLevel.gameObject.SetActive(false);
        GameObject z1 = GameObject.Find("Button_Z1"), z2 = GameObject.Find("Button_Z2"), z3 = GameObject.Find("Button_Z3");

        // Z1 then Z2 leave every button in place after a frame, while Z3, Z2, Z1 removes all
        // three, so the order of taps matters.
        player.ClearSleep(z1);
        player.ClearSleep(z2);
        Host.Step(Frame);
        Assert.False(z1 == null || z2 == null);
        player.ClearSleep(z3);
        player.ClearSleep(z2);
        player.ClearSleep(z1);
        Host.Step(Frame);
        Assert.True(z1 == null && z2 == null && z3 == null);
        Assert.Equal("Snicker", player.headImage.sprite.name);

        // Ten attacks with item 2 change the quilt and genitals sprites; Hold puts item 1 in the
        // first empty slot, which is slot 1, so it is selected there and kills with one attack.
        Hold(2);
        for (int i = 0; i < 10; i++)
        {
            player.Attack();
        }
        Assert.Equal("BadQuilt", player.quilt.sprite.name);
        Assert.Equal("Genitals_4", player.GenitalsImage.sprite.name);
        Hold(1, 1);
        player.Attack();
        Assert.Equal("Die", player.headImage.sprite.name);
        Assert.True(player.blood.gameObject.activeSelf);

        // Nothing shows at 1.8 s after the kill and the pass panel is on by 2.2 s, so its delay
        // falls between those times.
        Host.Run(1.8f, Frame);
        Assert.False(player.passLevel.gameObject.activeSelf);
        Host.Run(0.4f, Frame);
        Assert.True(player.passLevel.gameObject.activeSelf);
        Find<Panel_Level_1>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[0]);
    }

    [Fact]
    public void Level1LosesOnTheThirdMissWithOneItemOnly()
    {
        // Misses count per item: two with item 1 and two with item 2 do not lose, but reselecting
        // slot 0 for a third hit with item 1 does.
        Player_1 player = EnterLevel<Player_1>(1, (scene, p) => Inventory<Inventory>(scene));
        Hold(1);
        player.Attack();
        player.Attack();
        Hold(2, 1);
        player.Attack();
        player.Attack();
        Assert.Null(Find<Panel_Lost>());
        Assert.Equal("手枪而已，子弹打不穿我", player.Text_InvalidAttack.text);

        Tagged<Inventory>("Inventory").UseItem(0);
        player.Attack();
        Assert.Equal("叮叮叮，我有金刚不坏之身", LostText);
    }

    [Fact]
    public void Level2TheCloudBringsTheUmbrellaThenTheFanWins()
    {
        // The target is at x 300 and the cloud starts at x 0, so the drag to 400 carries it past
        // the target.
        Player_2 player = EnterLevel<Player_2>(2, (scene, p) =>
        {
            p.CloundTarget = At<Image>(scene, "CloundTarget", 300, 500).transform;
            p.Clound = DragToward(scene, "Clound", p.CloundTarget.GetComponent<Image>());
            p.umbrella = At<Image>(scene, "umbrella", 0, -300);
            p.ElectricFan = At<Image>(scene, "ElectricFan", 300, -300);
        });
        player.passLevel.gameObject.SetActive(false);
        player.Die.gameObject.SetActive(false);

        // Before the cloud has moved, the fan only sets a line of text; after the umbrella phase
        // the same call leads to death.
        player.ElectricFanFuction();
        Assert.Equal("吹呀吹呀~~我的骄傲放纵!!", player.Text_InvalidAttack.text);
        Drag(player.Clound.gameObject, new Vector2(0, 500), new Vector2(400, 500));
        Assert.Equal(300, player.Clound.transform.position.x);
        // A frame after the drop the drag script has removed itself, so the cloud can be dragged
        // only once.
        Host.Step(Frame);
        Assert.Null(player.Clound.GetComponent<DragUI_Horizontal_OnePoint>());
        Assert.Equal(1, player.ray.crossFadeAlpha);

        // Six seconds bring the umbrella text fully in with Cover off; the fan then brings Die
        // within 5.5 s and the pass panel within 3 s more.
        Host.Run(6, Frame);
        Assert.Equal(1, player.umbrellaText.crossFadeAlpha);
        Assert.False(player.Cover.activeSelf);
        player.ElectricFanFuction();
        Host.Run(5.5f, Frame);
        Assert.True(player.Die.gameObject.activeSelf);
        Assert.False(player.passLevel.gameObject.activeSelf);
        Host.Run(3, Frame);
        Assert.True(player.passLevel.gameObject.activeSelf);
        Find<Panel_Level_2>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[1]);
    }

    [Fact]
    public void Level2FiveTowerTapsSetOffTheQuakeAndLose()
    {
        // Four taps and five seconds do not lose; the fifth tap shows the collapsed building and
        // hides the left tower within 3 s, and the lost panel follows 1.2 s later.
        Player_2 player = EnterLevel<Player_2>(2);
        player.CollapsedBuilding.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            player.Tower();
        }
        Host.Run(5, Frame);
        Assert.Null(Find<Panel_Lost>());

        player.Tower();
        Host.Run(3, Frame);
        Assert.True(player.CollapsedBuilding.activeSelf);
        Assert.False(player.LeftTower.activeSelf);
        Assert.Null(Find<Panel_Lost>());
        Host.Run(1.2f, Frame);
        Assert.Equal("全国人民都不希望地震", LostText);
    }

    /// <summary>
    /// The billboard gives item 5 and its text starts fully transparent; MountTai at y 500 lets the
    /// test see whether the mountain has fallen.
    /// </summary>
    static Player_3 Level3()
    {
        return EnterLevel<Player_3>(3, (scene, p) =>
        {
            Inventory<Inventory>(scene);
            p.Billboard_SceneItem = Add<SceneItem>(scene, "Billboard");
            p.Billboard_SceneItem.itemID = 5;
            p.BillboardText = Add<Text>(scene, "BillboardText");
            p.BillboardText.color = new Color(1, 0, 0, 0);
            p.MountTai = At<Image>(scene, "MountTai", 0, 500).transform;
        });
    }

    [Fact]
    public void Level3TenRubsGiveTheBillboardThenAShakeDropsTheMountain()
    {
        Player_3 player = Level3();
        player.passLevel.SetActive(false);
        player.Die.SetActive(false);
        // A shake before the billboard's item is taken leaves the mountain at y 500.
        Shake();
        Assert.Equal(500, player.MountTai.position.y);

        // Nine rubs open no panel and the tenth does; after the item is taken an eleventh rub
        // opens none, so the billboard gives its item once.
        for (int i = 0; i < 9; i++)
        {
            player.Billboard();
        }
        Assert.Null(Find<Panel_GetElement>());
        player.Billboard();
        TakeItem();
        Assert.Equal(5, Tagged<Inventory>("Inventory").slotList[0].GetItemID());
        player.Billboard();
        Assert.Null(Find<Panel_GetElement>());

        // With item 5 stored, a shake leads to Die within 1.5 s and the pass panel 1.5 s after
        // that.
        Shake();
        Host.Run(1.5f, Frame);
        Assert.True(player.Die.activeSelf);
        Assert.False(player.twoDanPlaer.activeSelf);
        Host.Run(1.5f, Frame);
        Assert.True(player.passLevel.activeSelf);
        Find<Panel_Level_3>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[2]);
    }

    [Fact]
    public void Level3ThreeHitsWithOneItemOrAHundredTapsLose()
    {
        // 99 empty taps only change the text, then item 5 loses on its third hit.
        Player_3 player = Level3();
        for (int i = 0; i < 99; i++)
        {
            player.Attack();
        }
        Assert.Equal("点我呀，再点我1次让你过关！!", player.Text_InvalidAttack.text);
        Hold(5);
        player.Attack();
        player.Attack();
        Assert.Null(Find<Panel_Lost>());
        player.Attack();
        Assert.Equal("打！再打几次才尽兴", LostText);

        // Restart clears the scene and the scripts' statics while PlayerPrefs stay, so the level
        // is rebuilt for the second case: the hundredth empty tap loses.
        Restart();
        player = Level3();
        for (int i = 0; i < 100; i++)
        {
            player.Attack();
        }
        Assert.Equal("点完了么？开心么？", LostText);
    }

    /// <summary>
    /// PapapaLost gets a child Text, which the loss test reads through GetChild(0); Boom starts at
    /// y 500 for the bomb-drop check.
    /// </summary>
    static Player_4 Level4()
    {
        return EnterLevel<Player_4>(4, (scene, p) =>
        {
            Inventory<Inventory>(scene);
            p.passLevel = Child(scene, "PassLevel", false);
            p.Die = Child(scene, "Die", false);
            Add<Text>(p.PapapaLost = Child(scene, "PapapaLost", false), "Text");
            p.boomTrans = At<Image>(scene, "Boom", 0, 500).transform;
        });
    }

    [Fact]
    public void Level4TheStoreSellsAndHidesItemsAndLyingFlatForThreeSecondsWins()
    {
        // Set before entering so the level starts tilted; identity is set later for the lying-flat
        // phase.
        Input.gyro.attitude = new Quaternion(0, 0.5f, 0, 1);
        Player_4 player = Level4();
        // Entering parents the player under the main camera and turns the gyroscope on.
        Assert.Same(GameObject.FindGameObjectWithTag("MainCamera").transform, player.transform.parent);
        Assert.True(Input.gyro.enabled);

        player.OpenStore();
        Level_4_Store store = Find<Level_4_Store>();
        // Opening the store clears the static detection flag, and closing it sets it again after a
        // frame.
        Assert.False(Player_4.isDetectionGyroscope);
        // The gun at 20 leaves 80, so the balance began at 100; X15 then adds 15 for 95.
        store.Gun.GetComponent<SceneItem>().BuyThisITemForInventory(20);
        Assert.Equal(80, Gold.Money);
        TakeItem();
        Assert.True(player.isBuyGun);
        Assert.Equal(2, Tagged<Inventory>("Inventory").slotList[0].GetItemID());
        store.X15();
        Assert.Equal(95, Gold.Money);
        store.Close();
        Host.Step(Frame);
        Assert.True(Player_4.isDetectionGyroscope);

        // The store is looked up again after reopening; a frame later the bought Gun is gone while
        // the Axe remains, so a purchase lasts across openings.
        player.OpenStore();
        store = Find<Level_4_Store>();
        Host.Step(Frame);
        Assert.True(store.Gun == null);
        Assert.False(store.Axe == null);
        store.Close();

        // Flat from here: Die is still off at 2.9 s and on by 3.1 s, and 2.1 s later the pass
        // panel is on and the player object itself has been destroyed.
        Input.gyro.attitude = Quaternion.identity;
        Host.Run(2.9f, Frame);
        Assert.False(player.Die.activeSelf);
        Host.Run(0.2f, Frame);
        Assert.True(player.Die.activeSelf);
        Host.Run(2.1f, Frame);
        Assert.True(player.passLevel.activeSelf);
        Assert.True(player == null);
        Find<Panel_Level_4>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[3]);
    }

    /// <summary>
    /// Each row is an item ID, the hits that lose, the wait after hitting and the loss text; ID 7
    /// is the store's Hand and ID 1 its Axe.
    /// </summary>
    [Theory]
    [InlineData(8, 1, 1.3f, "炸弹也摧毁不了我无敌的信念")]
    [InlineData(1, 3, 0, "不知道龟壳很硬吗？")]
    [InlineData(7, 3, 4.1f, "禽兽！连乌龟都不放过")]
    public void Level4TheBombThreeAxeOrGunHitsOrThreeSlapsLose(int itemId, int hits, float seconds, string lostText)
    {
        Input.gyro.attitude = new Quaternion(0, 0.5f, 0, 1);
        Player_4 player = Level4();
        Hold(itemId);
        // hits - 1 attacks and a wait do not lose, then one more attack and the same wait do; for
        // one hit the loop is empty, so item 8 loses 1.3 s after its single hit.
        for (int i = 0; i < hits - 1; i++)
        {
            player.Attack();
        }
        Host.Run(seconds, Frame);
        Assert.Null(Find<Panel_Lost>());
        player.Attack();
        Host.Run(seconds, Frame);
        Assert.Equal(lostText, LostText);
        // Only item 7's loss fills the PapapaLost text; the other rows expect it empty.
        Assert.Equal(itemId == 7 ? "啪~啪~啪~" : "", player.PapapaLost.transform.GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void Level4AShakeDropsTheBomb()
    {
        // Without a shake the bomb stays at y 500 for half a second, and two seconds after one it
        // is within 20 of y 0.
        Input.gyro.attitude = new Quaternion(0, 0.5f, 0, 1);
        Player_4 player = Level4();
        Host.Run(0.5f, Frame);
        Assert.Equal(500, player.boomTrans.position.y);
        Shake();
        Host.Run(2, Frame);
        Assert.InRange(player.boomTrans.position.y, -20, 20);
    }

    /// <summary>
    /// Fifteen message transforms, the same count as the sends that still do not lose.
    /// </summary>
    static Player_5 Level5()
    {
        return EnterLevel<Player_5>(5, (scene, p) =>
        {
            p.Messages = Enumerable.Range(0, 15).Select(i => Child(scene, "Message_" + i).transform).ToArray();
            p.BulletScreen = At<Image>(scene, "BulletScreen", 200, 0).transform;
        });
    }

    [Fact]
    public void Level5EachSendScrollsAMessageAndSendingToTheRelativeWins()
    {
        Player_5 player = Level5();
        player.passLevel.SetActive(false);
        player.Sad.SetActive(false);
        player.Tears.SetActive(false);

        // Each send moves every earlier message 2 to the left and puts the next one at x 0: one
        // send gives -2, 0 and two give -4, -2, 0.
        player.SendMessages();
        Host.Step(Frame);
        Assert.Equal(new[] { -2f, 0f }, player.Messages.Take(2).Select(m => m.position.x));
        player.SendMessages();
        Host.Step(Frame);
        Assert.Equal(new[] { -4f, -2f, 0f }, player.Messages.Take(3).Select(m => m.position.x));
        // Sad appears on the third send, and Tears with passLevelSendMessage on the fourth.
        Assert.False(player.Sad.activeSelf);
        player.SendMessages();
        Host.Step(Frame);
        Assert.True(player.Sad.activeSelf);
        Assert.False(player.Tears.activeSelf);
        player.SendMessages();
        Host.Step(Frame);
        Assert.True(player.Tears.activeSelf);
        Assert.True(player.passLevelSendMessage.activeSelf);

        // Sending to the relative leaves 99 coins, then Die is on by 2 s and the pass panel only
        // by 4.1 s.
        player.SendRelative();
        Assert.Equal(99, Gold.Money);
        Host.Run(2, Frame);
        Assert.True(player.Die.activeSelf);
        Assert.False(player.passLevel.activeSelf);
        Host.Run(2.1f, Frame);
        Assert.True(player.passLevel.activeSelf);
        Find<Panel_Level_5>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[4]);
    }

    [Fact]
    public void Level5AnotherContactOrTheSixteenthSendLoses()
    {
        Player_5 player = Level5();
        // Any other contact, here the father, also leaves 99 coins and loses at once.
        player.SendFather();
        Assert.Equal(99, Gold.Money);
        Assert.Equal("来自父亲大人的回信：\n       你是？", LostText);

        Restart();
        player = Level5();
        // Fifteen sends fill the fifteen messages without losing; the sixteenth loses.
        for (int i = 0; i < 15; i++)
        {
            player.SendMessages();
        }
        Assert.Null(Find<Panel_Lost>());
        player.SendMessages();
        Assert.Equal("弹幕一睁一闭，没了！", LostText);
    }

    /// <summary>
    /// The cloud is dragged toward the sun at x 300, and the billboard gives item 5 as in level 3.
    /// </summary>
    static Player_6 Level6()
    {
        return EnterLevel<Player_6>(6, (scene, p) =>
        {
            Inventory<Inventory>(scene);
            p.sun = At<Image>(scene, "sun", 300, 500).transform;
            p.Cloud = DragToward(scene, "Cloud", p.sun.GetComponent<Image>()).transform;
            p.Billboard_SceneItem = Add<SceneItem>(scene, "Billboard");
            p.Billboard_SceneItem.itemID = 5;
            p.BillboardText = Add<Text>(scene, "BillboardText");
            p.BillboardText.color = new Color(1, 0, 0, 0);
        });
    }

    /// <summary>
    /// Feeds the microphone 200 equal samples at peak; Blow(0) quiets it again.
    /// </summary>
    static void Blow(float peak)
    {
        Microphone.Hear(Enumerable.Repeat(peak, 200).ToArray());
    }

    [Fact]
    public void Level6CloudBillboardAndABlowIntoTheMicrophoneWinAfterARestart()
    {
        // A hundred empty taps lose, and the lost panel's restart rebuilds the level after a
        // frame, so the player must be looked up again by its tag.
        Player_6 player = Level6();
        for (int i = 0; i < 100; i++)
        {
            player.Attack();
        }
        Find<Panel_Lost>().Resart();
        Host.Step(Frame);
        player = Tagged<Player_6>("Player");
        player.passLevel.SetActive(false);
        player.Die.SetActive(false);

        // Dragging past the sun changes the text; a second drag after the frame step leaves the
        // cloud on the sun's position.
        Drag(player.Cloud.gameObject, new Vector2(0, 500), new Vector2(400, 500));
        Host.Step(Frame);
        Assert.Equal("天阴了~", player.Text_InvalidAttack.text);
        Drag(player.Cloud.gameObject, new Vector2(300, 500), new Vector2(100, 500));
        Assert.Equal(player.sun.position, player.Cloud.position);
        // A blow before the billboard's item is taken does not kill; after item 5 is taken, an
        // eleventh rub opens no panel and the next blow kills within two frames.
        Blow(0.95f);
        Host.Run(2 * Frame, Frame);
        Assert.False(player.Die.activeSelf);
        Blow(0);
        for (int i = 0; i < 10; i++)
        {
            player.Billboard();
        }
        TakeItem();
        player.Billboard();
        Host.Step(Frame);
        Assert.Null(Find<Panel_GetElement>());
        Assert.False(player.Die.activeSelf);

        Blow(0.95f);
        Host.Run(2 * Frame, Frame);
        Assert.True(player.Die.activeSelf);
        Assert.False(player.TwoDanPlayer.activeSelf);
        // The pass panel is still off 5.5 s after the kill and on by 6.1 s.
        Host.Run(5.5f, Frame);
        Assert.False(player.passLevel.activeSelf);
        Host.Run(0.6f, Frame);
        Assert.True(player.passLevel.activeSelf);
        Find<Panel_Level_6>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[5]);
    }

    [Fact]
    public void Level6ThreeHitsWithOneItemLoseWithOrWithoutAMicrophone()
    {
        // A static field, which the constructor's Restart puts back for the next test; with it
        // unplugged, item 6 still loses on its third hit.
        Microphone.plugged = false;
        Player_6 player = Level6();
        Hold(6);
        player.Attack();
        player.Attack();
        Assert.Null(Find<Panel_Lost>());
        player.Attack();
        Assert.Equal("不疼不痒，刚刚好", LostText);
    }

    /// <summary>
    /// Slots 0 to 3 double as skill slots, and four labels at x 100 to 400 each carry a drag script
    /// and a Text; both bottom slots start hidden. Items firstItem, 1, 7 and 8 are stored in slot
    /// order and two frames run before the test starts.
    /// </summary>
    static Player_7 Level7(int firstItem = 2)
    {
        Player_7 player = EnterLevel<Player_7>(7, (scene, p) =>
        {
            Level_7_Inventory inventory = Inventory<Level_7_Inventory>(scene);
            p.SlotSkill_1 = inventory.slotList[0].transform;
            p.SlotSkill_2 = inventory.slotList[1].transform;
            p.SlotSkill_3 = inventory.slotList[2].transform;
            p.SlotSkill_4 = inventory.slotList[3].transform;
            Child(scene, "DragPanel").tag = "DragPanel";
            Transform[] labels = Enumerable.Range(1, 4).Select(i =>
            {
                Image label = At<Image>(scene, "LabelSkill_" + i, i * 100, 0);
                label.gameObject.AddComponent<Level7_DragUI>();
                Add<Text>(label.gameObject, "Text");
                return label.transform;
            }).ToArray();
            p.LabelSkill_1 = labels[0];
            p.LabelSkill_2 = labels[1];
            p.LabelSkill_3 = labels[2];
            p.LabelSkill_4 = labels[3];
            p.BottomSlotSkill_3 = At<Image>(scene, "BottomSlotSkill_3", 0, -800);
            p.BottomSlotSkill_3.gameObject.SetActive(false);
            p.BottomSlotSkill_4 = At<Image>(scene, "BottomSlotSkill_4", 0, -800);
            p.BottomSlotSkill_4.gameObject.SetActive(false);
            p.Cover = Child(scene, "Cover", false);
            p.SkillLevel_2 = Resources.Load<Sprite>("Level_7/SkillLevel_2");
            p.SkillLevel_3 = Resources.Load<Sprite>("Level_7/SkillLevel_3");
        });
        player.PassLevel.SetActive(false);
        player.Die.SetActive(false);
        Inventory inventory = Tagged<Inventory>("Inventory");
        foreach (int id in new[] { firstItem, 1, 7, 8 })
        {
            inventory.StoreItem(InventoryManager.Instance.GetItemById(id));
        }
        Host.Run(2 * Frame, Frame);
        return player;
    }

    /// <summary>
    /// Drags from the object's own position to the target's, shifted by offset on x, then steps a
    /// frame so any merge or destroy has taken effect.
    /// </summary>
    static void DragOnto(Transform dragged, Transform target, float offset)
    {
        Drag(dragged.gameObject, dragged.position, target.position + new Vector3(offset, 0, 0));
        Host.Step(Frame);
    }

    [Fact]
    public void Level7MergedLabelsAndSlotsMakeSkillFourWhichWins()
    {
        Player_7 player = Level7();
        Transform[] slots = { player.SlotSkill_1, player.SlotSkill_2, player.SlotSkill_3, player.SlotSkill_4 };
        // Selecting the level 1 label shows HP:20.
        player.LabelSkill_1.GetComponent<Level7_DragUI>().SelectSkill();
        Assert.Equal("HP:20", player.playerBlood.text);

        // The reference is kept because this label is the one that grows: two level-1 labels make
        // level 2, and merging it with the other level-2 pair makes level 3.
        Transform label = player.LabelSkill_1;
        DragOnto(label, player.LabelSkill_2, 10);
        Assert.Equal("技能二", label.GetComponentInChildren<Text>().text);
        DragOnto(player.LabelSkill_3, player.LabelSkill_4, 10);
        DragOnto(label, player.LabelSkill_3, 10);
        Assert.Equal("技能三", label.GetComponentInChildren<Text>().text);
        Assert.Same(player.SkillLevel_3, label.GetComponent<Image>().sprite);
        Assert.Equal(3, label.GetComponent<Level7_DragUI>().CurrentSkillLevel);
        // A level-3 label dropped on the skill 3 bottom slot survives and does not yet show skill
        // 4's slot.
        DragOnto(label, player.BottomSlotSkill_3.transform, 10);
        Assert.False(label == null);
        Assert.False(player.BottomSlotSkill_4.gameObject.activeSelf);

        // Slot merges: slot 1 into slot 0 shows +10, slot 2 shows +20, and slot 3 takes slot 0
        // away with it and shows the skill 3 bottom slot.
        DragOnto(slots[0], slots[1], 0);
        Assert.True(slots[1] == null);
        Assert.Equal("+10", slots[0].GetChild(0).GetComponentInChildren<Text>().text);
        DragOnto(slots[0], slots[2], 0);
        Assert.Equal("+20", slots[0].GetChild(0).GetComponentInChildren<Text>().text);
        DragOnto(slots[0], slots[3], 0);
        Assert.True(slots[0] == null && slots[3] == null);
        Assert.True(player.BottomSlotSkill_3.gameObject.activeSelf);

        // Now the level-3 label is consumed and skill 4's slot appears; its attack takes HP to 0
        // and the pass panel and Die are on within 3.6 s.
        DragOnto(label, player.BottomSlotSkill_3.transform, 10);
        Assert.True(label == null);
        Assert.True(player.BottomSlotSkill_4.gameObject.activeSelf);
        player.Skill4_Attack();
        Assert.Equal("HP:0", player.playerBlood.text);
        Host.Run(3.6f, Frame);
        Assert.True(player.PassLevel.activeSelf);
        Assert.True(player.Die.activeSelf);
        Find<Panel_Level_7>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[6]);
    }

    [Fact]
    public void Level7UnmatchedSkillsDoNotMergeAndHealingTheBossTo100OrTappingTheBombLoses()
    {
        Player_7 player = Level7();
        Level7_DragUI skill = player.LabelSkill_1.GetComponent<Level7_DragUI>();
        // A level-2 label refuses a level-1 one, which returns to its start at x 100 and stays at
        // level 1.
        DragOnto(player.LabelSkill_3, player.LabelSkill_4, 10);
        DragOnto(player.LabelSkill_1, player.LabelSkill_3, 10);
        Assert.Equal(new Vector3(100, 0, 0), player.LabelSkill_1.position);
        Assert.Equal(1, skill.CurrentSkillLevel);

        // Nine selections do not lose and the tenth does.
        skill.SelectSkill();
        for (int i = 0; i < 8; i++)
        {
            skill.SelectSkill();
        }
        Assert.Null(Find<Panel_Lost>());
        skill.SelectSkill();
        Assert.Equal("再多的技能也抵挡不住我强大的内心", LostText);

        Restart();
        // With item 3 first instead of 2, slot 1 dragged onto slot 0 does not merge: both remain
        // and slot 1 returns to its place. Clicking slot 3, which holds item 8, loses.
        player = Level7(3);
        Vector3 axeSpot = player.SlotSkill_2.position;
        DragOnto(player.SlotSkill_2, player.SlotSkill_1, 0);
        Assert.False(player.SlotSkill_1 == null);
        Assert.Equal(axeSpot, player.SlotSkill_2.position);
        player.SlotSkill_4.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("少年郎，你越打我我越开心", LostText);
    }

    /// <summary>
    /// One half of a pair joined by dragging: an image with a Level8_DragUI in the given mode and a
    /// SceneItem carrying itemId.
    /// </summary>
    static Transform Half(GameObject scene, string name, Level8DragMode mode, int itemId, float x, float y)
    {
        Image half = At<Image>(scene, name, x, y);
        half.gameObject.AddComponent<Level8_DragUI>().level8DragMode = mode;
        half.gameObject.AddComponent<SceneItem>().itemID = itemId;
        return half.transform;
    }

    /// <summary>
    /// Sends pointer down and up and then invokes the button's click, so both the pointer handlers
    /// and the click listeners see one tap.
    /// </summary>
    static void Tap(Transform item)
    {
        Host.Pointer(item.gameObject, EventTriggerType.PointerDown, item.position, new Vector2(0, 0));
        Host.Pointer(item.gameObject, EventTriggerType.PointerUp, item.position, new Vector2(0, 0));
        item.GetComponent<Button>().onClick.Invoke();
    }

    static Player_8 Level8()
    {
        return EnterLevel<Player_8>(8, (scene, p) =>
        {
            Inventory<Level_8_Inventory>(scene);
            Child(scene, "DragPanel").tag = "DragPanel";
            p.HorizontalChimney = Half(scene, "HorizontalChimney", Level8DragMode.chimney, 11, 0, 0);
            p.VerticalChimney = At<Image>(scene, "VerticalChimney", 20, 0).transform;
            p.Chimney = At<Image>(scene, "Chimney", 500, 300).transform;
            p.Chimney.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            p.Xiang = Half(scene, "Xiang", Level8DragMode.cigarette, 10, 0, 200);
            p.Yan = At<Image>(scene, "Yan", 20, 200).transform;
            p.playermouth = At<Image>(scene, "playermouth", 500, 0).transform;
            p.CigaretteDialogBox = Child(scene, "CigaretteDialogBox", false);
            p.passLevel = Child(scene, "PassLevel", false);
        });
    }

    [Fact]
    public void Level8ChimneyOnTheRoofThenTheCigaretteToTheMouthWins()
    {
        Player_8 player = Level8();
        Slot slot = Tagged<Inventory>("Inventory").slotList[0];

        // Joining the two chimney halves removes both and puts item 11 in slot 0.
        DragOnto(player.HorizontalChimney, player.VerticalChimney, 10);
        TakeItem();
        Assert.True(player.HorizontalChimney == null && player.VerticalChimney == null);
        Assert.Equal(11, slot.GetItemID());

        Transform chimney = slot.transform.GetChild(0);
        // Dropping the chimney on the mouth sends it back into its slot.
        DragOnto(chimney, player.playermouth, 200);
        Assert.Equal(slot.transform.position, chimney.position);
        Assert.Same(slot.transform, chimney.parent);
        Inventory inventory = Tagged<Inventory>("Inventory");
        // Item 9 goes to slot 1; after tapping both items, dragging the chimney onto the roof
        // leaves item 9 selected, shows the roof chimney and empties slot 0.
        inventory.StoreItem(InventoryManager.Instance.GetItemById(9));
        Host.Step(Frame);
        Tap(chimney);
        Tap(inventory.slotList[1].transform.GetChild(0));
        DragOnto(chimney, player.Chimney, 10);
        Assert.Equal(9, player.playerCurrentSelectItem.ID);
        Assert.Equal(1, player.Chimney.GetComponent<Image>().color.a);
        Assert.Equal(0, slot.transform.childCount);
        Assert.False(player.CigaretteDialogBox.activeSelf);
        // By 1.4 s the smoke is at full alpha and the cigarette dialog shows.
        Host.Run(1.4f, Frame);
        Assert.Equal(1, player.Smoke.crossFadeAlpha);
        Assert.True(player.CigaretteDialogBox.activeSelf);

        // Joining the two cigarette halves fills slot 0 with the Cigarette sprite, and dropping it
        // on the mouth empties the slot and kills.
        DragOnto(player.Xiang, player.Yan, 10);
        TakeItem();
        Assert.Equal("Cigarette", slot.transform.GetChild(0).GetComponent<Image>().sprite.name);
        DragOnto(slot.transform.GetChild(0), player.playermouth, 10);
        Assert.Equal(0, slot.transform.childCount);
        Assert.True(player.Die.activeSelf);
        // Eye is off by 3.4 s, and the pass panel is still off at 6.5 s and on by 8.1 s.
        Host.Run(3.4f, Frame);
        Assert.False(player.Eye.activeSelf);
        Host.Run(3.1f, Frame);
        Assert.False(player.passLevel.activeSelf);
        Host.Run(1.6f, Frame);
        Assert.True(player.passLevel.activeSelf);
        Find<Panel_Level_8>().PassLevel();
        Assert.Equal(LevelState.FirstPass, LevelManager.levelStates[7]);
        // Passing level 8 raises currentMaxLevel to 9.
        Assert.Equal(9, PlayerPrefs.GetInt("currentMaxLevel"));
    }

    [Theory]
    [InlineData(9, 11, "妖怪，还我爷爷！")]
    [InlineData(11, 9, "打人是不对的")]
    public void Level8TwoHitsWithOneItemLose(int itemId, int otherId, string lostText)
    {
        // One hit with itemId, one with the other item from slot 1, then a second hit with itemId
        // loses, so only hits with one item count toward the loss.
        Player_8 player = Level8();
        Hold(itemId);
        player.Attack();
        Hold(otherId, 1);
        player.Attack();
        Assert.Null(Find<Panel_Lost>());
        Tagged<Inventory>("Inventory").UseItem(0);
        player.Attack();
        Assert.Equal(lostText, LostText);
    }
}
