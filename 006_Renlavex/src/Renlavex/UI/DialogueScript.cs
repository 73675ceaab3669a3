using UnityEngine;

namespace Renlavex.UI
{
    /// <summary>
    /// The dialogue panel of the UI, which UIManager keeps; nothing shows dialogue through it.
    /// </summary>
    public class DialogueScript : MonoBehaviour
    {
    }
}
