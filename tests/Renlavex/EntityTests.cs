/*
 * Exercises game entity scripts on objects built inside the test process: a character's effect
 * position, a two-dropdown character and outfit menu, and slider keyframes parsed from a CSV file.
 * Each test creates its own game objects. The dropdown test loads a scene and runs frames first.
 * The slider test swaps the thread culture and restores it in a finally block. Validate reaches
 * the non-public OnValidate by reflection and calls it the way the editor would.
 */
namespace Tests
{
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Renlavex.Entities;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using Xunit;
    using Object = UnityEngine.Object;

    /// <summary>
    /// The game's entities and test-scene scripts, on objects made through the Unity stand-in.
    /// </summary>
    [Collection("Renlavex")]
    public class EntityTests
    {
        /// <summary>
        /// What the editor calls when a script is loaded or changed in the inspector.
        /// </summary>
        static void Validate(MonoBehaviour behaviour) =>
            behaviour.GetType().GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(behaviour, null);

        [Fact]
        public void EffectsAtTheFeetOfACharacterAwayFromTheOriginAreAtItsPivot()
        {
            Character walker = new GameObject("Walker").AddComponent<Character>();
            // The character is placed away from the origin, so a result that ignored its transform
            // would not match the expected pivot.
            walker.transform.position = new Vector3(4, 0, -2);
            Assert.Equal(walker.transform.position, walker.GetEffectPosition("Smoke").position);
        }

        [Fact]
        public void TheCharacterDropdownStillListsTheCharactersItDeactivated()
        {
            // A scene with only these characters.
            SceneManager.LoadScene("Outfits");
            Frames.Run(0.1f);
            var scene = new GameObject("Scene");
            var menu = new GameObject("Characters");
            menu.transform.SetParent(scene.transform);
            menu.AddComponent<Dropdown>();
            var characters = menu.AddComponent<Test_DropDown>();
            var outfits = new GameObject("Outfits");
            outfits.transform.SetParent(scene.transform);
            outfits.AddComponent<Dropdown>();
            characters.dropdown2 = outfits.AddComponent<Test_DropDown2>();
            characters.dropdown2.main = menu.GetComponent<Dropdown>();
            foreach (string name in new[] { "Anna", "Bob" })
            {
                var character = new GameObject(name);
                character.transform.SetParent(scene.transform);
                character.AddComponent<Animator>();
                // Each character already has an Animator when it is validated, then the menu is
                // validated once all characters exist.
                Validate(character.AddComponent<Test_Outfits>());
            }

            Validate(characters);
            // After the first validation Bob is inactive, and this is the state the second
            // validation has to handle.
            Assert.False(scene.transform.Find("Bob").gameObject.activeSelf);
            // The editor validates again, e.g. when the scene is saved.
            Validate(characters);
            // A second pass must still list both names in their original order, including the
            // deactivated one.
            Assert.Equal(new[] { "Anna", "Bob" }, characters.dropdown.options.Select(z => z.text));
            scene.SetActive(false);
            Object.Destroy(scene);
        }

        [Fact]
        public void SliderKeyframesKeepTheirDecimalsUnderACommaCulture()
        {
            string path = Path.GetTempFileName();
            // There is a header row, then one keyframe whose numbers use a point as the decimal
            // separator: 0.5 and 12.5.
            File.WriteAllText(path, "Slider,Value,BlendShape,Blend\nHeight,0.5,Genesis3Female.Tall,12.5\n");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator, so culture-dependent float parsing
            // would not read "0.5" as 0.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var sliders = new GameObject("Sliders").AddComponent<CharacterSliders>();
                sliders.path = path;
                sliders.PopulateValues();
                CharacterSliders.SliderBlendValue keyframe = sliders.sliderBlendValues.Single();
                Assert.Equal(0.5f, keyframe.sliderValue);
                Assert.Equal(12.5f, keyframe.blendValue);
            }
            finally
            {
                // This runs even when an assertion fails, so the thread's culture and the
                // temporary file never outlive the test.
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(path);
            }
        }
    }
}
