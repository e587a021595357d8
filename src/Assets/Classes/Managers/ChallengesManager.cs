/*
 * Builds the challenge card UI under this object. Open spawns one card per id in the loader's
 * TodaysIds, plus a single final card, and Close destroys them all. Init must run first, because
 * Open reads the menu manager and cards are tracked in the list Init creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengesManager : MonoBehaviour
{
    public ChallengeCard cardPrefab;
    public ChallengeFinalCard cardFinalPrefab;
    private ChallengeFinalCard spawnedCard;

    private List<ChallengeCard> challenges;
    private MainMenuManager mainMenuManager;

    public void Init(MainMenuManager mainMenuManager)
    {
        this.mainMenuManager = mainMenuManager;
        challenges = new List<ChallengeCard>();
    }

    public void Open()
    {
        SpawnCards(mainMenuManager.GameManager.challengesLoader.TodaysIds);
    }

    public void Close()
    {
        for(int i = 0; i < challenges.Count; i ++)
        {
            Destroy(challenges[i].gameObject);
        }

        if(spawnedCard != null)
        {
            Destroy(spawnedCard.gameObject);
        }
        challenges.Clear();
    }

    /// <summary>
    /// Acts on the final card from the last Open, so cardFinalPrefab must be set and Open must have
    /// run.
    /// </summary>
    public void ChallengeClaimed()
    {
        spawnedCard.RefreshGemsCard();
    }

    private void SpawnCards(List<string> ids)
    {
        if (cardPrefab != null)
        {
            foreach (var id in ids)
            {
                var card = Instantiate(cardPrefab);
                var cardInfo = mainMenuManager.GameManager.challengesLoader.GetCardChallengeInfo(id);
                // localScale is reset to one after parenting because SetParent keeps world scale
                // by default. A null cardPrefab skips all per-id cards.
                card.transform.SetParent(transform);
                card.transform.localScale = Vector3.one;
                card.InitCard(this, mainMenuManager, id, cardInfo);
                challenges.Add(card);
            }
        }

        if (cardFinalPrefab != null)
        {
            spawnedCard = Instantiate(cardFinalPrefab);
            spawnedCard.Init(mainMenuManager);
            spawnedCard.transform.SetParent(transform);
            spawnedCard.transform.localScale = Vector3.one;
        }
    }
}
