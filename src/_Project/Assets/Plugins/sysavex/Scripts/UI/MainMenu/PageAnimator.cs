/*
 * Turns horizontal drags into page flips of a wide content strip, 1350 units per page, and keeps a
 * PagesCounter in step. Init records the handler's starting rect and offsets; IncreaseWidth
 * restores them and widens the strip for a page count; drags or MoveToPage then tween the strip
 * and move the counter. A moving flag blocks new flips until the current tween finishes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PageAnimator:MonoBehaviour,IDragHandler,IBeginDragHandler
{
    /// <summary>
    /// Width of one page in UI units; every move and the widening use multiples of it.
    /// </summary>
    private const int size = 1350;
    /// <summary>
    /// Minimum drag distance, in screen units, before a flip happens.
    /// </summary>
    private const int dragOffset = 200;
    public PagesCounter pageCounting;
    public RectTransform pageHandler;
    public Action OnAnimationStart;
    private bool moving;
    private Rect initialRect;
    private Vector2 initialOffSetMax;
    private Vector2 initialOffSetMin;
    private Vector2 initialDragPosition;
    public bool isActive = true;

    private void OnDisable()
    {
        // Returns the strip to the rect recorded by Init whenever this component is disabled.
        ResetRect();
    }

    public void Init()
    {
        initialRect = new Rect(pageHandler.position.x, pageHandler.position.y, pageHandler.sizeDelta.x, pageHandler.sizeDelta.y);
        initialOffSetMin = pageHandler.offsetMin;
        initialOffSetMax = pageHandler.offsetMax;
    }

    public void IncreaseWidth(int numberOfPages)
    {
        // Example: 3 pages widens offsetMax.x by 4050 over the recorded value and sets the counter
        // to 1/3. Init must have run, and since offsetMax is set from the recorded value, repeated
        // calls don't accumulate width.
        int Width = size * numberOfPages;
        pageCounting.Init(numberOfPages);
        ResetRect();
        pageHandler.offsetMax = new Vector2(initialOffSetMax.x + Width, initialOffSetMax.y);
    }

    public void ResetRect()
    {
        // Restores position, size and offsetMin captured by Init; offsetMax is left to
        // IncreaseWidth.
        pageHandler.position = new Vector3(initialRect.x, initialRect.y);
        pageHandler.sizeDelta = new Vector2(initialRect.width, initialRect.height);
        pageHandler.offsetMin = initialOffSetMin;
    }

    public void MoveToPage(int pageNumber)
    {
        Vector2 currentAnchoredPosition = pageHandler.anchoredPosition;
        // The shift is measured from the current anchored position: MoveToPage(2) moves 2700 units
        // left and labels page 3. It does not raise OnAnimationStart.
        Animate(new Vector3(currentAnchoredPosition.x - size * pageNumber, currentAnchoredPosition.y), userInput: false);
        pageCounting.SetPage(pageNumber + 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        initialDragPosition = eventData.pressPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isActive)
        {
            return;
        }

        float dragDistance = Vector2.Distance(initialDragPosition, eventData.position);
        // A flip needs 200 units of drag from the reference point and no tween running.
        if (moving || dragDistance < dragOffset)
        {
            return;
        }

        Vector2 currentAnchoredPosition = pageHandler.anchoredPosition;
        bool dragLeft = initialDragPosition.x > eventData.position.x;
        // Resetting the reference point means one long drag can flip again only after another 200
        // units.
        initialDragPosition = eventData.position;

        if (dragLeft)
        {
            // LastPage is TotalPages - 1, so with 3 pages a left drag advances from page 1 or 2
            // and stops at 3.
            if (pageCounting.CurrentPage <= pageCounting.LastPage)
            {
                Animate(new Vector3(currentAnchoredPosition.x - size, currentAnchoredPosition.y));
                pageCounting.IncreasePage();
                AnalyticsHelper.WeaponEquip(AdActions.IS.PAGE_TURN);
            }
        }
        else if (pageCounting.CurrentPage > pageCounting.FirstPage)
        {
            // Right drags go back only while above page 1.
            Animate(new Vector3(currentAnchoredPosition.x + size, currentAnchoredPosition.y));
            pageCounting.DecreasePage();
            AnalyticsHelper.WeaponEquip(AdActions.IS.PAGE_TURN);
        }
    }

    private void Animate(Vector3 position, bool userInput = true)
    {
        // Only user drags raise OnAnimationStart; MoveToPage passes userInput false.
        if (OnAnimationStart != null && userInput)
        {
            OnAnimationStart.Invoke();
        }

        // moving stays true from here until OnAnimationEnd runs at the end of the 0.3 s tween.
        LeanTween.move(pageHandler, position, 0.3f).setEase(LeanTweenType.linear).setOnComplete(OnAnimationEnd);
        moving = true;
    }

    private void OnAnimationEnd()
    {
        moving = false;
    }
}
