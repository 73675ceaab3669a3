/*
 * Reads a JSON bindings file holding a "player" string and a "bindings" array. Each entry names an
 * "operator" and lists "actions", each with a "name" and "arguments". Parse turns known operators
 * into MacroAction-headed sequences, while ParseInput keeps every operator as a name string. Both
 * share AddActions, which appends a UAction for each known action name and binds its arguments. A
 * list converter for visibility is defined alongside.
 */
using Library;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Action = Library.Action;

namespace Correlator
{
    public class JsonReader
    {
        /// <summary>
        /// A missing file gives InvalidOperationException; an existing file not ending in ".json"
        /// (case-sensitive) gives FormatException.
        /// </summary>
        private JSONNode CheckFile(string path)
        {
            JSONNode node;
            if (System.IO.File.Exists(path))
            {
                if (!path.EndsWith(".json")) throw new FormatException("The selected file is not in json format.");
                node = JSON.Parse(System.IO.File.ReadAllText(path));
            }
            else throw new InvalidOperationException("The specified file does not exist.");
            return node;
        }
        public List<Sequence<MacroAction>> Parse(string path, IEnumerable<Action> operators, IEnumerable<Action> actions, out string player)
        {
            return Parse(CheckFile(path), operators, actions, out player);
        }
        private List<Sequence<MacroAction>> Parse(JSONNode node, IEnumerable<Action> operators, IEnumerable<Action> actions, out string player)
        {
            if (node != null)
            {
                List<Sequence<MacroAction>> bindings = new List<Sequence<MacroAction>>();
                player = node.AsObject["player"];
                foreach (JSONNode op in node.AsObject["bindings"].AsArray)
                {
                    // Operators with unknown names are skipped. Single throws if two share a name,
                    // and the cast throws if the match is not a MacroAction.
                    if (operators.Any(z => z.name.Equals(op["operator"].Value)))
                    {
                        bindings.Add(new Sequence<MacroAction>((MacroAction)operators.Single(x => x.name.Equals((string)op["operator"]))));
                        AddActions(op, bindings.Last(), actions);
                    }
                }
                return bindings;
            }
            else
            {
                player = null;
                return new List<Sequence<MacroAction>>();
            }
        }
        private void AddActions<T>(JSONNode op, Sequence<T> sequence, IEnumerable<Action> actions)
        {
            foreach (JSONNode action in op["actions"].AsArray)
            {
                // Unknown action names are skipped, so steps may be fewer than JSON entries.
                if (actions.Any(z => z.name.Equals(action["name"].Value)))
                {
                    sequence.Add(new UAction((MicroAction)actions.Single(x => x.name.Equals(action["name"].Value))));
                    // A MacroAction header binds indices by type; a name-only header binds every
                    // argument as raw text.
                    if (sequence.header is MacroAction) AddBindings(action["arguments"], sequence.steps.Last(), sequence.header as MacroAction);
                    else AddBindings(action["arguments"], sequence.steps.Last(), sequence.header.ToString());
                }
            }
        }
        private void AddBindings(JSONNode action, UAction uAction, MacroAction op)
        {
            // Pairs arguments only up to the shorter of the two lists; extras on either side are
            // ignored.
            for (int i = 0; i < Math.Min(uAction.action.args.Count(), action.AsArray.Count); i++)
            {
                int a = 0;
                if (int.TryParse(action.AsArray[i].Value, out a))
                {
                    // A number is an index into the operator's arguments, bound only if in range
                    // and type-matched, otherwise left unbound. Example: ["1","fast"] binds
                    // argument 0 to operator argument 1 and argument 1 to "fast".
                    if (a < op.args.Count() && op.args.ElementAt(a).Matches(uAction[i].argument)) uAction[i].Binding(a);
                }
                else
                {
                    uAction[i].Binding(action.AsArray[i].Value);
                }
            }
        }

        private void AddBindings(JSONNode action, UAction uAction, string op)
        {
            // Every value is bound as text, including numeric ones.
            for (int i = 0; i < Math.Min(uAction.action.args.Count(), action.AsArray.Count); i++) uAction[i].Binding(action.AsArray[i].Value);
        }
        /// <summary>
        /// Unlike Parse, keeps operators of any name and reads no player.
        /// </summary>
        internal List<Sequence<string>> ParseInput(string bindings, IEnumerable<Action> actions)
        {
            JSONNode node = CheckFile(bindings);
            if (node != null)
            {
                List<Sequence<string>> list = new List<Sequence<string>>();
                foreach (JSONNode op in node.AsObject["bindings"].AsArray)
                {
                    list.Add(new Sequence<string>(op["operator"].Value));
                    AddActions(op, list.Last(), actions);
                }
                return list;
            }
            else return new List<Sequence<string>>();
        }
    }public class ListViewVisibilityConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Visible for a non-empty list and Collapsed for an empty one; the value must cast to
        /// IEnumerable&lt;object&gt;.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value as IEnumerable<object>).Count() > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the value unchanged.
            return value;
        }
    }
}
