using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Furniture to sit on, with a SeatPosition child for each place.
    /// </summary>
    public class Seat : Furniture
    {
        /// <summary>
        /// The place nearest to relative, or null when there are none.
        /// </summary>
        public SeatPosition GetPosition(Transform relative)
        {
            return GetComponentsInChildren<SeatPosition>().OrderBy(z => Vector3.Distance(z.transform.position, relative.position)).FirstOrDefault();
        }
    }
}
