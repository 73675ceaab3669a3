/*
 * Drives blend shape weights on every child SkinnedMeshRenderer from named sliders, using
 * keyframes read from a CSV file. PopulateValues fills sliderBlendValues, and the distinct slider
 * names, in the order the sliders property yields them, map position by position onto the values
 * array. Update, the custom inspector and Refresh all call CalculateAndSetBlendValues, which
 * interpolates each affected blend shape between the two keyframes around the slider value.
 * previousValues holds the last applied value for each index, so Update only reapplies sliders
 * that changed.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace Renlavex.Entities
{
    [ExecuteInEditMode]
    public class CharacterSliders : MonoBehaviour
    {
        /// <summary>
        /// One keyframe: when the named slider is at sliderValue, blendShape gets the weight
        /// blendValue.
        /// </summary>
        [Serializable]
        public class SliderBlendValue
        {
            public SliderBlendValue(string sliderName, float sliderValue, string blendShape, float blendValue)
            {
                this.sliderName = sliderName;
                this.sliderValue = sliderValue;
                this.blendShape = blendShape;
                this.blendValue = blendValue;
            }

            public static float LerpBlendValue(SliderBlendValue a, SliderBlendValue b, float sliderValue)
            {
                // t is the slider's fraction of the way between the two keyframes, and Mathf.Lerp
                // clamps it to 0..1. Example: a at (50, 100) and b at (100, 20) with the slider at
                // 75 give t = 0.5 and a weight of 60.
                float t = (sliderValue - a.sliderValue) / (b.sliderValue - a.sliderValue);
                return Mathf.Lerp(a.blendValue, b.blendValue, t);
            }

            public string sliderName;
            public float sliderValue;
            public string blendShape;
            public float blendValue;
        }

        public string path = "Assets/Models/Characters/BlendSliders.csv";

        public List<SliderBlendValue> sliderBlendValues = new List<SliderBlendValue>();

        /// <summary>
        /// Index i holds the value of the i-th name from sliders, so at most 100 sliders fit.
        /// </summary>
        public float[] values = new float[100];

        [HideInInspector]
        public float[] previousValues = new float[100];

        public IEnumerable<string> sliders
        {
            get
            {
                return sliderBlendValues.Select(keyframe => keyframe.sliderName).Distinct();
            }
        }

        void Update()
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Only changed entries are applied, and the new value is recorded first so the
                // next frame sees no change.
                if (values[i] != previousValues[i])
                {
                    previousValues[i] = values[i];
                    CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);
                }
            }
        }

        public void CalculateAndSetBlendValues(string slider, float sliderValue)
        {
            // Finds the slider's position in sliders. The last match wins, and an unknown name
            // falls back to index 0.
            var sliderIndex = 0;
            for (int i = 0; i < sliders.Count(); i++)
            {
                if (sliders.ElementAt(i) == slider)
                    sliderIndex = i;
            }

            values[sliderIndex] = sliderValue;

            var blendShapes = sliderBlendValues.Where(keyFrame => keyFrame.sliderName == slider).Select(keyFrame => keyFrame.blendShape).Distinct();

            foreach (var blendShape in blendShapes)
            {
                foreach (SkinnedMeshRenderer renderer in GetComponentsInChildren<SkinnedMeshRenderer>())
                {
                    var localBlendShape = blendShape;
                    int index = renderer.sharedMesh.GetBlendShapeIndex(localBlendShape);
                    // PopulateValues turns dots into double underscores, so a name such as
                    // Genesis3X.Smile arrives as Genesis3X__Smile. The text after the last __ is
                    // then matched as a substring, and the first mesh shape whose name contains it
                    // replaces the exact-name lookup.
                    if (localBlendShape.Contains("__") && localBlendShape.Contains("Genesis3")) {
                        string[] tokens = localBlendShape.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        string target = tokens[tokens.Length - 1];
                        for (int i = 0; i < renderer.sharedMesh.blendShapeCount; i++) {
                            if (renderer.sharedMesh.GetBlendShapeName(i).Contains(target)) {
                                index = i;
                                break;
                            }
                        }
                    }

                    // A renderer whose mesh has no matching shape is left unchanged.
                    if (index < 0)
                    {
                        continue;
                    }

                    // this should always be ordered correctly
                    SliderBlendValue[] keyFrames = sliderBlendValues.Where(keyFrame => keyFrame.sliderName == slider && keyFrame.blendShape == blendShape).
                        OrderBy(keyFrame => keyFrame.sliderValue).ToArray();

                    // Below the first keyframe that keyframe's weight is used, and above the last
                    // keyframe the last one's weight is used. In between, the bracketing pair is
                    // interpolated, and a single keyframe gives a constant weight.
                    float blendValue = 0;
                    for (int j = 0; j < keyFrames.Length; j++)
                    {
                        if (j + 1 >= keyFrames.Length)
                        {
                            blendValue = keyFrames[j].blendValue;
                            break;
                        }

                        if (j == 0 && sliderValue <= keyFrames[j].sliderValue)
                        {
                            blendValue = keyFrames[j].blendValue;
                            break;
                        }

                        if (keyFrames[j].sliderValue <= sliderValue && sliderValue <= keyFrames[j + 1].sliderValue)
                        {
                            blendValue = SliderBlendValue.LerpBlendValue(keyFrames[j], keyFrames[j + 1], sliderValue);
                            break;
                        }
                    }

                    renderer.SetBlendShapeWeight(index, blendValue);
                }
            }
        }

        public void PopulateValues()
        {
            sliderBlendValues.Clear();

            string[] lines = File.ReadAllLines(path);
            foreach (string line in lines)
            {
                // The first line is treated as a header, and any line identical to it is skipped
                // as well.
                if (line == File.ReadAllLines(path)[0])
                    continue;

                // Each row is expected as slider name, slider value, blend shape name and blend
                // weight; a row with fewer than four fields throws.
                var values = line.Split(',');
                string sliderName = values[0];
                // The commas separate the fields, so the numbers are read with a dot for decimals
                // whatever the system's culture.
                float sliderValue = Convert.ToSingle(values[1], CultureInfo.InvariantCulture);
                string blendShape = values[2].Replace(".", "__");
                float blendValue = Convert.ToSingle(values[3], CultureInfo.InvariantCulture);
                sliderBlendValues.Add(new SliderBlendValue(sliderName, sliderValue, blendShape, blendValue));
            }
        }

        public void Refresh()
        {
            // Reapplies every slider from values, regardless of previousValues.
            for(int i = 0; i < sliders.Count(); ++i)
                CalculateAndSetBlendValues(sliders.ElementAt(i), values[i]);
        }
    }
}
