using UnityEngine;

/// <summary>
/// The store this build is for, with its more games page and rate game link, written to the prefs
/// that MainGame reads. Google's keys end in "_googlePlay", the other stores' in their own name.
/// </summary>
public class AppStoreSettings : MonoBehaviour {

	public AppStores appstore;
	public string moreGamesPage;
	public string rateGameLink;
	
	public virtual void  Awake (){
		string storeKey = appstore==AppStores.google ? "googlePlay" : appstore.ToString();
		PlayerPrefs.SetString("appstore", appstore.ToString());
		PlayerPrefs.SetString("moreGamesPage_"+storeKey, moreGamesPage);
		PlayerPrefs.SetString("rateGameLink_"+storeKey, rateGameLink);
	}
	
	
	public virtual void  Main (){}
}
