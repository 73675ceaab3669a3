using Renlavex.Entities;
using System;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Renlavex.Actions
{
    public abstract class CharacterSliderVariation : Action
    {
        public override int ArgumentCount => 1;

        protected string name;
        protected int value;
        protected string sliderName;
        protected abstract int min { get; }
        protected abstract int max { get; }
        protected virtual int defaultValue => min;

        public CharacterSliderVariation(params string[] arguments) : base(arguments)
        {
            // The slider name is the action name without "Set", e.g. SetExpression gives
            // "Expression".
            sliderName = Name.Replace("Set", string.Empty);
            name = arguments[0];
            value = defaultValue;
            // The value is the second argument, or the third if the second is not a number; an
            // unparsed value ends up 0, then clamped to min.
            if (arguments.Length > 1)
                if (!int.TryParse(arguments[1], out value))
                    if (arguments.Length > 2)
                        if (!int.TryParse(arguments[2], out value)) { }
        }

        protected override void OnStart()
        {
            var character = GameObject.Find(name);
            if (!character)
            {
                Fail();
                return;
            }
            SetCharacterSlider(character);
            Succeed();
        }

        protected virtual bool AdjustmentRequired() => true;

        private void SetCharacterSlider(GameObject character)
        {
            // Clamped to min to max, then mapped to 0 to 100, e.g. min 1, max 10, value 4 gives
            // (4-1)*100/9 = 33.
            value = Math.Min(Math.Max(value, min), max);
            if (AdjustmentRequired())
            {
                var ratio = 100d / (max - min);
                value = (int)(0 + ((value - min) * ratio));
            }
            var characterSliders = 
                character.GetComponentInChildren<CharacterSliders>();
            characterSliders.CalculateAndSetBlendValues(sliderName, value);
        }
    }
}
