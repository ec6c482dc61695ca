/*
 * Declares the banner placement and size choices and the ad view callback shapes: public ones take
 * nothing or an error string, internal ones also carry an int uniqueId.
 */
using AudienceNetwork.Utility;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdPosition
	{
		CUSTOM,
		TOP,
		BOTTOM
	}

	public enum AdSize
	{
		BANNER_HEIGHT_50,
		BANNER_HEIGHT_90,
		RECTANGLE_HEIGHT_250
	}

	public delegate void FBAdViewBridgeErrorCallback(string error);
	public delegate void FBAdViewBridgeCallback();
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
