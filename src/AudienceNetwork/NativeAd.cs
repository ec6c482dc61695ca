/*
 * Tells native and native-banner ads apart and declares their callback shapes, where internal
 * variants prepend an int uniqueId to the public signatures.
 */
using AudienceNetwork.Utility;
using UnityEngine;

namespace AudienceNetwork
{
	internal enum NativeAdType
	{
		NativeAd,
		NativeBannerAd
	}

	public delegate void FBNativeAdBridgeErrorCallback(string error);
	public delegate void FBNativeAdBridgeCallback();
	internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
