// Stand-in for the engine's social (leaderboard) API, UnityEngine.SocialPlatforms: the namespace
// for the scripts that only name it; its calls come with the issue that runs the leaderboard.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
}
