/*
 * Builds a paged weapon collection grid: one slot per weapon and eight slots per page. Init turns
 * on the children, prepares the page animator and runs setup, and OnSetupComplete fires after all
 * pages and slots exist. While the slots are spawned, the page and slot of desiredWeaponName are
 * recorded for later use. Close destroys the pages and resets the page counter, which must happen
 * before Init runs again, because setup appends pages and keeps counting from the old value.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class WeaponCollectionStamp : MonoBehaviour
{

    private const int pageCount = 8;

    public UIWeaponCollectionSlot slotPrefab;
    public UIPageHandler pagePrefab;
    public Transform maskParent;
    public PageAnimator pageAnimator;

    public string desiredWeaponName;
    public Action OnSetupComplete;

    private int pageCounter;

    private GameManager manager;
    private List<UIPageHandler> pages = new List<UIPageHandler>();
    public WeaponCollectionPosition desiredWeaponCollectionPositionData;

    public bool isAsync;

    public void Init(GameManager manager)
    {
        SetChildrenActive(true);
        pageAnimator.Init();
        DoSetup();
    }

    public void Close()
    {   
        Clear();
    }

    private void DoSetup()
    {
        List<string> weapons = PrefabMonoSingleton<GameManager>.Instance.weaponLoader.GetAllWeapons();
        SpawnPages(weapons.Count);
        SpawnWeapons(weapons);
        if (OnSetupComplete != null)
            OnSetupComplete();        
    }

    private void SpawnWeapons(List<string> weapons)
    {
        if (weapons != null && weapons.Count > 0)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                // Moves to the next page every eight weapons. With 17 weapons, indices 0 to 7 go
                // to page 0, 8 to 15 to page 1 and 16 to page 2.
                if (i > 0 && i % pageCount == 0)
                {
                    pageCounter++;
                }


                UIWeaponCollectionSlot slot = Instantiate(slotPrefab);
                slot.name = weapons[i] + "Slot";
                slot.transform.SetParent(pages[pageCounter].transform);
                // The scale is reset after parenting so the slot keeps its prefab size under the
                // page.
                slot.transform.localScale = Vector3.one;

                slot.Init(weapons[i], true);
                
                if(weapons[i] == desiredWeaponName)
                {
                    desiredWeaponCollectionPositionData  = new WeaponCollectionPosition(pageCounter,slot);
                }

            }
            
        }
    }


    private void SpawnPages(int count)
    {
        // For example, 17 weapons divided by 8 gives 2.125, which rounds up to 3 pages. No weapons
        // gives no pages.
        int requiredPages = Mathf.CeilToInt(count/((float)pageCount));
        
        for (int i = 0; i < requiredPages; i++)
        {

            UIPageHandler page = Instantiate(pagePrefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            page.transform.SetParent(maskParent,false);
            page.transform.localScale = Vector3.one;
            page.name = "Page " + (i + 1);

            pages.Add(page);
        }
        // Widens the page animator to fit the number of pages just created.
        pageAnimator.IncreaseWidth(requiredPages);

    }

    private void Clear()
    {
        for (int i = 0; i < pages.Count; i++)
        { 
            Destroy(pages[i].gameObject);
        }
        pages.Clear();
        pageCounter = 0;
    }

	private void SetChildrenActive(bool isActive)
	{
		foreach( Transform child in transform )
		{
			child.gameObject.SetActive(isActive);
		}
	}
}
