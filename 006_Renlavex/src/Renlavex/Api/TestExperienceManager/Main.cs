/*
 * Drives a small fixed world with random activity. The constructor starts a run thread and a
 * listener thread. The run thread collects every basic-type Signature attribute from the assembly
 * holding Renlavex.Actions.Action and sends creation and positioning commands for the fixed
 * characters, place and items. It then keeps starting a batch of up to four randomly generated
 * actions whenever no action from the previous batch is outstanding. The listener thread removes
 * an action from the shared running list once the engine reports it succeeded or failed.
 */
using Renlavex.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Renlavex.Api.TestExperienceManager
{
    class Main : Communication
    {
        class Entity
        {
            public string name { get; set; }
            public string place { get; set; }
        }

        class Character : Entity
        {
            public string gender { get; set; }
        }

        class Place
        {
            public string name { get; set; }
            public List<Place.Transition> transitions { get; set; }
            public class Transition
            {
                public string name { get; set; }
                public string d_portal { get; set; }
                public string d_place { get; set; }
            }
        }


        /// <summary>
        /// Rebuilt on each read from the transitions of every place; the single place has none, so
        /// it is empty and a portal argument makes a signature produce null.
        /// </summary>
        private List<Entity> portals { get { return places.SelectMany(z => z.transitions.Select(x => new Entity { name = x.name, place = z.name })).ToList(); } }
        /// <summary>
        /// Names picked for character arguments; each place is the target of that character's
        /// SetPosition in Create.
        /// </summary>
        private List<Character> characters = new List<Character>
        {
            new Character {name="Tom",      gender="male",      place="CastleFront.WestEnd"},
            new Character {name="Jane",     gender="female",    place="CastleFront.EastEnd"},
            new Character {name="Granny",   gender="female",    place="CastleFront"},
            new Character {name="George",   gender="male",      place="CastleFront.Gate"}
        };
        /// <summary>
        /// Empty, so any signature with a furniture argument produces null and is never started.
        /// </summary>
        private List<Entity> furnitures = new List<Entity>();
        private List<Entity> items = new List<Entity> {
            new Entity {name="Sword"},
            new Entity {name="Potion"},
            new Entity {name="Gem"},
            new Entity {name="Coin"},
            new Entity {name="Bread"},
            new Entity {name="Chicken"},
            new Entity {name="Skull"},
            new Entity {name="Sack"},
            new Entity {name="Apple"},
            new Entity {name="Lock"},
            new Entity {name="Hammer"}
        };
        private List<Place> places = new List<Place>
        {
            new Place{name="CastleFront" , transitions=new List<Place.Transition>()},
        };
        
        /// <summary>
        /// Seeded from the truncated clock ticks; used only by the run thread.
        /// </summary>
        private Random random = new Random((int)DateTime.Now.Ticks);

        private List<Signature> actions = new List<Signature>();

        private Thread main;

        /// <summary>
        /// Filled by the run thread and emptied by the listener thread; each access locks the list.
        /// </summary>
        private List<string> running = new List<string>();

        /// <summary>
        /// Random bytes drawn per batch, so at most four actions start per batch, fewer when a
        /// signature produces null.
        /// </summary>
        private const int npcActionCount = 4;

        internal Main(string argument) : base(argument) { Start(); }
        public void Start() {
            main = new Thread(Run) { IsBackground = true };
            main.Start();
            // Listen takes an object, so this is a parameterized thread; Start() without an
            // argument passes null.
            read = new Thread(Listen) { IsBackground = true };

            read.Start();
        }

        private Thread read;
        private void Listen(object obj)
        {
            while (true)
            {
                var msg = ConsoleExperienceManager.Console.ReadLine();
                if (msg != null && (msg.StartsWith("failed") || msg.StartsWith("succeeded")))
                {
                    lock (running)
                    {
                        // Strips the first word: succeeded Wave(Tom) matches the running entry
                        // Wave(Tom). Only the first equal entry is removed, and unknown lines are
                        // ignored.
                        int index = running.IndexOf(msg.Substring(msg.IndexOf(" ")+1));
                        if (index >= 0)
                        {
                            running.RemoveAt(index);
                        }
                    }
                }
            }
        }

        private void Run()
        {
            List<Type> types = (Assembly.GetAssembly(typeof(Renlavex.Actions.Action))).GetTypes().ToList();
            // Types without a Signature attribute give null, which the filter below drops; only
            // basic signatures become candidates.
            List<Signature> allActions = types.Select(z => Attribute.GetCustomAttribute(z, typeof(Renlavex.Actions.Signature)) as Signature).ToList();
            actions = Assembly.GetAssembly(typeof(Renlavex.Actions.Action)).GetTypes().Select(z => Attribute.GetCustomAttribute(z, typeof(Renlavex.Actions.Signature))
                        as Signature).Where(z => z != null && z.type == Signature.ActionType.basic).ToList();

            // World setup runs once before the loop; the loop then spins, starting a new batch
            // only when running is empty.
            Create();
            while (true)
            {
                RunNPCActions();
                RespondToInput();
            }
        }

        private void Create()
        {
            // Union drops duplicate commands; the place gives CreatePlace(CastleFront,
            // CastleFront) and an item gives CreateItem(Sword, Sword).
            List<string> temp = characters.Select(z => string.Format("CreateCharacter({0}, {1})", z.name, z.gender)).Union(
                        places.Select(z => string.Format("CreatePlace({0}, {0})", z.name))).Union(
                        items.Select(z => string.Format("CreateItem({0}, {0})", z.name))
                    ).ToList();
            foreach (var item in temp)
            {
                ConsoleExperienceManager.Console.WriteLine("start " + item);
            }
            ConsoleExperienceManager.Console.WriteLine("start CreateCharacter(Player, female)");
            // Creation commands are not awaited; this two-second pause is the only gap before
            // characters are positioned.
            Thread.Sleep(2000);
            temp = characters.Select(z => string.Format("SetPosition({0}, {1})", z.name, z.place)).ToList();
            foreach (var item in temp)
            {
                ConsoleExperienceManager.Console.WriteLine("start " + item);
            }
            // The player starts at the first place, and input is enabled last.
            ConsoleExperienceManager.Console.WriteLine("start SetPosition(Player, " + places[0].name + ")");
            ConsoleExperienceManager.Console.WriteLine("start SetCameraFocus(Player)");
            ConsoleExperienceManager.Console.WriteLine("start EnableInput()");
        }

        private void RunNPCActions()
        {
            // A batch starts only after every action of the previous one has been reported.
            lock (running)
                if (running.Count > 0)
                    return;
            byte[] numbers = new byte[npcActionCount];
            random.NextBytes(numbers);
            // Each byte from 0 to 255 becomes an index by remainder: byte 200 with seven
            // signatures picks index 4. The same signature can be picked twice in a batch.
            List<int> actionIndexes = numbers.Select(z => z % actions.Count).ToList();
            foreach (var index in actionIndexes)
            {
                string actionFormedString = GenerateFromSignature(actions[index]);
                if (actionFormedString != null)
                {
                    // Recorded before the start command is written, so a fast reply cannot reach
                    // the listener before the entry exists.
                    lock (running)
                        running.Add(actionFormedString);
                    ConsoleExperienceManager.Console.WriteLine("start " + actionFormedString);
                }
            }
        }

        /// <summary>
        /// Builds Name(arg, ...) text by picking a random known name for each argument type;
        /// returns null when a needed furniture or portal list is empty.
        /// </summary>
        private string GenerateFromSignature(Signature signature)
        {
            string result = signature.name + "(";
            for (int i = 0; i < signature.args.Count; i++)
            {
                int random = this.random.Next();
                switch (signature.args[i])
                {
                    case Signature.ArgType.entity:
                        break;
                    case Signature.ArgType.character:
                        Character character = null;
                        do
                        {
                            // Redraws while the chosen name already appears in the text, so one
                            // action gets distinct characters: two character arguments can give
                            // Talk(Tom, Jane) but not Talk(Tom, Tom).
                            character = characters.ElementAt(random % characters.Count);
                            random = this.random.Next();
                        } while (result.Contains(character.name));
                        result += character.name;
                        break;
                    case Signature.ArgType.item:
                        result += items.ElementAt(random % items.Count).name;
                        break;
                    case Signature.ArgType.furniture:
                        if (furnitures.Count == 0) return null;
                        result += furnitures.ElementAt(random % furnitures.Count).name;
                        break;
                    case Signature.ArgType.portal:
                        if (portals.Count == 0) return null;
                        result += portals.ElementAt(random % portals.Count).name;
                        break;
                    case Signature.ArgType.place:
                        result += places.ElementAt(random % places.Count).name;
                        break;
                    default:
                        break;
                }
                // Separator between arguments, closing bracket after the last one.
                if (i < signature.args.Count - 1)
                    result += ", ";
                else
                    result += ")";
            }
            // A signature without arguments gets its closing bracket here.
            if (signature.args.Count == 0)
                result += ")";
            return result;

        }

        private void RespondToInput()
        {

        }
    }
}
