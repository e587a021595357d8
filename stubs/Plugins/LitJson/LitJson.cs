// Stand-in for LitJSON: the game's scripts only name the namespace LitJson in a `using` and call nothing in it; this empty class only makes the namespace exist.
namespace LitJson
{
    internal static class NamespacePlaceholder
    {
    }
}
