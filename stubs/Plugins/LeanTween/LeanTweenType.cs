// Stand-in for LeanTween: the ease types the game uses (linear first, so an unset Inspector field eases linearly).
public enum LeanTweenType
{
    /// <summary>
    /// Here linear is 0; LeanTween's own enum starts with notUsed, so the numbers differ from it.
    /// </summary>
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeOutBack,
    easeOutCirc,
    easeOutElastic
}
