/*
 * Callback shapes for interstitial ads; the internal variants add an int uniqueId ahead of the
 * optional error string.
 */
using AudienceNetwork.Utility;
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
	public delegate void FBInterstitialAdBridgeCallback();
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
