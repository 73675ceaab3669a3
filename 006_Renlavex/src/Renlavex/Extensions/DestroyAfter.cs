/*
 * Removes its own object a set number of seconds after being enabled, first destroying another
 * object found with the ClickParticle tag.
 */
using UnityEngine;

namespace Renlavex.Extensions {
    public class DestroyAfter : MonoBehaviour {
        public float time = 1;

        void OnEnable() {
            GameObject clickParticle = GameObject.FindWithTag("ClickParticle");
            
            //destroy other before you
            if (clickParticle && !clickParticle.Equals(gameObject)) Destroy(clickParticle);
            // Calls the private Destroy() method by name after time seconds.
            Invoke("Destroy", time);
        }

        void Destroy() {
            Destroy(gameObject);
        }
    }
}
