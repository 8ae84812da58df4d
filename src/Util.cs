/*
 * Treats any reachability other than NotReachable as network available.
 */
using UnityEngine;

public static class Util {

	public static bool IsInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
