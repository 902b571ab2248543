// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a sign-in service, not rebuilt.
// The namespace is here for the scripts that only name it; the SDK's calls come with the
// Facebook issue.
namespace Facebook.Unity
{
    public static partial class FB { }
}
