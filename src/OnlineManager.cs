using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

/// <summary>
/// Keeps the online match that the SambungKataOnline scene plays and passes its turns through the
/// games service. A turn travels as "text;piece;typed;score;scoreEnemy;ids", the sender's own score
/// first and the word ids joined by '-'.
/// </summary>
public static class OnlineManager
{
	public static TurnOnline TurnMode;
	public static TurnBasedMatch MatchData;
	public static string debuggerString = string.Empty;

	// How long "Siap?" stays up before the opponent's turn is played out.
	const float READY_TIME = 2f;

	public static string GetString(byte[] data)
	{
		return Encoding.UTF8.GetString(data);
	}

	public static void SendTurnData(string text, string piece, string typed, int score, int scoreEne, List<int> ids)
	{
		string data = text + ";" + piece + ";" + typed + ";" + score + ";" + scoreEne + ";" + string.Join("-", ids);
		TurnMode = TurnOnline.Enemy;
		PlayGamesPlatform.Instance.TurnBased.TakeTurn(MatchData, Encoding.UTF8.GetBytes(data), Opponent(), (bool success) => {
			debuggerString = success ? "Turn Sent" : "Turn Failed";
		});
	}

	/// <summary>
	/// This side waits for the opponent, whose turn comes back through the match popup. A match the
	/// opponent ended by losing is won here once Begin has shown its last turn.
	/// </summary>
	public static void WaitPlayer()
	{
		TurnMode = TurnOnline.Wait;
		if(MatchData.Status == TurnBasedMatch.MatchStatus.Complete)
		{
			GameSambungKata game = Object.FindObjectOfType<GameSambungKata>();
			game.StartCoroutine(WinNextFrame(game));
		}
	}

	/// <summary>After "Siap?", the opponent's stored turn is played out and this player goes on.</summary>
	public static void PlayerWaitToContinue()
	{
		GameSambungKata game = Object.FindObjectOfType<GameSambungKata>();
		game.StartCoroutine(Continue(game));
	}

	/// <summary>
	/// Ends the match as lost by this player and shows the game over screen. The scores of the last
	/// turn are turned round so that the opponent, reading them as sent by this side, gets its own.
	/// </summary>
	public static void SendLoseData()
	{
		TurnMode = TurnOnline.Wait;
		byte[] data = MatchData.Data;
		if(data != null)
		{
			string[] f = GetString(data).Split(';');
			if(f.Length >= 6)
			{
				string s = f[3];
				f[3] = f[4];
				f[4] = s;
				data = Encoding.UTF8.GetBytes(string.Join(";", f));
			}
		}
		PlayGamesPlatform.Instance.TurnBased.Finish(MatchData, data, (bool success) => {
			debuggerString = success ? "Lose Sent" : "Lose Failed";
		});
		Object.FindObjectOfType<GameSambungKata>().Invoke("GoGameOverScreen", 1);
	}

	static string Opponent()
	{
		foreach(Participant p in MatchData.Participants)
		{
			if(p.ParticipantId != MatchData.SelfParticipantId)
				return p.ParticipantId;
		}
		return null;
	}

	static IEnumerator Continue(GameSambungKata game)
	{
		yield return new WaitForSeconds(READY_TIME);
		game.InputNetwork(GetString(MatchData.Data));
	}

	static IEnumerator WinNextFrame(GameSambungKata game)
	{
		yield return null;
		game.CallWinOnline();
	}
}
