/*
 * Static pass-through layer over the Prime31 Play Games plugin for sign-in checks, real-time
 * multiplayer rooms, reliable broadcast messages and leaderboards. Each method forwards straight
 * to one plugin call and keeps no state. sendTextMessage turns text into UTF-8 bytes so it can use
 * the same byte-array channel as sendNonTextMessage.
 */
using UnityEngine;

public class GameServicesHelper : MonoBehaviour {

	public static void init(){
	}

	public static bool isAuthenticated()
	{
		return Prime31.PlayGameServices.isSignedIn();
	}

	public static void authenticate(){
		Prime31.PlayGameServices.authenticate();
	}

	public static void createRoomProgrammatically(int minPlayers, int maxPlayers, int typeOfPlayer, int roomType)
	{
		Prime31.GPGMultiplayer.createRoomProgrammatically(minPlayers, maxPlayers, typeOfPlayer, roomType);
	}

	/// <summary>
	/// Matchmaking is cancelled by leaving the room, which is the same plugin call that leaveRoom
	/// makes.
	/// </summary>
	public static void cancelMatchMaking()
	{
		Prime31.GPGMultiplayer.leaveRoom();
	}

	public static void sendTextMessage(string str)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
		Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(bytes);
	}

	public static void sendNonTextMessage(byte[] bytes)
	{
		Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(bytes);
	}

	public static void leaveRoom()
	{
		Prime31.GPGMultiplayer.leaveRoom();
	}

	public static void submitScore(string leaderboardId,int score)
	{
		Prime31.PlayGameServices.submitScore(leaderboardId, score, string.Empty);
	}

	public static void showLeaderboard(string leaderboardId)
	{
		Prime31.PlayGameServices.showLeaderboard(leaderboardId);
	}
}
