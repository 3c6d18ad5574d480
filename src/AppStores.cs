/*
 * Enumerates app store targets, numbered from zero in declaration order.
 */
using UnityEngine;

[System.Serializable]
public enum AppStores{
	google = 0,
	amazon,
	ios,
	slideme,
	opera,
	samsung,
	mobango
}
