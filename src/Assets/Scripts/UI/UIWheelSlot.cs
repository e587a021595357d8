/*
 * Shows one entry of the weapon wheel: a fist, a locked icon, an empty space, or a weapon with a
 * rarity badge and durability fill. Legendary weapons also get a charge bar and counter.
 * SetWeaponData sets the state, looks up weapon data through the GameManager's weapon loader and
 * calls UpdateUI to draw it. UpdateDurability sets the fill relative to the weapon's starting
 * durability and either marks the weapon broken at zero or restores it. ActivateChargeBar sets a
 * target fill that Update drains toward while the slot is active and neither the game nor a dodge
 * is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWheelSlot : MonoBehaviour, EventListener
{
    public SlotState slotState;
    public Sprite lockImage;
    public Sprite fistImage;
    public Image weaponIcon;
    public Image durabilityImage;
    public Image weaponTypeImage;
    public Image background;
    public Image chargePower;
    public Image brokenWeapon;
    public GameObject banner;
    public Sprite common;
    public Sprite rare;
    public Sprite legendary;
    public Sprite commonBroken;
    public Sprite rareBroken;
    public Sprite legendaryBroken;
    public Text chargedCounter;
    /// <summary>
    /// UIWheel sets this: after a rotation only the centered slot stays true.
    /// </summary>
    public bool isActive = true;
    private bool decreaseCharge;
    private bool isDodgePaused;
    /// <summary>
    /// The weapon's full durability from its data, used as the denominator for the durability fill.
    /// </summary>
    private float durability;
    private float timer;
    /// <summary>
    /// Fill level at which the charge drain stops.
    /// </summary>
    private float target;
    /// <summary>
    /// Denominator that turns the remaining timer into a fill.
    /// </summary>
    private float duration;
    private int charges;
    public enum SlotState { Locked, Fist, Weapon, Empty, Broken }

    public WeaponItem Weapon { get; private set; }
    public bool IsBroken { get; private set; }
    public RectTransform MyRectTransform { get; private set; }

    private void Awake()
    {
        Eve.Listen<E_SpecialWeaponDodgePause>(PauseSpecialWeaponUI, this);
        MyRectTransform = GetComponent<RectTransform>();
        // Slots that start Empty have their icon made transparent.
        if (slotState == SlotState.Empty)
            ChangeAlpha(weaponIcon, false);
        // The badge, charge bar, broken overlay and banner stay hidden until SetWeaponData or a
        // break shows them.
        weaponTypeImage.enabled = false;
        chargePower.enabled = false;
        brokenWeapon.enabled = false;
        banner.SetActive(false);
    }

    private void Update()
    {
        if (!GamePlayManager.GameIsPaused && !isDodgePaused)
        {
            if (isActive)
            {
                if (decreaseCharge)
                {
                    // While the fill is above the target, it is recomputed as timer / duration
                    // each frame. Once it reaches the target it snaps there, and a target of zero
                    // hides the bar.
                    if (chargePower.fillAmount > target)
                    {
                        timer -= Time.deltaTime;
                        chargePower.fillAmount = timer / duration;
                    }
                    else
                    {
                        chargePower.fillAmount = target;
                        if (chargePower.fillAmount == 0)
                            chargePower.enabled = false;
                        decreaseCharge = false;
                    }
                }
            }
        }
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "UIWheelSlot");
    }

    public void SetWeaponData(SlotState state, string weapon)
    {
        slotState = state;
        if (string.IsNullOrEmpty(weapon) == false)
        {
            // Weapon is kept for its rarity, name and durability reset. Fist calls pass an empty
            // name, so Weapon stays unchanged.
            Weapon = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponData(weapon);
            weaponTypeImage.enabled = true;
            switch (Weapon.weaponRarety)
            {
                case Rarety.COMMON:
                    weaponTypeImage.sprite = common;
                    break;
                case Rarety.RARE:
                    weaponTypeImage.sprite = rare;
                    break;
                case Rarety.LEGENDARY:
                    weaponTypeImage.sprite = legendary;
                    // Only legendary weapons enable the charge bar, and that flag gates
                    // ActivateChargeBar.
                    chargePower.enabled = true;
                    banner.SetActive(true);
                    charges = Weapon.charges;
                    chargedCounter.text = charges.ToString();
                    break;
                default:
                    break;
            }
        }
        // UpdateUI runs for every state, including calls with an empty weapon name.
        UpdateUI(slotState, weapon);
    }

    public void UpdateDurability(float dur, bool restore = false)
    {
        // The fill is relative to the durability set in UpdateUI; for example, 30 of 60 gives 0.5.
        durabilityImage.fillAmount = dur / durability;
        if (restore == false)
        {
            // Only exactly zero marks the weapon broken. The rarity picks the overlay, and the
            // charge bar is hidden so later ActivateChargeBar calls are ignored.
            if (dur == 0)
            {
                IsBroken = true;
                slotState = SlotState.Broken;
                switch (Weapon.weaponRarety)
                {
                    case Rarety.COMMON:
                        brokenWeapon.sprite = commonBroken;
                        break;
                    case Rarety.RARE:
                        brokenWeapon.sprite = rareBroken;
                        break;
                    case Rarety.LEGENDARY:
                        brokenWeapon.sprite = legendaryBroken;
                        break;
                    default:
                        break;
                }
                brokenWeapon.enabled = true;
                chargePower.enabled = false;
            }
        }
        else
        {
            // On restore the fill is forced to full whatever dur was, and the weapon's own
            // durability is reset.
            IsBroken = false;
            slotState = SlotState.Weapon;
            durabilityImage.fillAmount = 1;
            Weapon.ResetDurability();
            brokenWeapon.enabled = false;
        }
    }

    public void ActivateChargeBar(float dur, int charges, int maxCharges)
    {
        if (chargePower.enabled)
        {
            duration = dur;
            timer = dur / ((float)maxCharges - (float)charges);
            // The target is the fraction of charges left; 1 of 3 gives 0.333, and the counter
            // shows the number left.
            target = (float)charges / (float)maxCharges;
            chargedCounter.text = charges.ToString();
            decreaseCharge = true;
            // With no charges left, the banner is hidden.
            if (charges == 0)
                banner.SetActive(false);
        }
    }

    private void UpdateUI(SlotState state, string weaponId)
    {
        switch (state)
        {
            case SlotState.Locked:
                weaponIcon.sprite = lockImage;
                background.enabled = true;
                ChangeAlpha(weaponIcon, true);
                break;
            case SlotState.Fist:
                weaponIcon.sprite = fistImage;
                background.enabled = true;
                ChangeAlpha(weaponIcon, true);
                durabilityImage.color = Color.green;
                durabilityImage.fillAmount = 1;
                break;
            case SlotState.Weapon:
                // Durability is read from the loader's data and applied through UpdateDurability,
                // which starts the fill at full.
                WeaponItem data = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponData(weaponId);
                weaponIcon.sprite = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetWeaponIcon(weaponId);
                background.enabled = true;
                durability = data.durability;
                UpdateDurability(durability);
                ChangeAlpha(weaponIcon, true);
                break;
            case SlotState.Empty:
                // Empty hides the background and empties the durability fill; the icon's alpha is
                // left as it is.
                background.enabled = false;
                durabilityImage.fillAmount = 0;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the alpha changes; the tint's RGB is kept.
    /// </summary>
    private void ChangeAlpha(Image sprite, bool show)
    {
        if (show == true)
        {
            Color color = sprite.color;
            color.a = 1;
            sprite.color = color;
        }
        else
        {
            Color color = sprite.color;
            color.a = 0;
            sprite.color = color;
        }
    }

    /// <summary>
    /// A dodge pause freezes the charge drain independently of the game pause.
    /// </summary>
    private void PauseSpecialWeaponUI(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_SpecialWeaponDodgePause;
        isDodgePaused = myEvent.Pause;
    }
}
