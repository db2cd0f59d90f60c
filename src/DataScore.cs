/*
 * Holds one leaderboard entry: player name, timestamp, score and picture.
 */
using UnityEngine;
public class DataScore{
	public string userName;
	public string timestamp;
	public float score;
	public Texture2D texture;
}
