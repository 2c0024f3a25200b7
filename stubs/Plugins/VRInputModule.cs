// Stand-in for the UI extensions' VR input module (the UI event system is engine, not rebuilt): it
// keeps the cursor's position and the object under the pointer, and logs each pointer event.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        public static GameObject targetObject { get; private set; }

        public static void PointerEnter(GameObject obj)
        {
            targetObject = obj;
            Debug.Log("VRInputModule: PointerEnter " + obj.name);
        }

        public static void PointerExit(GameObject obj)
        {
            targetObject = null;
            Debug.Log("VRInputModule: PointerExit " + obj.name);
        }

        public static void PointerSubmit(GameObject obj)
        {
            Debug.Log("VRInputModule: PointerSubmit " + obj.name);
        }
    }
}
