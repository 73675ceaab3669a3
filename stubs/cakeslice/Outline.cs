// Stand-in for the Outline component of the cakeslice outline effect, which draws an outline
// around an object's renderers while it is enabled. Nothing is drawn here; only the enabled flag
// is kept.
namespace cakeslice
{
    using UnityEngine;

    public class Outline : MonoBehaviour
    {
    }
}
