/*
 * Variant of Align that moves the character to the goal position without turning it, and succeeds
 * once the horizontal distance is small enough.
 */
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class AlignPosition : Align
    {
        public override string Name { get { return "AlignPosition"; } }
        public AlignPosition(params string[] arguments) : base(arguments) { }

        protected override void OnUpdate()
        {
            // Unlike Align, movement is not limited to the first half second; it continues until
            // close enough or until the 2 s deadline.
            UpdatePosition();

            if (IsAligned())
                TrySucceed();
        }
		
        private bool IsAligned()
        {
            return IsCloseEnough(character.position, characterPosition);
        }
    }
}
