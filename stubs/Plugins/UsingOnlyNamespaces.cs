// Stand-in for namespaces that the scripts only name in a using line and never call
// (StrUtil.Easing, BrilaVik, AssemblyCSharp): the least that makes those lines resolve.
namespace StrUtil.Easing
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace BrilaVik
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace AssemblyCSharp
{
    internal static class NamespacePlaceholder
    {
    }
}
