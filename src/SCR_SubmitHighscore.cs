using UnityEngine;
using System.Collections;

/// <summary>
/// Sends a finished level's score to that stage's leaderboard.
/// </summary>
public class SCR_SubmitHighscore : MonoBehaviour
{
	/// <summary>
	/// The board id is made from the stage as the PlayerPrefs keys are, so 23 reports to
	/// "Score2-3". Ends only when the leaderboard has answered.
	/// </summary>
	public IEnumerator UpdateHighscores(int stage, int score)
	{
		bool answered = false;
		Social.ReportScore(score, "Score" + (stage / 10) + "-" + (stage % 10), success => {
			answered = true;
			Debug.Log("score reported: " + success);
		});
		while (!answered) yield return null;
	}
}
