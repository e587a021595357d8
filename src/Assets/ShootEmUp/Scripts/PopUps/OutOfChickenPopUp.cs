/*
 * Lets the player refill energy with gems and shows the wait until the next free unit. Awake reads
 * the current and total units and the configured gem price; Update redraws the countdown every
 * frame. The popup updates its own counter from unit-increase events and closes once the count
 * reaches the total. A purchase goes through HCSystem.TrySpendHC, with a callback that credits the
 * configured default number of units.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OutOfChickenPopUp : PopUp
{
    public TextMeshProUGUI timerTextComponent;
    public Text chickenCounter, priceText;
    public PopUpAnimation popUpAnimation;
    int currentEnergyUnitys;
    int totalEnergyUnits;
    int cost;

    /// <summary>
    /// The counts are copied once; afterwards only the unit-increase event keeps
    /// currentEnergyUnitys up to date.
    /// </summary>
    private void Awake()
    {
        currentEnergyUnitys = EnergySystemManager.Instance.CurrentUnits;
        totalEnergyUnits = EnergySystemManager.Instance.TotalUnits;
        cost = GameManager.Instance.amazonManager.configHandler.Configuration.buy_energy_gems_cost;
        priceText.text = cost.ToString();

    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in both Close and OnDisable is harmless twice,
        // since removing a handler that is not attached does nothing.
        EnergySystemManager.Event_UnitIncreased += EnergySystemManager_Event_UnitIncreased;
    }

    private void Start()
    {
        popUpAnimation.AnimationIn();
        UpdateChickens();
    }

    private void Update()
    {
        System.TimeSpan timedif = EnergySystemManager.Instance.TimeUntilNextUnitCharged;
        // The values are not zero-padded and days are dropped: 1 hour 5 minutes 3 seconds shows as
        // "1:5:3".
        timerTextComponent.text = string.Format("{0}:{1}:{2}", timedif.Hours, timedif.Minutes, timedif.Seconds);

    }

    public void Purchase()
    {
        HCSystem.TrySpendHC(cost, "Energy", EnergyPurchased);
      
    }

    public override void Close()
    {
        popUpAnimation.AnimationOut(ClosePopUp);
        EnergySystemManager.Event_UnitIncreased -= EnergySystemManager_Event_UnitIncreased;
        base.Close();

    }

    private void OnDisable()
    {
        EnergySystemManager.Event_UnitIncreased -= EnergySystemManager_Event_UnitIncreased;
    }



    private void ClosePopUp()
    {
        popupManager.ClosePopUp();
    }

    void UpdateChickens()
    {
        chickenCounter.text = currentEnergyUnitys.ToString() + "/" + totalEnergyUnits.ToString();
    }

    /// <summary>
    /// Example: with 4 of 5 units, an increase of 1 makes the counter 5/5 and closes the popup.
    /// </summary>
    private void EnergySystemManager_Event_UnitIncreased(int units)
    {
        currentEnergyUnitys += units;
        UpdateChickens();

        if (currentEnergyUnitys >= totalEnergyUnits)
        {
            MonoSingleton<PopUpManager>.Instance.ClosePopUp();
        }
    }

    /// <summary>
    /// Credits the configured default unit count, not the gap between current and total.
    /// </summary>
    void EnergyPurchased()
    {
        EnergySystemManager.Instance.Credit(GameManager.Instance.amazonManager.configHandler.Configuration.energy_system_default_units);
    }
}
