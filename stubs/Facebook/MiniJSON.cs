// Stand-in for the Facebook.MiniJSON namespace, which StatisticManager.cs only names in a using
// directive and never uses: a namespace needs one type to exist, so it holds this empty placeholder.
namespace Facebook.MiniJSON
{
    public static class NamespacePlaceholder { }
}
