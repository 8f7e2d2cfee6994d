/*
 * Internal interface for ad settings that registers a test device id and sets a URL prefix.
 */
using UnityEngine;

namespace AudienceNetwork
{
	interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);
		void setUrlPrefix(string urlPrefix);
	}
}
