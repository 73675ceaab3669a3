/*
 * Loads a .json file into a Sequencer: reads the player name, then turns each bindings entry into
 * an Operator named by its operator field, with actions built from each entry's name, integer
 * arguments and primary flag.
 */
using SimpleJSON;
using System;
using System.Linq;
using System.IO;

namespace ExperienceManager
{
    public class JsonReader
    {
        internal Sequencer Parse(string path, out string player)
        {
            return Parse(CheckFile(path), out player);
        }

        private Sequencer Parse(JSONNode node, out string player)
        {
            player = node.AsObject["player"];

            var sequencer = new Sequencer();
            foreach (var b in node.AsObject["bindings"].AsArray)
            {
                // primary comes from whether a primary entry exists, not from its value; arguments
                // go through int.Parse, so non-integer text throws.
                sequencer.Add(new Operator
                {
                    name = b["operator"].Value,
                    actions = b["actions"].AsArray.Select<Action, JSONObject>(y => new Action
                    (
                        y["name"].Value,
                        y["arguments"].AsArray.Select<int, JSONNumber>(z => int.Parse(z.Value)).ToList(),
                        y["primary"] != null
                    )).ToList()
                });
            }
            return sequencer;
        }

        private JSONNode CheckFile(string path)
        {
            if (File.Exists(path))
            {
                // The suffix is checked only after existence, so a missing file reports
                // nonexistence even with a wrong suffix.
                if (!path.EndsWith(".json"))
                    throw new FormatException("The selected file is not in json format.");
                return JSON.Parse(File.ReadAllText(path));
            }
            else
                throw new InvalidOperationException("The specified file does not exist.");
        }
    }
}
