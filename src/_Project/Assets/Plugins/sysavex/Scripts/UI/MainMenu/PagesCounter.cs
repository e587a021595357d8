/*
 * Tracks the current page, counted from 1, and the total pages, and writes them to a label as
 * "current/total", for example "2/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class PagesCounter:MonoBehaviour
{
    public Text pageCounter;
    private int totalPages;
    private int currentPage = 1;
    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
    }

    public int LastPage
    {
        get
        {
            return TotalPages - 1;
        }
    }
       
    public int FirstPage
    {
        get
        {
            return 1;
        }
    }

    public int TotalPages
    {
        get
        {
            return totalPages;
        }
    }

    public void Init(int TotalPages)
    {
        // Resets to page 1 for a new page count.
        currentPage = 1;
        totalPages = TotalPages;
        UpdateUI();
    }

    public void IncreasePage()
    {
        // No clamping here or in DecreasePage; PageAnimator checks FirstPage and LastPage before
        // calling.
        currentPage++;
        UpdateUI();
    }

    public void DecreasePage()
    {
        currentPage--;
        UpdateUI();
    }

    public void SetPage(int page)
    {
        currentPage = page;
        UpdateUI();
    }

    private void UpdateUI()
    {
        pageCounter.text = currentPage + "/" + totalPages;
    }
}
