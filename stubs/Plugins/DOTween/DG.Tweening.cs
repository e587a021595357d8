// Stand-in for DOTween: the game's scripts only name the namespace DG.Tweening in a `using` and call nothing in it; this empty class only makes the namespace exist.
namespace DG.Tweening
{
    internal static class NamespacePlaceholder
    {
    }
}
