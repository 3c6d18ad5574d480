// Stand-in for the ad network's object: the behaviour on ChartboostPersistentObject. It keeps
// itself across scenes and, with no ad network here, prints each ad it is asked to show.
using UnityEngine;

namespace Chartboost
{
	public class ChartboostAds : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}

		void ShowChartboostAd()
		{
			Debug.Log("[ads] ad shown");
		}

		void ShowChartboostAd_invoked()
		{
			Debug.Log("[ads] ad shown on exit");
		}
	}
}
