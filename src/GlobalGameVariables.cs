/*
 * Holds static state that the level controllers read and write: the two controller references, the
 * intro-skip flag, the tutorial flag, the score total, the game mode and the volumes. It also
 * wraps Google Play Games sign-in, score reporting and the leaderboard screen through Unity's
 * Social API. It also computes a launch velocity that carries a thrown object to a target point.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class GlobalGameVariables
{
	private const float GAME_BALL_MAXSPEED = 10.0f;

	public const string leaderboardID = "Sluggard01";

	public static MainGameController m_MainGameController;
	public static GameController m_GameController;
	/// <summary>
	/// Intro routines keep playing only while this is true; setting it false cuts the current intro
	/// wait short.
	/// </summary>
	public static bool m_IntroAnimGoPlay;
	public static int _GlobalTotalPoint = 0;

	public static bool _Tutorial1Complete = false;

	public static GameMode m_GameMode;
	public bool isMusicActive = true;


	public static bool bChallengeModeEnabled = false;
	public static int _ChallengeModeLevelNumber = 0;

	public static float m_BGMVolume = 1.0f;
	public static float m_SFXVolume = 1.0f;



	private static ILeaderboard m_Leaderboard = null;

	public enum GameMode
	{
		gmStoryMode = 0,
		gmChallengeMode = 1
	}


	/// <summary>
	/// Activate makes Play Games the platform behind Social, so the Social calls below reach it
	/// once this has run.
	/// </summary>
	public static void LeaderBoardInitialization()
	{
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}


	/// <summary>
	/// The score goes to the leaderboardID board, and the success flag passed back is ignored.
	/// </summary>
	public static void SubmitScore(int NewHighestScore)
	{
		Social.ReportScore(NewHighestScore, leaderboardID, (bool success) => { });
	}


	public static bool AuthenticateScore(System.Action<bool> _OnAnswer = null)
	{
		bool retval = false;
		// retval is true only if this callback has already run with success when the method
		// returns; sign-in may answer later, and _OnAnswer gets the answer whenever it comes.
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				retval = true;
				Debug.Log("Login berhasil....");
			}
			else
			{
				Debug.Log("Login Gagal....");
			}
			if (_OnAnswer != null) _OnAnswer(success);
		});

		return retval;
	}

	public static string ShowLeaderboard()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
			return string.Empty;
		}

		string retval = string.Empty;
		// The leaderboard opens when sign-in succeeds, even after this method has returned.
		AuthenticateScore((bool success) =>
		{
			if (success)
			{
				SubmitScore(_GlobalTotalPoint);
				Social.ShowLeaderboardUI();
			}
			else
			{
				// A refusal that comes before the return is the message for the caller to show.
				retval = "Login failed";
			}
		});

		return retval;
	}


	/// <summary>
	/// Chooses a launch speed between a minimum that reaches the target and GAME_BALL_MAXSPEED,
	/// then solves for the flatter launch angle at that speed.
	/// </summary>
	public static Vector3 FindInitialVelocity(Vector3 startPosition, Vector3 finalPosition, float maxHeightOffset = 0.6f, float rangeOffset = 0.11f)
	{
		Vector3 dis = new Vector3(finalPosition.x, 0, finalPosition.z) - new Vector3(startPosition.x, 0, startPosition.z);

		float sH = dis.magnitude;
		float sV = finalPosition.y - startPosition.y;

		float angle = Mathf.Atan((2.0f * sV) / (sH));
		float speed = Mathf.Sqrt(-2.0f * sH * Physics.gravity.y / Mathf.Sin(angle * 2.0f));

		float maxHeight = 0;
		float selAngle = 0;
		float bound;

		selAngle = angle;
		maxHeight = speed;

		bound = 0.0f;
		// For shallow targets the bound is the speed needed at that distance; e.g. sH 4 and sV 0
		// with gravity -9.81 give sqrt(9.81*16/4) = 6.26.
		if (angle * Mathf.Rad2Deg < 45)
		{
			//lempar lurus
			bound = Mathf.Sqrt(-Physics.gravity.y * Mathf.Pow(sH, 2) / (sH - sV));
		}
		else
		{
			bound = speed;
		}

		// maxHeight holds a speed, not a height: 6.26 + 0.6*(10 - 6.26) = 8.51 in the example.
		maxHeight = (maxHeightOffset) * (GAME_BALL_MAXSPEED - bound) + bound;
		float maxSquare = Mathf.Pow(maxHeight, 2);
		float _S = Mathf.Sqrt(Mathf.Pow(maxHeight, 2) * Mathf.Pow(maxHeight, 2) - (-Physics.gravity.y) * ((-Physics.gravity.y) * Mathf.Pow(sH, 2) + 2 * sV * Mathf.Pow(maxHeight, 2)));
		// This is the lower root of the launch-angle equation for that speed; in the example
		// atan((72.4 - 60.9) / 39.24) is about 16.4 degrees.
		selAngle = Mathf.Atan((maxSquare - _S) / (-Physics.gravity.y * sH));

		Vector3 result = new Vector3();

		result.y = Mathf.Sin(selAngle) * maxHeight;
		float represult = Mathf.Cos(selAngle) * maxHeight;
		Vector3 dir = dis.normalized;
		result.x = represult * dir.x;
		result.z = represult * dir.z;

		return result;
	}


}
