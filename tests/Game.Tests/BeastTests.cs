/*
 * Drives the beast features end to end against a booted game. The first test spends weapon points
 * in the beast tree, then checks the unlock chain, the saved profile and what a reinstall reads
 * back. The second unlocks beasts in memory and equips and unequips one through the main menu's
 * beast and slot panels. It then loads a round to see the equipped beast's pet heal the player.
 * Each test ends by asserting that EngineHost recorded no exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeastTests
{
    [Fact]
    public void SpendingWeaponPointsFillsABeastsNodeAndUnlocksItAtItsTierThreshold()
    {
        GameManager game = BootTests.BootFresh();
        // Four points are exactly enough for Pidgicle's one and Flamer's three, which the test
        // spends below.
        WeaponPointsSystem.Credit(4);
        BeastFixtures.OpenWeaponPoints();
        WeaponPointNode pidgicle = BeastFixtures.Node("Pidgicle");
        WeaponPointNode flamer = BeastFixtures.Node("Flamer");
        WeaponPointNode spore = BeastFixtures.Node("Dr.Spore");
        WeaponPointsSystemRenderer counter = WeaponPointsSystem.Instance.GetComponent<WeaponPointsSystemRenderer>();
        Assert.Equal("4", counter.Label.text);
        // Labels read as points put in over points needed; Pidgicle, at tier 0, needs one.
        Assert.Equal("0/1", BeastFixtures.Label(pidgicle));
        // Flamer's button stays hidden until its parent, Pidgicle, is unlocked.
        Assert.False(flamer.weaponPointRenderer.MainButton.activeSelf);

        pidgicle.AwardPoint();

        Assert.Equal("1/1", BeastFixtures.Label(pidgicle));
        Assert.True(pidgicle.UserData.Unlocked);
        Assert.True(flamer.weaponPointRenderer.MainButton.activeSelf);
        // Seven seconds of engine time let the counter fall from 4 to 3 and the info popup for the
        // newly unlocked beast come up.
        EngineHost.Run(7f);
        Assert.Equal("3", counter.Label.text);
        WeaponPointInfoPopup card = UnityEngine.Object.FindObjectOfType<WeaponPointInfoPopup>();
        Assert.True(card.Root.activeSelf);
        Assert.Equal("Pidgicle", card.Name.text);
        flamer.AwardPoint();
        flamer.AwardPoint();
        Assert.Equal("2/3", BeastFixtures.Label(flamer));
        Assert.False(flamer.UserData.Unlocked);
        flamer.AwardPoint();
        Assert.True(flamer.UserData.Unlocked);
        Assert.False(spore.weaponPointRenderer.MainButton.activeSelf);
        spore.AwardPoint();
        // All four points are spent by now (1 on Pidgicle, 3 on Flamer), so Dr.Spore's award adds
        // nothing and its label stays at 0/5.
        Assert.Equal("0/5", BeastFixtures.Label(spore));
        EngineHost.Run(2f);

        // After two seconds the save slots "data8" and "data1" hold only Pidgicle and Flamer as
        // unlocked and no points left.
        Assert.Equal(new[] { "Pidgicle", "Flamer" }, MobileSaveLoadManager.LoadData<BeastsProgress>("data8").beasts.Where(b => b.Unlocked).Select(b => b.Name).ToArray());
        Assert.Equal(0, MobileSaveLoadManager.LoadData<GameData>("data1").currentWeaponsPoints);

        // Reinstall hands back a new GameManager, so the next check sees what a new install loads
        // from the saved profile.
        game = MenuFixtures.Reinstall();

        Assert.Equal(new[] { "Pidgicle", "Flamer" }, game.beastsLoader.LoadUnlockedBeasts().Select(b => b.beastName).ToArray());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnOwnedBeastIsEquippedFromTheBeastPanelShownOnTheSlotScreenAndCanBeUnequippedAndItsPetJoinsTheRound()
    {
        GameManager game = MainMenuScene.Boot();
        // Unlocks Flamer and Dr.Spore only in the loaded progress objects, without spending
        // points.
        foreach (WeaponPointUserData beast in game.beastsLoader.GetBeastsProgress().Where(b => b.Name == "Flamer" || b.Name == "Dr.Spore"))
        {
            beast.Unlocked = true;
        }
        MainMenuManager menu = MainMenuScene.Enter(m => MainMenuScene.Panel<BeastsSelectionPanel>(m, MainMenuPanelID.BEASTS_SELECTION,
            typeof(UIBeastCard), typeof(UIPageHandler), typeof(PageAnimator), typeof(PagesCounter), typeof(UIBigBeastCard)));
        SlotSelectionPanel slots = (SlotSelectionPanel)menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.SLOT_SELECTION);
        BeastsSelectionPanel beasts = (BeastsSelectionPanel)menu.PanelNagivation.RetrievePanelWithID(MainMenuPanelID.BEASTS_SELECTION);
        menu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, game.levelLoader.GetLevelDatebyIndex(0));
        Assert.True(slots.beastCard.unEquiped.activeSelf);
        Assert.True(slots.beastsLock.animator.gameObject.activeSelf);

        slots.beastCard.OpenBeastSelectionPanel();
        EngineHost.Run(2f);
        Assert.True(beasts.gameObject.activeSelf);
        Assert.True(beasts.bigBeastCard.unequiped.activeSelf);
        UIBeastCard[] cards = beasts.maskParent.GetComponentsInChildren<UIBeastCard>();
        // The panel shows one card per unlocked beast, here the two set above; index 1 is
        // Dr.Spore, as the next check confirms.
        Assert.Equal(2, cards.Length);
        cards[1].SelectBeast();
        Assert.Equal("Dr.Spore", beasts.bigBeastCard.beastNameComponent.text);
        beasts.bigBeastCard.Equip();
        EngineHost.Run(2f);

        Assert.Equal("Dr.Spore", game.gameLoader.GameData.EquipedBeast);
        Assert.True(slots.gameObject.activeSelf);
        Assert.False(beasts.gameObject.activeSelf);
        Assert.True(slots.beastCard.equiped.activeSelf);
        Assert.Equal("Dr.Spore", slots.beastCard.beastName.text);
        Assert.False(game.gameLoader.GameData.showFourthSlotUnlock);
        // The slot panel is opened again so it reads the equipped beast anew; with a beast
        // equipped the beasts lock is hidden.
        menu.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.NONE, game.levelLoader.GetLevelDatebyIndex(0));
        Assert.False(slots.beastsLock.animator.gameObject.activeSelf);
        slots.beastCard.UnequipBeast();
        Assert.Equal("", game.gameLoader.GameData.EquipedBeast);
        Assert.True(slots.beastCard.unEquiped.activeSelf);

        // Equipped again, Dr.Spore's pet (the asset at "Prefabs/Beasts/Dr.Spore") comes into the round and heals OBROTRA.
        slots.beastCard.OpenBeastSelectionPanel();
        EngineHost.Run(2f);
        beasts.maskParent.GetComponentsInChildren<UIBeastCard>()[1].SelectBeast();
        beasts.bigBeastCard.Equip();
        // The pet prefab is registered before the round loads, so the load finds it at this
        // resource path.
        EngineHost.RegisterResource("Prefabs/Beasts/Dr.Spore", EngineHost.CreatePrefab("Dr.Spore", typeof(BeastMovementBehavior), typeof(DoctorBeast)));
        Player player = GameplayScene.Player(GameplayScene.Load("Lab_Round_2"));
        // The player first takes 10 damage, so there is lost life for the pet to restore within
        // the next second.
        player.OnHit(CanDamageID.ID.Enemy, 10f, DamageType.NORMAL, 0f, null);
        float life = player.LifeValue;
        EngineHost.Run(1f);
        Assert.True(player.LifeValue > life);
        Assert.Empty(EngineHost.Exceptions);
    }
}
