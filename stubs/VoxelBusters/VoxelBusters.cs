// Stand-in for Voxel Busters Native Plugins (VoxelBusters.NativePlugins, VoxelBusters.Utility): the device gallery, which saves JPG files into Gallery/ in the data folder; the demo types below it only let the demo scripts compile.
using System;
using System.IO;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public static class NPBinding
    {
        static MediaLibrary mediaLibrary = new MediaLibrary();

        public static MediaLibrary MediaLibrary
        {
            get { return mediaLibrary; }
        }
    }

    public class MediaLibrary
    {
        public delegate void SaveImageToGalleryCompletion(bool saveSuccessful);

        public void SaveImageToGallery(Texture2D texture, SaveImageToGalleryCompletion onCompletion)
        {
            bool saved = false;
            if (texture != null)
            {
                string folder = Path.Combine(Application.persistentDataPath, "Gallery");
                Directory.CreateDirectory(folder);
                int number = 1;
                string file = Path.Combine(folder, "IMG_" + number + ".jpg");
                while (File.Exists(file))
                {
                    number++;
                    file = Path.Combine(folder, "IMG_" + number + ".jpg");
                }
                File.WriteAllBytes(file, texture.EncodeToJPG());
                saved = true;
            }
            Engine.NextFrame(() => onCompletion(saved));
        }
    }

    // Demo types: compile only.
    public class NPDisabledFeatureDemo : MonoBehaviour { }
    public class AddressBookContact { }
    public class Leaderboard { }
    public enum eLeaderboardTimeScope { }
    [Flags] public enum NotificationType { }
}

namespace VoxelBusters.Utility
{
    // Demo types: compile only.
    public class GUIScrollView { }
    public static class StringUtility { }
    public class EnumMaskFieldAttribute : Attribute { public Type enumType; public EnumMaskFieldAttribute(Type enumType) { this.enumType = enumType; } }
}
