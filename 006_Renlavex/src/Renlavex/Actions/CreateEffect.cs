/*
 * Spawns a particle effect prefab at an entity's effect anchor, scales its particles by the
 * anchor's size, and destroys it after a duration. OnStart parses the arguments and passes the
 * effect name to Create, which subclasses extend through OnCreate.
 */
using Assets.Scripts.Entities;
using Renlavex.Extensions;
using System;
using System.Globalization;
using UnityEngine;

namespace Renlavex.Actions
{
    public class CreateEffect : Action
    {
        public override string Name => "CreateEffect";
        public override int ArgumentCount => 1;

        protected Entities.Entity entity;
        protected GameObject effectObject;
        /// <summary>
        /// Seconds before the spawned effect is destroyed; a duration argument overwrites it.
        /// </summary>
        private float duration = 2;

        public CreateEffect(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            var obj = Entities.Place.Find(Arguments[0]);
            if (obj && (entity = obj.Entity()))
            {
                var effect = Effects.diamond;
                // With three arguments the second must be an effect name and the third a duration;
                // with two, the second may be either, e.g. Bob and 1.5 keeps diamond for 1.5
                // seconds. Names are lowercased before matching Effects.
                if (Arguments.Length > 2)
                {
                    if (float.TryParse(Arguments[2], NumberStyles.Float, CultureInfo.InvariantCulture, out duration) && Enum.IsDefined(typeof(Effects), Arguments[1].ToLower()))
                        effect = (Effects)Enum.Parse(typeof(Effects), Arguments[1].ToLower());
                    else { Fail(); return; }
                }
                else if (Arguments.Length > 1)
                {
                    if (Enum.IsDefined(typeof(Effects), Arguments[1].ToLower()))
                        effect = (Effects)Enum.Parse(typeof(Effects), Arguments[1].ToLower());
                    else if (!float.TryParse(Arguments[1], NumberStyles.Float, CultureInfo.InvariantCulture, out duration))
                    { Fail(); return; }
                }
                Create(effect.ToString());
            }
            else Fail();
        }

        protected void Create(string effect)
        {
            var prefab  = PrefabManager.Get(effect.ToString());
            // The prefab's tag selects which anchor on the entity receives the effect.
            var overhead = entity.GetEffectPosition(prefab.tag);
            effectObject = UnityEngine.Object.Instantiate(prefab);
            effectObject.name = effect.ToString();
            ChangeDetails(effectObject, overhead.localScale.x);
            OnCreate(overhead);
            // Succeed throws unless the status is Running, hence the guard.
            if (Status == Status.Running) Succeed();
        }

        protected virtual void OnCreate(Transform effectPosition)
        {
            effectObject.transform.position = effectPosition.position;
            UnityEngine.Object.Destroy(effectObject, duration);
        }

        private void ChangeDetails(GameObject obj, float size)
        {
            foreach (var particleSystem in obj.GetComponentsInChildren<ParticleSystem>())
            {
                var main = particleSystem.main;
                // Only the constant start size is scaled, e.g. 0.5 at an anchor scale of 2 becomes
                // 1.
                main.startSize = main.startSize.constant * size;
            }
        }

        protected override void OnStop() => UnityEngine.Object.Destroy(effectObject);
    }
}
