using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Furniture to put items on, with a SurfacePosition child for each spot.
    /// </summary>
    public class Surface : Furniture
    {
        /// <summary>
        /// The spot nearest to relative, or null when there are none.
        /// </summary>
        public SurfacePosition GetPosition(Transform relative)
        {
            return GetComponentsInChildren<SurfacePosition>().OrderBy(z => Vector3.Distance(z.transform.position, relative.position)).FirstOrDefault();
        }
    }
}
