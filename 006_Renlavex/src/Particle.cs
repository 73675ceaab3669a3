/*
 * Spawns a particle prefab as a subaction. The first argument names a prefab from PrefabManager
 * and the second names an object found through Place to parent it under. When that object is not
 * found or the prefab is unknown, the subaction fails; otherwise the prefab is instantiated as a
 * child of the target and the subaction succeeds.
 */
using Renlavex;
using Renlavex.Actions;
using Renlavex.Entities;
using UnityEngine;

public class Particle : Subaction
{
    private string particleName;
    public override string Name => "Particle";

    public override int ArgumentCount => 1;

    private GameObject target;

    public Particle(params string[] arguments) : base(arguments)
    {
    }

    protected override void OnStart()
    {
        particleName = Arguments[0];
        if (Arguments.Length > 1)
            target = Place.Find(Arguments[1]);

        // The == null test catches a missing reference, and !target also catches a destroyed Unity
        // object.
        if (target == null || !target)
            Fail();
        else
        {
            GameObject particle=PrefabManager.Get(particleName);
            if (particle == null)
                Fail();
            else
            {
                GameObject.Instantiate(particle, target.transform);
                Succeed();
            }
        }
    }
}
