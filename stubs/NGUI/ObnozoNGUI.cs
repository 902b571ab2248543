// Stand-in for the ObnozoNGUI namespace, which CollectAmmo.cs only names in a using directive and
// never uses: a namespace needs one type to exist, so it holds this empty placeholder.
namespace ObnozoNGUI
{
    public static class NamespacePlaceholder { }
}
