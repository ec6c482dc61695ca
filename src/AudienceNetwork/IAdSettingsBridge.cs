/*
 * Contract for settings calls that register a test device ID and set a URL prefix.
 */
using System.Diagnostics.CodeAnalysis;
using AudienceNetwork.Utility;
using UnityEngine;

namespace AudienceNetwork
{
	internal interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);

		void setUrlPrefix(string urlPrefix);
	}
}
