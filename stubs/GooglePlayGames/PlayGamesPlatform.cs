// Stand-in for the Google Play Games plugin's platform and client configuration: the signed-in player is UnityEngine.Social's local user.
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public readonly RealTimeClient RealTime = new RealTimeClient();
		public readonly ISavedGameClient SavedGame = new SavedGameClient();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.RealTime.mInvitationDelegate = configuration.InvitationDelegate; }
		public static PlayGamesPlatform Activate() { return Instance; }

		public string GetUserImageUrl() { return null; }
		public string GetUserDisplayName() { return Social.localUser.userName; }
		public string GetUserId() { return Social.localUser.id; }
		public bool IsAuthenticated() { return Social.localUser.authenticated; }
		public void Authenticate(System.Action<bool> callback, bool silent) { Social.localUser.Authenticate(callback, silent); }
		public void SignOut() { Social.localUser.SignOut(); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public struct PlayGamesClientConfiguration
	{
		internal InvitationReceivedDelegate InvitationDelegate;

		public class Builder
		{
			InvitationReceivedDelegate mInvitationDelegate;
			public Builder EnableSavedGames() { return this; }
			public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate) { mInvitationDelegate = invitationDelegate; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { InvitationDelegate = mInvitationDelegate }; }
		}
	}
}
