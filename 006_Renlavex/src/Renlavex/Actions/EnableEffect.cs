/*
 * Creates the same effect as CreateEffect but parents it to the anchor and makes every particle
 * system loop, so it stays until removed.
 */
using UnityEngine;

namespace Renlavex.Actions
{
    public class EnableEffect : CreateEffect
    {
        public override string Name => "EnableEffect";
        public override int ArgumentCount => 1;

        public EnableEffect(params string[] args) : base(args)
        {
        }

        protected override void OnCreate(Transform effectPosition)
        {
            // Replaces the base placement, so no timed destroy is scheduled; the inherited OnStop
            // still destroys it.
            effectObject.transform.SetParent(effectPosition);
            effectObject.transform.localPosition = Vector3.zero;

            foreach (var particleSystem in effectObject.GetComponentsInChildren<ParticleSystem>())
            {
                var main = particleSystem.main;
                main.loop = true;
            }
        }
    }
}
