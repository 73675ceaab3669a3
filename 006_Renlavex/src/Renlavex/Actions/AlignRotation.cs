/*
 * Variant of Align that only turns the character to the goal yaw and succeeds once the yaw
 * matches; the character's position is not changed.
 */
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class AlignRotation : Align
    {
        public override string Name { get { return "AlignRotation"; } }
        public AlignRotation(params string[] arguments) : base(arguments) { }

        protected override void OnUpdate()
        {
            // Turning continues every frame until the yaw matches or the 2 s deadline succeeds the
            // step.
            UpdateRotation();

            if (IsAligned())
                TrySucceed();
        }

        protected override bool IsAligned()
        {
            return AreAnglesEqual(character.eulerAngles.y, characterRotationY);
        }
    }
}
