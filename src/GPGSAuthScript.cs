using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GPGSAuthScript: MonoBehaviour {
	// Use this for initialization
	void Start () {
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		// Authenticating the user into Google Play Game Services
		Social.Active.Authenticate(Social.localUser, (System.Action<bool>)null);
		// A missing key reads as 0, so only a stored 1 repeats the sign-in.
		if(PlayerPrefs.GetInt("GoogleLogin") == 1) {
      Social.localUser.Authenticate((bool success) => { });
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
