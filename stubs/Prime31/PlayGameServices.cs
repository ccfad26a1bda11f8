// Stand-in for Prime31 Play Game Services: sign-in of one local player from settings; achievements and scores recorded.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public enum GPGToastPlacement { Top }

	public class GPGPlayerInfo
	{
		public string playerId, name, title, avatarUrl, avatarUrlHiRes, avatarUri, avatarUriHiRes;
	}

	public static class PlayGameServices
	{
		public static string playerId = "local-player", playerName = "Player", avatarUrl = "";
		public static bool signedIn;
		// Set, the sign-ins fail with this error.
		public static string authenticationError;
		public static List<string> unlockedAchievements = new List<string>();
		public static List<KeyValuePair<string, long>> submittedScores = new List<KeyValuePair<string, long>>();

		public static void authenticate()
		{
			string error = authenticationError;
			if (error != null)
			{
				P31Dispatcher.post(() => GPGManager.authenticationFailed(error));
				return;
			}
			signedIn = true;
			P31Dispatcher.post(() => GPGManager.authenticationSucceeded(playerName));
		}

		public static bool isSignedIn() { return signedIn; }

		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			// Signed out, a player info with every field null is returned.
			if (!signedIn)
				return new GPGPlayerInfo();
			return new GPGPlayerInfo { playerId = playerId, name = playerName, title = "", avatarUrl = avatarUrl, avatarUrlHiRes = avatarUrl, avatarUri = avatarUrl, avatarUriHiRes = avatarUrl };
		}

		public static void setToastSettings(GPGToastPlacement placement) { }
		public static bool achievementsShown;
		public static void showAchievements() { achievementsShown = true; }
		public static void showLeaderboard(string leaderboardId) { }

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!signedIn)
			{
				P31Dispatcher.post(() => GPGManager.unlockAchievementFailed(achievementId, "not signed in"));
				return;
			}
			// Unlocking the same achievement twice still succeeds, with newlyUnlocked false the
			// second time.
			bool newlyUnlocked = !unlockedAchievements.Contains(achievementId);
			if (newlyUnlocked)
				unlockedAchievements.Add(achievementId);
			P31Dispatcher.post(() => GPGManager.unlockAchievementSucceeded(achievementId, newlyUnlocked));
		}

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			// Scores sent while signed out are dropped with no event, and the tag is ignored.
			if (signedIn)
				submittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;

		internal static void authenticationSucceeded(string name) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(name); }
		internal static void authenticationFailed(string error) { if (authenticationFailedEvent != null) authenticationFailedEvent(error); }
		internal static void unlockAchievementSucceeded(string id, bool newlyUnlocked) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked); }
		internal static void unlockAchievementFailed(string id, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }
	}

	public static class GPGMultiplayer
	{
		/// <summary>
		/// These calls do nothing here: no room is created or left and no message is sent.
		/// </summary>
		public static void createRoomProgrammatically(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitmask, int variant) { }
		public static void leaveRoom() { }
		public static void sendReliableRealtimeMessageToAll(byte[] message) { }
	}
}
