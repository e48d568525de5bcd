// Stand-in for the Unity engine's immediate-mode layout (UnityEngine.GUILayout), as the Facebook example menu uses it: Space adds a gap to the menu being drawn.
using Facebook.Unity.Example;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Space(float pixels)
        {
            if (MenuBase.drawing != null)
                MenuBase.drawing.AddGap();
        }
    }
}
