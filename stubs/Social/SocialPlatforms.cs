// Stand-in for the engine's social (leaderboard) API: UnityEngine.Social and
// UnityEngine.SocialPlatforms. No platform signs in here: the local user stays unauthenticated,
// Authenticate calls back false, and ShowLeaderboardUI shows nothing and logs "[social] ...".
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    sealed class LocalUser : ILocalUser
    {
        public bool authenticated => false;
        public void Authenticate(Action<bool> callback)
        {
            Engine.Log.Add("[social] sign-in refused: no social platform");
            callback?.Invoke(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ShowLeaderboardUI() =>
            Engine.Log.Add("[social] leaderboard refused: the local user is not signed in");
    }
}
