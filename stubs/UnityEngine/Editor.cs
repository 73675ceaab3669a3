// Stand-in for the Unity editor's scripting API, which the game's inspector and build scripts
// use. There is no editor here: inspectors are never drawn and no build is made.
namespace UnityEditor
{
    using System;

    public class Editor
    {
        public UnityEngine.Object target { get; }

        public virtual void OnInspectorGUI() { }

        public bool DrawDefaultInspector() => false;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CustomEditor : Attribute
    {
        public CustomEditor(Type inspectedType) { }
    }

    public static class EditorApplication
    {
        public static bool isPlaying { get; set; } = true;
    }

    public static class EditorGUILayout
    {
        public static void LabelField(string label) { }

        public static float Slider(float value, float leftValue, float rightValue) => value;
    }

    public enum BuildTarget
    {
        StandaloneWindows64,
    }
}

namespace UnityEditor.Callbacks
{
    using System;

    [AttributeUsage(AttributeTargets.Method)]
    public class PostProcessBuildAttribute : Attribute
    {
    }
}
