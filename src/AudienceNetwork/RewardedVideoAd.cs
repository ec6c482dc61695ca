/*
 * Rewarded video callback shapes: public ones take nothing or an error string, internal ones take
 * an int uniqueId first.
 */
using AudienceNetwork.Utility;
using UnityEngine;

namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
	public delegate void FBRewardedVideoAdBridgeCallback();
	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}
