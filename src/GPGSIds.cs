using UnityEngine;

 #if UNITY_ANDROID
public static class GPGSIds {
	public const string leaderboard_the_sluggard = "LEADERBOARD_ID_PLACEHOLDER";
}
#endif
