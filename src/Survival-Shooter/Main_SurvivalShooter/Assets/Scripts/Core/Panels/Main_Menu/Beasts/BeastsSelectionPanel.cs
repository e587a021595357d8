using System.Collections.Generic;
using UnityEngine;

public class BeastsSelectionPanel : MainMenuPanel
{
    private const int pageCount = 8;
    public UIBeastCard beastPrefab;
    public UIPageHandler pagePrefab;
    public PageAnimator pageAnimator;
    public Transform maskParent;
    public UIBigBeastCard bigBeastCard;

    private int pageCounter = 0;

    private List<UIPageHandler> pages = new List<UIPageHandler>();

    private List<UIBeastCard> spawnedSlots = new List<UIBeastCard>();

    public override void Init(MainMenuManager mainMenuManager)
    {
        base.Init(mainMenuManager);
        pageAnimator.Init();
        bigBeastCard.Init(this, mainMenuManager);
    }

    public override void Open(object[] param)
    {
        base.Open(param);

        List<BeastsData> beasts = mainMenuManager.GameManager.beastsLoader.LoadUnlockedBeasts();

        if (!string.IsNullOrEmpty(mainMenuManager.GameManager.gameLoader.GameData.EquipedBeast))
        {
            BeastsData beast = mainMenuManager.GameManager.beastsLoader.LoadBeast(mainMenuManager.GameManager.gameLoader.GameData.EquipedBeast);
            bigBeastCard.SetCard(beast);
        }
        else
        {
            bigBeastCard.Close();
        }

        SpawnPages(beasts.Count);
        SpawnBeastCards(beasts);
    }

    public void SelectBeast(BeastsData beastData)
    {
        bigBeastCard.SetCard(beastData);
    }

    public override void Close()
    {
        base.Close();
        Clear();
    }

    public void BackButton()
    {
        mainMenuManager.PanelNagivation.OpenPanelWithID(MainMenuPanelID.SLOT_SELECTION, TransitionID.SLOT_SELECTION, parameter);
    }

    private void SpawnBeastCards(List<BeastsData> beasts)
    {
        for (int i = 0; i < beasts.Count; i++)
        {
            if (i > 0 && (i % pageCount) == 0)
            {
                pageCounter++;
            }

            UIBeastCard clone = Instantiate(beastPrefab);
            clone.transform.SetParent(pages[pageCounter].transform);
            clone.transform.localScale = Vector3.one;
            clone.Init(this, beasts[i]);
            spawnedSlots.Add(clone);
        }
    }

    private void SpawnPages(int count)
    {
        int noOfPages = (count / pageCount) + 1;

        if (pagePrefab == null)
        {
            return;
        }

        for (int i = 0; i < noOfPages; i++)
        {
            UIPageHandler clone = Instantiate(pagePrefab);
            clone.transform.SetParent(maskParent, false);
            clone.transform.localScale = Vector3.one;
            clone.name = "Page " + (i + 1);
            pages.Add(clone);
        }

        pageAnimator.IncreaseWidth(noOfPages);
    }
    
    private void Clear()
    {
        for (int i = 0; i < spawnedSlots.Count; i++)
        {
            Destroy(spawnedSlots[i].gameObject);
        }

        for (int i = 0; i < pages.Count; i++)
        {
            Destroy(pages[i].gameObject);
        }

        spawnedSlots.Clear();
        pages.Clear();

        pageCounter = 0;
    }
}
