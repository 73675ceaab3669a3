#if UNITY_EDITOR
using UnityEditor;
#endif
using System;
using System.IO;
using UnityEngine;

public class LogBlendShapes : MonoBehaviour
{
    public string path = "BlendShapes.txt";

    /// <summary>
    /// Writes one "name,weight" line per blend shape of the first child skinned mesh. The path is
    /// relative to the working directory.
    /// </summary>
    public void LogToFilename()
    {
        var meshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        var shapeCount = meshRenderer.sharedMesh.blendShapeCount;

        var result = "";
        for (var i = 0; i < shapeCount; i++)
        {
            // These are the renderer's current weights, not the mesh defaults.
            result += $"{meshRenderer.sharedMesh.GetBlendShapeName(i)},{meshRenderer.GetBlendShapeWeight(i)}\r\n";
            
        }

        try
        {
            File.WriteAllText(path, result);
            Debug.Log($"File '{path}' written:\n{result}");
        }
        catch (Exception e)
        {
            Debug.LogError($"Unable to write '{path}': {e}");
        }
    }


#if UNITY_EDITOR
    /// <summary>
    /// Adds an inspector button that runs the dump from the editor.
    /// </summary>
    [CustomEditor(typeof(LogBlendShapes))]
    public class LogBlendShapesEditor : Editor
    {
        public override void OnInspectorGUI()
        {
            DrawDefaultInspector();
            var myScript = (LogBlendShapes)target;
            if (GUILayout.Button("Log BlendShapes"))
                myScript.LogToFilename();
        }
    }
#endif
}
