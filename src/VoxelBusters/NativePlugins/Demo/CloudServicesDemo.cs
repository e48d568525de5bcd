/*
 * Declares a cloud-services demo that adds nothing to NPDisabledFeatureDemo.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.Utility;

namespace VoxelBusters.NativePlugins.Demo
{
	public class CloudServicesDemo : NPDisabledFeatureDemo
	{
	}
}
