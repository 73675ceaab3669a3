/*
 * Sets one facial expression on a character by zeroing every non-Neutral expression slider, then
 * setting the chosen one to 100. Neutral or an unknown name leaves all sliders at zero. The min,
 * max and default values only feed the base constructor's number parsing; this OnStart writes 0
 * and 100 directly.
 */
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    public class SetExpression : CharacterSliderVariation
    {
        public enum expressions
        {
            Neutral, Happy, Sad, Surprised, Thoughtful, Suspicious, Scared, Asleep
        }

        public override string Name => "SetExpression";
        protected override int min => 1;
        protected override int max => 10;
        protected override int defaultValue => max;

        private string expression;

        public SetExpression(params string[] arguments) : base(arguments)
        {
            if (arguments.Length > 1)
                expression = arguments[1];
            else expression = expressions.Neutral.ToString();
        }

        protected override void OnStart()
        {
            var character = GameObject.Find(name);
            if (!character)
            {
                Fail();
                return;
            }
            var characterSliders = Reset(character);
            // Enum.IsDefined is case-sensitive, e.g. happy falls back to Neutral while Happy sets
            // the Happy slider to 100.
            sliderName = (Enum.IsDefined(typeof(expressions), expression) ?
                expression : expressions.Neutral.ToString());
            if(sliderName != "Neutral")characterSliders.CalculateAndSetBlendValues(sliderName, 100);
            Succeed();
        }

        private static Entities.CharacterSliders Reset(GameObject character)
        {
            var characterSliders = character.GetComponentInChildren<Entities.CharacterSliders>();
            foreach (var expression in Enum.GetNames(typeof(expressions)))
                if (expression != expressions.Neutral.ToString())
                    characterSliders.CalculateAndSetBlendValues(expression, 0);
            return characterSliders;
        }

        /// <summary>
        /// Stopping returns the face to neutral by zeroing every expression slider.
        /// </summary>
        protected override void OnStop()
        {
            var character = GameObject.Find(name);

            if (character)
            {
                Reset(character);
            }
        }
    }
}
