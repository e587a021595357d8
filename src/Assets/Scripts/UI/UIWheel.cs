/*
 * Drives an on-screen weapon wheel: it listens on the Eve event bus, builds one slot per non-empty
 * weapon name plus two extra (one of them a Fist slot), and lays the slots out on five fixed
 * points of a circle. A selection is made by rotating part of the spawnedSlots list so that a
 * different slot lands at index 2, the enlarged centre point, and then tweening each of the first
 * five slots to the point that matches its new index. Each change of centre slot is announced with
 * E_GameplayActiveWeapon, where an empty name stands for the fist. Init must run before any event
 * arrives, because it registers the handlers and builds the points that AnimateSlots reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWheel : MonoBehaviour, EventListener
{
    private const int degrees = 30;
    private const float animationDuration = 0.3f;
    /// <summary>
    /// Distance of every slot point from the handler's anchored position.
    /// </summary>
    private int radius = 400;
    /// <summary>
    /// Angular step in degrees between neighbouring points on the circle.
    /// </summary>
    private int distance = 45;
    /// <summary>
    /// Highest list index in the rotating range 1..topSlot. EquipWeapons sets it to 2, 3 or 4 from
    /// the weapon count.
    /// </summary>
    private int topSlot = 3;
    /// <summary>
    /// Index of the selected slot, and also the index of the enlarged UI point.
    /// </summary>
    private const int centerSlot = 2;

    public RectTransform handler;
    public UIWheelSlot UISlot;
    public float scrollSpeed = 0.1f;
    public List<UIWheelSlot> spawnedSlots = new List<UIWheelSlot>();
    private List<UIPoint> uiPoints = new List<UIPoint>();

    public delegate void WeaponDelegate(string weapon);
    public static event WeaponDelegate Event_WeaponBroke;

    public void Init()
    {
        Eve.Listen<E_GameplayInitWeapons>(EquipWeapons, this);
        Eve.Listen<E_WeaponDurabilityChanged>(DurabilityChanged, this);
        Eve.Listen<E_StartSpecialWeaponCharge>(StartCharge, this);
        Eve.Listen<E_UnEquipWeapons>(UnequipWeapon, this);
        Eve.Listen<E_TurnWeapon>(TurnWeapon, this);
        Eve.Listen<E_ClearWeaponWheel>(ClearWheel, this);
        Eve.Listen<E_RoundState>(Round, this);
        CreateUIPoints();
    }

    private void OnDestroy()
    {
        // Removes every listener that Init registered for this instance, so the bus holds no
        // handlers of a destroyed object.
        Eve.CancelListener(this, "UIWheel");
    }

    /// <summary>
    /// Rotates indices 1..topSlot forward by one. With topSlot 3, [A,B,C,D,E] becomes [A,D,B,C,E],
    /// so B moves into the centre. Index 0 and indices above topSlot stay where they are.
    /// </summary>
    private void ScrollUp()
    {
        if (spawnedSlots != null && spawnedSlots.Count > 0)
        {

            spawnedSlots[centerSlot].isActive = false;
            UIWheelSlot slotToUpdate = spawnedSlots[topSlot];
            spawnedSlots.Remove(spawnedSlots[topSlot]);
            spawnedSlots.Insert(1, slotToUpdate);
            spawnedSlots[topSlot].MyRectTransform.SetAsFirstSibling();
            // Empty and Broken slots are skipped by rotating again. The loop relies on the Fist
            // slot staying inside the rotated range to end.
            while (spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Empty || spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Broken)
            {
                slotToUpdate = spawnedSlots[topSlot];
                spawnedSlots.Remove(spawnedSlots[topSlot]);
                spawnedSlots.Insert(1, slotToUpdate);
            }
            if (spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Fist)
                Eve.TriggerEvent(new E_GameplayActiveWeapon(string.Empty, true));
            else
                Eve.TriggerEvent(new E_GameplayActiveWeapon(spawnedSlots[centerSlot].Weapon.weaponName, true));
            spawnedSlots[centerSlot].isActive = true;
            AnimateSlots();
        }
    }

    /// <summary>
    /// Mirror of ScrollUp: index 1 moves to topSlot, which shifts the others back by one, so with
    /// topSlot 3 [A,B,C,D,E] becomes [A,C,D,B,E].
    /// </summary>
    private void ScrollDown()
    {
        if (spawnedSlots != null && spawnedSlots.Count > 0)
        {
            spawnedSlots[centerSlot].isActive = false;
            UIWheelSlot slotToUpdate = spawnedSlots[1];
            spawnedSlots.Remove(spawnedSlots[1]);
            spawnedSlots.Insert(topSlot, slotToUpdate);
            spawnedSlots[1].MyRectTransform.SetAsFirstSibling();

            while (spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Empty || spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Broken)
            {
                slotToUpdate = spawnedSlots[1];
                spawnedSlots.Remove(spawnedSlots[1]);
                spawnedSlots.Insert(topSlot, slotToUpdate);
            }
            if (spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Fist)
                Eve.TriggerEvent(new E_GameplayActiveWeapon(string.Empty, true));
            else
                Eve.TriggerEvent(new E_GameplayActiveWeapon(spawnedSlots[centerSlot].Weapon.weaponName, true));
            spawnedSlots[centerSlot].isActive = true;
            AnimateSlots();
        }
    }

    /// <summary>
    /// Needs at least three slots, since it writes to index 2. Slot i spawns one 45-degree step
    /// past uiPoints[i], so the AnimateSlots call that follows slides every slot into place.
    /// </summary>
    private void SpawnSlots(int slots)
    {
        Vector3 center = handler.anchoredPosition;
        for (int i = 0; i < slots; i++)
        {
            Vector3 newPointPosition = CirclePosition(i + 4, center, radius);
            UIWheelSlot newSlot = Instantiate(UISlot, newPointPosition, Quaternion.identity);
            // With worldPositionStays set to false, the circle coordinates passed to Instantiate
            // end up as the local position under handler.
            newSlot.transform.SetParent(handler.transform, false);
            spawnedSlots.Add(newSlot);
        }
        spawnedSlots[centerSlot].SetWeaponData(UIWheelSlot.SlotState.Fist, string.Empty);
    }

    private void CreateUIPoints()
    {
        UIPoint point = null;
        Vector3 center = handler.anchoredPosition;
        int pointsNumber = 5;
        // Points sit at (i+3)*45 degrees, which gives 135, 180, 225, 270 and 315, so index 2 falls
        // at 225 degrees.
        int initialMultiplier = 3;

        for (int i = 0; i < pointsNumber; i++)
        {
            var newPointPosition = CirclePosition(i + initialMultiplier, center, radius);
            if (i == centerSlot)
                point = new UIPoint(newPointPosition, new Vector3(1.2f, 1.2f, 1));
            else
                point = new UIPoint(newPointPosition, new Vector4(0.9f, 0.9f, 1));

            uiPoints.Add(point);
        }
    }

    private void AnimateSlots()
    {
        for (int i = 0; i < spawnedSlots.Count; i++)
        {
            // Only five UI points exist, so slots past index 4 are left where they are.
            if (i >= 0 && i <= 4)
            {
                LeanTween.moveLocal(spawnedSlots[i].gameObject, uiPoints[i].Position, scrollSpeed);
                // Scaling takes half as long as the move.
                LeanTween.scale(spawnedSlots[i].gameObject, uiPoints[i].Scale, scrollSpeed * 0.5f);
            }
        }
    }

    private Vector3 CirclePosition(int distanceMultiplier, Vector3 center, float radius)
    {
        // The angle is measured clockwise from straight up. For example, multiplier 4 gives 180
        // degrees, which puts the point at (center.x, center.y - 400).
        float theta = distanceMultiplier * distance;
        Vector3 slotPos = Vector3.zero;
        slotPos.x = center.x + radius * Mathf.Sin(theta * Mathf.Deg2Rad);
        slotPos.y = center.y + radius * Mathf.Cos(theta * Mathf.Deg2Rad);
        slotPos.z = center.z;
        return slotPos;
    }

    private void TurnWeapon(BaseEvent bEvent)
    {
        ScrollUp();
    }

    private void EquipWeapons(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_GameplayInitWeapons;
        List<string> initWeapons = new List<string>();
        foreach (var weapon in myEvent.Weapons)
        {
            if (string.IsNullOrEmpty(weapon) == false)
                initWeapons.Add(weapon);
        }
        if (initWeapons.Count > 0)
        {
            if (spawnedSlots.Count > 0)
            {
                foreach (var slot in spawnedSlots)
                {
                    Destroy(slot.gameObject);
                }
                spawnedSlots.Clear();
            }
            // Two extra slots: index 2 becomes the Fist and index 0 gets no weapon data. For 1, 2
            // or 3 weapons this gives 3, 4 or 5 slots, and topSlot ends at 2, 3 or 4. Only the
            // first three names are placed.
            SpawnSlots(initWeapons.Count + 2);
            AnimateSlots();
            spawnedSlots[1].SetWeaponData(UIWheelSlot.SlotState.Weapon, initWeapons[0]);
            spawnedSlots[1].name = spawnedSlots[1].Weapon.weaponName;
            
            if (initWeapons.Count > 1 && initWeapons[1] != null)
            {
                spawnedSlots[3].SetWeaponData(UIWheelSlot.SlotState.Weapon, initWeapons[1]);
                spawnedSlots[3].name = spawnedSlots[3].Weapon.weaponName;
                topSlot = 3;
            }
            else
                topSlot = 2;
            
            if (initWeapons.Count > 2 && initWeapons[2] != null)
            {
                spawnedSlots[4].SetWeaponData(UIWheelSlot.SlotState.Weapon, initWeapons[2]);
                spawnedSlots[4].name = spawnedSlots[4].Weapon.weaponName;
                topSlot = 4;
            }
            // An empty weapon list hides the wheel and leaves any old slots in place.
            gameObject.SetActive(true);
        }
        else
            gameObject.SetActive(false);
    }

    private void DurabilityChanged(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_WeaponDurabilityChanged;
        if (myEvent.RestoreDurability == false)
        {
            // Fist has no durability, so wear events are ignored while it is centred.
            if (spawnedSlots[centerSlot].slotState != UIWheelSlot.SlotState.Fist)
            {
                spawnedSlots[centerSlot].UpdateDurability(myEvent.Durability);
                if (spawnedSlots[centerSlot].IsBroken == true)
                {
                    // The name is read first because UnequipWeapon rotates this slot out of the
                    // centre.
                    var name = spawnedSlots[centerSlot].Weapon.weaponName;
                    UnequipWeapon();
                    if (Event_WeaponBroke != null)
                        Event_WeaponBroke.Invoke(name);
                }
            }
        }
        if (myEvent.RestoreDurability == true)
        {
            foreach (var slot in spawnedSlots)
            {
                // The loop stops after the first Broken slot with a matching name, so a duplicate
                // weapon is restored one slot per event.
                if (slot != null && slot.slotState == UIWheelSlot.SlotState.Broken && slot.Weapon.weaponName == myEvent.WeaponName)
                {
                    slot.UpdateDurability(myEvent.Durability, myEvent.RestoreDurability);
                    break;
                }
            }
        }
    }

    private void StartCharge(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_StartSpecialWeaponCharge;
        // The charge bar always goes on whichever slot is currently centred.
        spawnedSlots[centerSlot].ActivateChargeBar(myEvent.Duration, myEvent.Charges, myEvent.MaxCharges);
    }

    /// <summary>
    /// Rotates forward like ScrollUp until the Fist reaches the centre. The default parameter lets
    /// DurabilityChanged call it without an event.
    /// </summary>
    private void UnequipWeapon(BaseEvent bEvent = null)
    {
        if (spawnedSlots.Count > 0)
        {
            UIWheelSlot slotToUpdate = spawnedSlots[topSlot];
            spawnedSlots.Remove(spawnedSlots[topSlot]);
            spawnedSlots.Insert(1, slotToUpdate);
            spawnedSlots[topSlot].MyRectTransform.SetAsFirstSibling();

            while (spawnedSlots[centerSlot].slotState != UIWheelSlot.SlotState.Fist)
            {
                slotToUpdate = spawnedSlots[topSlot];
                spawnedSlots.Remove(spawnedSlots[topSlot]);
                spawnedSlots.Insert(1, slotToUpdate);
            }
            // After the loop the centre is always the Fist, so this always announces an empty
            // weapon name.
            if (spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Fist || spawnedSlots[centerSlot].slotState == UIWheelSlot.SlotState.Broken)
                Eve.TriggerEvent(new E_GameplayActiveWeapon(string.Empty, true));
            else
                Eve.TriggerEvent(new E_GameplayActiveWeapon(spawnedSlots[centerSlot].Weapon.weaponName, true));

            AnimateSlots();
        }
    }

    private void ClearWheel(BaseEvent bEvent)
    {
        if (spawnedSlots.Count > 0)
        {
            foreach (var slot in spawnedSlots)
            {
                Destroy(slot.gameObject);
            }
            // Leaves topSlot and the wheel's active state unchanged. The next EquipWeapons call
            // resets both.
            spawnedSlots.Clear();
        }
    }

    private void Round(BaseEvent bEvent)
    {
        var myEvent = bEvent as E_RoundState;
        // A completed or lost game clears the wheel, and every other round state is ignored.
        switch (myEvent.State)
        {
            case RoundState.GAME_COMPLETED:
                ClearWheel(bEvent);
                break;
            case RoundState.GAME_LOST:
                ClearWheel(bEvent);
                break;
            default:
                break;
        }
    }

}
