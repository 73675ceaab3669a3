/*
 * A trigger zone that reports characters arriving and leaving as input messages. Example: a
 * character Guard entering a zone named Tavern.Door sends input arrived Guard position
 * Tavern.Door. Zones whose name ends in Default report the associated object's name instead.
 */
using Renlavex.Api;
using Renlavex.Extensions;
using UnityEngine;
using Messenger = Renlavex.Api.Messenger;
using Camera = Renlavex.Controls.Camera;

namespace Renlavex.Entities
{
    public class Position : MonoBehaviour
    {
        /// <summary>
        /// Holds the last arrival message. While it is non-null an arrival has already been
        /// reported, so OnTriggerStay sends nothing more.
        /// </summary>
        string msg = null;

        [SerializeField]
        GameObject associatedObject = null;
        const string format = "input {2} {0} position {1}";

        void OnValidate()
        {
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.Character())
            {
                msg = string.Format(format, other.name, name.EndsWith("Default") ? associatedObject.name : name, "arrived");
                Messenger.Upload(msg, IsCameraTarget(other.gameObject));
            }
        }

        void OnTriggerStay(Collider other)
        {
            // Catches characters that are inside without a reported arrival, for example after
            // another character's exit has cleared the shared msg.
            if (other.gameObject.Character() && msg == null)
            {
                msg = string.Format(format, other.name, name.EndsWith("Default") ? associatedObject.name : name, "arrived");
                Messenger.Upload(msg, IsCameraTarget(other.gameObject));
            }
        }

        void OnTriggerExit(Collider other)
        {

            if (other.gameObject.Character())
            {
                msg = null;
                Messenger.Upload(string.Format(format, other.name, name.EndsWith("Default") ? associatedObject.name : name, "exited"), IsCameraTarget(other.gameObject));
            }
        }

        internal void UpdateName(string place)
        {
            if (associatedObject)
            {
                // Adds a prefix each time it is called, so calling it twice doubles the prefix.
                name = $"{associatedObject.name}.{name}";
            }
            else
            {
                name = $"{place}.{name}";
            }
        }

        bool IsCameraTarget(GameObject gameObject)
        {
            return Camera.Target != null && Camera.Target.Equals(gameObject.Character());
        }
    }

}
