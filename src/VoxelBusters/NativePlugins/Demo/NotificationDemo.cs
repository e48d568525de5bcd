/*
 * Declares a notification demo with an Inspector-serialized notification type, marked with
 * EnumMaskField, and an untyped ArrayList for scheduled notification IDs that starts empty.
 */
using UnityEngine;
using SV = VoxelBusters.Utility.StringUtility;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	using DataCollection = System.Collections.Generic.Dictionary<string, object>;
	using DataCollectionList = System.Collections.Generic.IList<System.Collections.Generic.Dictionary<string, object>>;
	using System.Collections;
	using System.Collections.Generic;

	public class NotificationDemo : NPDisabledFeatureDemo
	{
		#region Fields

		[SerializeField, EnumMaskField(typeof(NotificationType))]
		private NotificationType m_notificationType;

		private System.Collections.ArrayList m_scheduledNotificationIDList = new System.Collections.ArrayList ();
		#endregion
	}
}
