#if UNITY_EDITOR
using UnityEngine;
using UnityEditor;
using Renlavex.Entities;
using System.Linq;
using System;

namespace Renlavex.Entities
{
    [CustomEditor(typeof(CharacterSliders))]
    public class CharacterSlidersEditor : Editor
    {
        public override void OnInspectorGUI()
        {
            DrawDefaultInspector();
            // Edits go straight to the component's arrays, bypassing Undo and serialization
            // dirtying.
            CharacterSliders sliders = (CharacterSliders)target;

            if (GUILayout.Button("Populate Keyframes From Path"))
            {
                sliders.PopulateValues();
            }

            if (GUILayout.Button("Refresh"))
                sliders.Refresh();
            var arr = sliders.sliders;

            for (int i = 0; i < arr.Count(); ++i)
            {
                EditorGUILayout.LabelField(arr.ElementAt(i));
                // Sliders run 0 to 100, so keyframe slider values are expected in that range.
                sliders.values[i] = EditorGUILayout.Slider(sliders.values[i], 0, 100);
                // Applies the change at once so the mesh updates while dragging, and records it so
                // Update does not apply it again.
                if (sliders.values[i] != sliders.previousValues[i])
                {
                    sliders.previousValues[i] = sliders.values[i];
                    sliders.CalculateAndSetBlendValues(arr.ElementAt(i), sliders.values[i]);
                }
            }
        }
    }
}
#endif
