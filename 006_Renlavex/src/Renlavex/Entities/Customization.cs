/*
 * Groups child objects into outfits and hairstyles by their names, so they can be shown, hidden or
 * tinted by key. Initialize must run before Show, Hide or SetColor have any effect, because until
 * then both dictionaries are empty; the initialized flag makes it run only once. Outfit keys are
 * the Outfits names from Init, each matched against children named Outfit... whose names contain
 * the key's fragment. Hairstyle keys are the HairStyles enum names, matched against children named
 * Hair... that contain them. The Naked outfit also toggles the skin object, in the opposite
 * direction.
 */
using Renlavex.Extensions;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Entities
{
    [Serializable]
    public class Customization : MonoBehaviour
    {
        /// <summary>
        /// Maps each hairstyle name to every child object that belongs to it; filled once by
        /// Initialize.
        /// </summary>
        Dictionary<string, List<GameObject>> hairstyles = new Dictionary<string, List<GameObject>>();

        Dictionary<string, List<GameObject>> outfits = new Dictionary<string, List<GameObject>>();

        bool initialized = false;

        [SerializeField]
        GameObject skin;

        void OnValidate()
        {
            // Runs again in the editor whenever the component changes, so the serialized reference
            // follows the hierarchy.
            skin = gameObject.FindRecursive("Skin*");
        }

  
        public void Initialize()
        {
            if (!initialized)
            {
                Dictionary<string, string> def = Init();
                foreach (var key in def.Keys)
                {
                    // Each outfit key gets an empty list, so OutfitExists is true for every key
                    // even when no child matched it.
                    outfits.Add(key.ToString(), new List<GameObject>());
                }

                for (int i = 0; i < transform.childCount; ++i)
                {
                    var child = transform.GetChild(i);
                    if (child.name.StartsWith("Outfit"))
                    {
                        // A child is added to every key whose fragment appears in its name.
                        // Warlock and Witch share the fragment Warlock, so both get the same
                        // objects.
                        foreach (var key in outfits.Keys)
                        {
                            if (child.name.Contains(def[key]))
                            {
                                outfits[key].Add(child.gameObject);
                            }
                        }
                    }
                }

                foreach (var val in Enum.GetValues(typeof(HairStyles)))
                {
                    hairstyles.Add(val.ToString(), new List<GameObject>());
                }

                for (int i = 0; i < transform.childCount; ++i)
                {
                    var child = transform.GetChild(i);
                    if (child.name.StartsWith("Hair"))
                    {
                        foreach (var key in hairstyles.Keys)
                        {
                            // This is a plain substring match, so a child can land in several
                            // hairstyle lists when one enum name contains another.
                            if (child.name.Contains(key))
                            {
                                hairstyles[key].Add(child.gameObject);
                            }
                        }
                    }
                }

                initialized = true;
            }
        }

        internal bool OutfitExists(string outfit)
        {
            return outfits.ContainsKey(outfit);
        }

        /// <summary>
        /// Maps each Outfits name to the fragment searched for in child names. Keys must be unique,
        /// because Dictionary.Add throws on a duplicate.
        /// </summary>
        Dictionary<string, string> Init()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            result.Add(Outfits.Beggar.ToString(), "Beggar");
            result.Add(Outfits.Peasant.ToString(), "Casual");
            result.Add(Outfits.HeavyArmour.ToString(), "Fighter_Heavy");
            result.Add(Outfits.LightArmour.ToString(), "Fighter_Light");
            result.Add(Outfits.Naked.ToString(), "Naked");
            result.Add(Outfits.Noble.ToString(), "Noble");
            result.Add(Outfits.Merchant.ToString(), "Merchant");
            result.Add(Outfits.Priest.ToString(), "Priest");
            result.Add(Outfits.Queen.ToString(), "Queen");
            result.Add(Outfits.Bandit.ToString(), "Thief");
            result.Add(Outfits.King.ToString(), "King");
            result.Add(Outfits.Warlock.ToString(), "Warlock");
            result.Add(Outfits.Witch.ToString(), "Warlock");

            return result;
        }

        public void Show(string name)
        {
            // Outfits are checked first, so a name that is both an outfit and a hairstyle only
            // affects the outfit. Unknown names do nothing.
            if (outfits.ContainsKey(name))
            {
                // Showing Naked hides the separate skin object, and hiding Naked restores it.
                if (name.Equals(Outfits.Naked.ToString()) && skin) skin.SetActive(false);
                foreach (var shadow in outfits[name])
                {
                    shadow.SetActive(true);
                }
            }
            else if (hairstyles.ContainsKey(name))
            {
                foreach (var hair in hairstyles[name])
                {
                    hair.SetActive(true);
                }
            }
        }

        public void Hide(string name)
        {
            if (outfits.ContainsKey(name))
            {
                if (name.Equals(Outfits.Naked.ToString()) && skin) skin.SetActive(true);
                foreach (var shadow in outfits[name])
                {
                    shadow.SetActive(false);
                }
            }
            else if (hairstyles.ContainsKey(name))
            {
                foreach (var hair in hairstyles[name])
                {
                    hair.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Only hairstyles are tinted; each renderer's first material is instanced once by Unity and
        /// then reused.
        /// </summary>
        public void SetColor(string name, Color color)
        {
            if (hairstyles.ContainsKey(name))
            {
                foreach (var hair in hairstyles[name])
                {
                    Renderer r = hair.GetComponent<Renderer>();
                    Material m = r.material;
                    m.color = color;
                    r.material = m;
                }
            }
        }
    }
}
