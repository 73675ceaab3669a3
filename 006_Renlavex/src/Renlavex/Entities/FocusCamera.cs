/*
 * Renders the attached camera into a given texture, applying the owning entity's focus just before
 * culling and clearing it after rendering.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    public class FocusCamera : MonoBehaviour
    {
        public RenderTexture render = null;

        void OnPreCull()
        {
            GetComponentInParent<Entity>().gameObject.AdjustFocus(render);
        }

        void OnPostRender()
        {
            GetComponentInParent<Entity>().gameObject.ClearFocus();
        }

        internal void Render(RenderTexture render)
        {
            // The texture is stored first so that OnPreCull, triggered by Render, can pass it on.
            this.render = render;
            GetComponent<Camera>().Render();
        }

    }
}
