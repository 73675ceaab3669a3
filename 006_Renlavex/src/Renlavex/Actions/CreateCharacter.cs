/*
 * Spawns a character from a prefab chosen by gender and age, names the new object, and resets its
 * profile to black hair, bald and naked. The constructor reads an optional gender and age in
 * either order; OnStart builds the prefab key, instantiates it and always succeeds.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
namespace Renlavex.Actions
{
    public class CreateCharacter : Action
    {
        public string name;
        public bool female;
        public int age;
        public override string Name
        {
            get { return "CreateCharacter"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public CreateCharacter(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            // Age defaults to 40 and gender to male, since female starts false; a gender word
            // other than "m" or "f", in any case, leaves gender unchanged.
            age = 40;
            if (arguments.Length > 2)
            { // name age gender, name gender age
                // int.TryParse writes 0 into age when it fails, so the else branch must reset it:
                // ("Ann", "f", "25") fails here, sets female from "f", then parses 25, while
                // ("Ann", "f", "x") ends with age 40.
                if (int.TryParse(arguments[1], out age))
                {
                    if (arguments[2].ToLower().Equals("m")) female = false;
                    else if (arguments[2].ToLower().Equals("f")) female = true;
                }
                else
                {
                    if (arguments[1].ToLower().Equals("m")) female = false;
                    else if (arguments[1].ToLower().Equals("f")) female = true;
                    if (!int.TryParse(arguments[2], out age))
                    {
                        age = 40;
                    }
                }
            }
            else if (arguments.Length > 1)
            { // name age OR name gender
                if (arguments[1].ToLower().Equals("m")) female = false;
                else if (arguments[1].ToLower().Equals("f")) female = true;
                else if (!int.TryParse(arguments[1], out age))
                {
                    age = 40;
                }
            }
        }
        protected override void OnStart()
        {
            // The key joins the gender word with the age, so a 25-year-old woman needs a prefab
            // named "Female25".
            GameObject prefab = PrefabManager.Get(string.Format("{0}{1}",
                female ? "Female" : "Male",
                age.ToString()
            ));
            var newGameObject = GameObject.Instantiate(prefab);
            newGameObject.name = name;
            var character = newGameObject.Character();
            character.profile.age = age;
            character.profile.hairColor = "Black";	// everyone has black hair by default
            character.profile.hairStyle = HairStyles.Bald.ToString();	// everyone is bald by default
            character.profile.outfit = Outfits.Naked.ToString();		// everyone is naked by default
            Succeed();
        }
    }
}
