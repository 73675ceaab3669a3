using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.Api
{
    /// <summary>
    /// Represents an interactor for reading a configuration file.
    /// </summary>
    static class Configuration
    {
        /// <summary>
        /// Gets the configured experience manager mode.
        /// </summary>
        /// <value>The experience manager mode.</value>
        internal static string ExperienceManagerMode { get; private set; }
        /// <summary>
        /// Gets the configured experience manager filename.
        /// </summary>
        /// <value>The experience manager filename.</value>
        internal static string ExperienceManagerExecutable { get; private set; }
        /// <summary>
        /// Gets the experience manager arguments.
        /// </summary>
        /// <value>The experience manager arguments.</value>
        internal static string ExperienceManagerArguments { get; private set; }

        /// <summary>
        /// Reads the configuration file.
        /// </summary>
        internal static void Read()
        {
            // Writes into the on-screen Status text, so a GameObject named "Status" with a Text
            // must exist before this runs.
            AddStatus("\nParsing configuration file...");
            JSONNode jsonFile = null;
            try
            {
                // A config.json in the working directory takes precedence over the bundled
                // "config" resource.
                if (System.IO.File.Exists("config.json"))
                    jsonFile = JSON.Parse(System.IO.File.ReadAllText("config.json"));
                else
                {
                    TextAsset file = Resources.Load("config") as TextAsset;
                    if (file != null)
                        jsonFile = JSON.Parse(file.text);
                }
            }
            catch (System.Exception) { throw new System.Exception("An error occured while parsing the configuration file."); }

            // Reached when neither the file nor the resource exists; a read or parse error is
            // raised above with its own message instead.
            if (jsonFile == null)
                throw new System.Exception("No configuration file was found.");

            // A missing key leaves the property null, or whatever the cast gives for a missing
            // node, rather than throwing.
            ExperienceManagerMode = (string)jsonFile["experience_manager_mode"];
            ExperienceManagerExecutable = (string)jsonFile["experience_manager_executable"];
            ExperienceManagerArguments = (string)jsonFile["experience_manager_arguments"];
            AddStatus("Done");
        }

        /// <summary>
        /// Sets the status.
        /// </summary>
        /// <param name="message">The message.</param>
        private static void SetStatus(string message)
        {
            // Replaces the whole Status text, while AddStatus appends to it.
            GameObject.Find("Status").GetComponent<Text>().text = message;
        }

        /// <summary>
        /// Adds the status.
        /// </summary>
        /// <param name="message">The message.</param>
        internal static void AddStatus(string message)
        {
            GameObject.Find("Status").GetComponent<Text>().text += message;
        }
    }
}
