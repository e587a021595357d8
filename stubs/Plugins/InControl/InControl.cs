// Stand-in for InControl: the game's scripts only name the namespace InControl in a `using` and call nothing in it; this empty class only makes the namespace exist.
namespace InControl
{
    internal static class NamespacePlaceholder
    {
    }
}
