// Stand-in for the engine's social (leaderboard) API: UnityEngine.Social and
// UnityEngine.SocialPlatforms; a sign-in service, so plain and local. Authenticate signs the local
// user in and calls back true; with SOCIAL_REFUSE=1 it refuses and calls back false.
// ShowLeaderboardUI logs "[social] ..." (shown when signed in, refused otherwise).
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
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = Environment.GetEnvironmentVariable("SOCIAL_REFUSE") != "1";
            Engine.Log.Add(authenticated ? "[social] signed in: local user" : "[social] sign-in refused (SOCIAL_REFUSE)");
            callback?.Invoke(authenticated);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; private set; } = new SocialPlatforms.LocalUser();

        /// <summary>A fresh start of the player: nobody signed in.</summary>
        internal static void Reset() => localUser = new SocialPlatforms.LocalUser();

        public static void ShowLeaderboardUI() =>
            Engine.Log.Add(localUser.authenticated ? "[social] leaderboard shown" : "[social] leaderboard refused: the local user is not signed in");
    }
}
