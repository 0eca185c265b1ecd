/*
 * Target platform; CurrentPlatformSetting.currentPlatform starts as IOS.
 */
using UnityEngine;

public enum Platform
{
	IOS,
	Android
}
