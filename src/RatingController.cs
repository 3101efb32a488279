/*
 * Posts scores to a Google Play Games leaderboard through Unity's Social API, using the static
 * idLeaderBoard that SetLeaderboardId can replace.
 */
using UnityEngine;

public class RatingController : MonoBehaviour
{
	public static string idLeaderBoard = "YOUR_LEADERBOARD_ID";

    public static void SetLeaderboardId(string _id)
    {
        idLeaderBoard = _id;
    }

    public void Authenticate()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate(success =>
		{
		});
	}

	/// <summary>
	/// Signs in first when needed; the score is reported and the leaderboard shown once.
	/// </summary>
	public static void PostScore(int _scoreValue)
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		// Both branches report the same score and open the leaderboard UI only after a successful
		// report.
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(success => 
			{
				// Checks the user's signed-in state rather than the callback's success flag before
				// reporting.
				if (Social.localUser.authenticated)
					Social.ReportScore(_scoreValue, idLeaderBoard, success2 =>
					{
						if (success2)
							((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(idLeaderBoard);
					});
			});
		}
		else
		{
			Social.ReportScore(_scoreValue, idLeaderBoard, success =>
			{
				if (success)
				{
					((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(idLeaderBoard);
				}
			});
		}
	}
}
