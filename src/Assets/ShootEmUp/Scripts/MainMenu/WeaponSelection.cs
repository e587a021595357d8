/*
 * Runs the weapon-picking panel for equipment slots. Init wires the big card, the card grid and
 * the side slots, and listens for slot-unlock events. Open takes the slot to fill and the level
 * data. Selecting a card fills the big card for the current slot; equipping then writes to the
 * inventory, updates the side slot, refreshes the cards and moves the current slot on by one. The
 * panel opens the slot selection panel again from the back button and after the exit animation.
 */
using UnityEngine;

public class WeaponSelection : MainMenuPanel, EventListener,IHaveSimpleAnimation
{
    public SimpleObjectAnimator[] AnimationObjects;

    public WeaponSelectionSideSlotManager sideSlotsManager;
    public WeaponSelectionCardsManager weaponSelectionSpawnCardsManager;
    public UIWeaponSelectionBigCard bigCard;


    /// <summary>
    /// The slot the next equip goes to; it changes through Open, ChooseSlot, CheckNextSlot and
    /// UnlockSlot.
    /// </summary>
    int selectedSlot;

    

    /// <summary>
    /// Kept from Open so BackButton can hand it back to the slot selection panel.
    /// </summary>
    LevelData levelData;

    /// <summary>
    /// Only assigned in Open from AnimationObjects, so Open must run before either animation plays.
    /// </summary>
    public SimpleObjectAnimator[] animationObjects
    {
        get;
        set;
    }

    void OnDestroy()
    {
        // Removes the listener registered under this key, so unlock events stop reaching a
        // destroyed panel.
        Eve.CancelListener(this,"WeaponSelection");
    }


    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        Eve.Listen<E_SlotUnlock>(UnlockSlot,this);
        bigCard.Init(mainMenuManager.GameManager.weaponLoader);
        weaponSelectionSpawnCardsManager.Init(mainMenuManager,this);
        sideSlotsManager.Init(mainMenuManager,this);      
    }

    /// <summary>
    /// param[0] must be a boxed int slot index; param[1] becomes null if it is not LevelData.
    /// </summary>
    public override void Open(object[] param)
    {
        base.Open(param);
        // An unboxing cast, so a param[0] that is not an int throws.
        selectedSlot =(int) param[0];
        levelData = param[1] as LevelData;
        sideSlotsManager.Open( selectedSlot);
        weaponSelectionSpawnCardsManager.Open();

        animationObjects = AnimationObjects;
        bigCard.DeactivateCard();

        mainMenuManager.WeaponFilter.ActivateFilterBar(true);

    }

    public override void OnTransitionComplete()
    {
        base.OnTransitionComplete();
        PlayEntryAnimation();
    }

    public override void Close()
    {
        base.Close();
        weaponSelectionSpawnCardsManager.Close();
        mainMenuManager.WeaponFilter.ActivateFilterBar(false);
    }

    public void BackButton()
    {
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION,TransitionID.SLOT_SELECTION, levelData);
    }

    public void PlayEntryAnimation()
    {
        
            foreach (SimpleObjectAnimator animationObject in animationObjects)
            {
                animationObject.PlayEntryAnimation(0f);
            }
        
    }

    public void PlayExitAnimation()
    {
        
            foreach (SimpleObjectAnimator animationObject in animationObjects)
            {
                animationObject.PlayExitAnimation(0f);
            }
    }

    public void ChooseSlot(int selectedSlot)
    {
        
        this.selectedSlot = selectedSlot;
        sideSlotsManager.ChooseSlot(selectedSlot);
    }

    public void WeaponSelected(string weaponName)
    {
        
        bigCard.SetCard(this,weaponName, selectedSlot);
    }

    public void WeaponEquiped(string weaponName, int slot)
    {
        // The order matters: the inventory is updated before the side slot and the cards refresh,
        // so both read the new equipment.
        bigCard.DeactivateCard();
        mainMenuManager.GameManager.inventory.EquipWeapon(weaponName,slot);
        sideSlotsManager.AddWeaponToSlot(slot, weaponName);
        weaponSelectionSpawnCardsManager.RefreshCards();
        CheckNextSlot();              
    }

    public void WeaponUnEquiped()
    {
        mainMenuManager.GameManager.inventory.UnEquipWeapon(selectedSlot);
    }

    void CheckNextSlot()
    {
        
        // Example: with 3 available slots, slot 0 becomes 1 and 1 becomes 2, while 2 stays 2,
        // since the last slot has nothing after it.
        if (selectedSlot < mainMenuManager.GameManager.inventory.AvailableSlots-1)
        {            
            selectedSlot++;
        }

        sideSlotsManager.RefreshSlots(selectedSlot);
    }

    public void OnEntryAnimationComplete(GameObject objectRef)
    {
        
    }

    public void OnExitAnimationComplete(GameObject objectRef)
    {
        // Uses the inherited parameter field rather than levelData.
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.SLOT_SELECTION, parameter);
    }

    void UnlockSlot(BaseEvent bEvent)
    {
        // Any unlock event makes slot index 2 current and unlocks it, whatever the event carries.
        selectedSlot = 2;
        sideSlotsManager.UnlockSlot(2);
        
    }

    
}
