using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Renlavex.Api
{
    /// <summary>
    /// Kept alive across scene loads as a single instance; output goes to the Unity log, not to the
    /// textbox.
    /// </summary>
    class InGameConsole : MonoBehaviour
    {
        static Queue textQueue = Queue.Synchronized(new Queue());
        static InGameConsole singleton;

        [SerializeField]
        internal Text textbox;
        [SerializeField]
        internal Transform panel;

        /// <summary>
        /// Called when the script is loaded or a value is changed in the
        /// inspector (Called in the editor only).
        /// </summary>
        void OnValidate()
        {
            // Fills unassigned references in the editor, so Start can use textbox and panel
            // without null checks.
            if (!textbox)
                textbox = GetComponentInChildren<Text>();
            if (!panel)
                panel = transform.Find("Panel");
        }
        /// <summary>
        /// Start is called on the frame when a script is enabled just before
        /// any of the Update methods is called the first time.
        /// </summary>
        void Start()
        {
            // A second copy, for example from reloading the scene, destroys itself so only the
            // first one stays.
            if (singleton)
                Destroy(gameObject);
            else
            {
                singleton = this;
                DontDestroyOnLoad(gameObject);

                // Clears the textbox and hides the panel, since lines are written only to the
                // Unity log.
                textbox.text = "";
                panel.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        void Update()
        { }

        /// <summary>
        /// Writes the line.
        /// </summary>
        /// <param name="msg">The MSG.</param>
        internal static void WriteLine(string msg)
        {
            string colored_msg = AddColor(msg);
            // Lines starting with "@" are the replay status markers and go out as warnings.
            if(colored_msg.StartsWith("@"))
                Debug.LogWarning(colored_msg);
            else
                Debug.Log(colored_msg);
        }

        /// <summary>
        /// Adds the color.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>System.String.</returns>
        private static string AddColor(string message)
        {
            // Replaces the leading lowercase keyword with an upper-case coloured one of the same
            // length, for example "started X" becomes "<color=blue>STARTED</color> X".
            if (message.StartsWith("started"))
            {
                const string keyword = "STARTED";
                int index = message.IndexOf("started");
                return "<color=blue>" + keyword + "</color>" + message.Substring(index + keyword.Length);

            }
            if (message.StartsWith("failed"))
            {
                const string keyword = "FAILED";
                int index = message.IndexOf("failed");
                return "<color=red>" + keyword + "</color>" + message.Substring(index + keyword.Length);

            }
            if (message.StartsWith("succeeded"))
            {
                const string keyword = "SUCCEEDED";
                int index = message.IndexOf("succeeded");
                return "<color=green>" + keyword + "</color>" + message.Substring(index + keyword.Length);

            }
            // Only the full "Error in Action" phrase is coloured; other lines starting with "Error"
            // are shown as they are.
            if (message.StartsWith("Error in Action"))
            {
                const string keyword = "Error in Action";
                int index = message.IndexOf("Error in Action");
                return "<color=red>" + keyword + " </color>" + message.Substring(index + keyword.Length);

            }
            return message;
        }

        /// <summary>
        /// Writes an error to the output console.
        /// </summary>
        /// <param name="message">The message.</param>
        internal static void WriteError(string message)
        {
            Debug.LogError(message);
        }
    }
}
