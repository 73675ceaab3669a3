/*
 * Plays a scripted scene over the process's standard streams. It writes commands as lines
 * beginning with "start " to standard output, and it steers the scene by reading reply and input
 * lines from standard input. The constructor starts a background thread that runs Main. Main first
 * writes setup commands for places, characters, items, camera and clickable icons, then loops over
 * incoming lines until one starts with error. Each recognized line selects a branch by exact
 * string match, and many branches block by reading and discarding lines until one specific
 * succeeded reply arrives. The static varList and its helpers fill $name[index] tokens into
 * command templates and can wait on the matching reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConsoleExperienceManager
{
    /// <summary>
    /// Extends Communication, but all the work shown goes through Console on a separate thread
    /// rather than through instance members. Every member except the constructors is static, so all
    /// instances share varList and the thread field.
    /// </summary>
    class BuiltInCommunication : Communication
    {
        /// <summary>
        /// A dirty hack to allow launching a simple version of the consoleUnity script from within the program, 
        /// like if it had been run on the shell we emulate the behavior every time a line is passed through the standard input.
        /// It is not preferable because it does not reserve memory separation from Unity, while this can be a useful tool for 
        /// debug/simplicity/uniform packaging of the software it is suggested not to use it for the consolidated product.
        /// </summary>
        static System.Threading.Thread thread;
        /// <summary>
        /// Unity can not pass arguments by itself
        /// </summary>
        public BuiltInCommunication(string arg) : this()
        {

        }

        /// <summary>
        /// Passes null to the base constructor and then starts the script. The string overload
        /// ignores its argument and chains here, so both forms behave the same. Each construction
        /// starts another thread, and the static field keeps a reference only to the most recent
        /// one.
        /// </summary>
        public BuiltInCommunication() : base(null)
        {
            // NotMain has the parameterless shape that ThreadStart needs, which Main(string[])
            // does not have. That is why the thread starts there instead of at Main directly.
            thread = new System.Threading.Thread(NotMain);
            // A background thread does not keep the process alive. Once the foreground threads
            // end, the runtime stops this one, even while it is blocked inside Console.ReadLine.
            thread.IsBackground = true;
            // Start returns at once and the constructor does not wait for the setup to be written.
            // The setup output is therefore produced concurrently with whatever the creating code
            // does next.
            thread.Start();
        }

        /// <summary>
        /// Shared store of keyed value lists. First is a key, and Second holds the values that
        /// $key[i] tokens resolve to when an entry is passed to groundActionWithVariable. Keys may
        /// repeat, so checkVar and removeVar scan every entry rather than stopping at the first key
        /// match.
        /// </summary>
        static List<Pair<string, string[]>> varList = new List<Pair<string, string[]>>();
        /// <summary>
        /// Returns true if any entry with this key holds value at position index; an empty list
        /// returns false. Example: with entries (door, [Tavern.Door, open]) and (door, [Farm.Door,
        /// closed]), checkVar("door", 1, "closed") fails on the first entry, matches the second and
        /// returns true.
        /// </summary>
        static bool checkVar(string key, int index, string value)
        {
            foreach (Pair<string, string[]> pair in varList)
            {
                // The && short-circuits, so Second[index] is read only for entries whose key
                // matches. An index past the end of a matching entry's array throws
                // IndexOutOfRangeException rather than returning false. String Equals compares
                // text ordinally and case-sensitively, so "Open" and "open" differ.
                if (pair.First.Equals(key) && pair.Second[index].Equals(value)) return true;
            }
            // Reached only when no entry matched, which includes the case where varList is empty.
            return false;
        }
        /// <summary>
        /// Deletes every entry whose key equals key and whose leading values equal values position
        /// by position. A stored array with extra trailing values still matches. An empty values
        /// array leaves b true, so every entry under that key is removed.
        /// </summary>
        static void removeVar(string key, string[] values)
        {
            // Set to true for each entry with the right key and cleared by any mismatch. Its value
            // matters only inside that key match.
            bool b;
            // The bound varList.Count is read again on each pass because RemoveAt shrinks the list
            // during the scan.
            for (int i = 0; i < varList.Count; i++)
            {
                if (varList[i].First.Equals(key))
                {

                    b = true;
                    // Compares only values.Length positions. A stored array shorter than values
                    // throws IndexOutOfRangeException once j passes its end. Example: values [A,
                    // open] against stored [A, open, extra] compares A and open, both are equal,
                    // and that entry is removed.
                    for (int j = 0; j < values.Length; j++)
                    {
                        // For strings, != compares contents rather than references, so equal text
                        // from different sources still counts as a match.
                        if (values[j] != varList[i].Second[j]) b = false;
                    }
                    // The i-- after RemoveAt makes the next loop step land on the same index,
                    // which now holds the element that followed the removed one. Without it that
                    // element would be skipped. Example: removing index 2 of 5 sets i to 1, the
                    // loop raises it to 2, and the element formerly at index 3 is checked.
                    if (b)
                        varList.RemoveAt(i--);
                }
            }
        }
        /// <summary>
        /// Turns a command template into a console command by filling $name[i] tokens from one
        /// entry, then writes it and may block. A template containing "; wait started" or "; wait
        /// succeeded" waits for the matching reply, and "; wait N" sleeps N seconds. Without ";
        /// wait" the command is written at once, and only "; " pairs are removed, so a bare ; at
        /// the very end stays. Assignments to line change only this call's copy, so the caller
        /// never sees the lines read here.
        /// </summary>
        private static void groundActionWithVariable(Pair<string, string[]> var, string action, string line)
        {
            int i;
            // Substitution edits s while the tokens come from the unmodified action. A value that
            // has been filled in is therefore never scanned again for further tokens.
            string s = action;
            // Splitting on space, parentheses and comma isolates the arguments. For example,
            // "Put(Player, $x[0], $x[1]); wait succeeded" yields Put, Player, an empty string,
            // $x[0], an empty string, $x[1], ;, wait and succeeded. The empty strings come from a
            // comma followed by a space and fail the bracket test.
            foreach (string st in action.Split(' ', '(', ')', ','))
            {
                if (st.Contains("["))
                {
                    // The text before '[', with every $ removed, must equal the entry's key.
                    // Tokens for other keys are left untouched and go out as written. Example:
                    // with key x, $x[0] qualifies and $y[0] does not.
                    if (st.Substring(0, st.IndexOf('[')).Replace("$", "").Equals(var.First))
                    {
                        // Reads the text between the first '[' and the first ']' as the index.
                        // Non-numeric text throws FormatException, and an index outside Second
                        // throws IndexOutOfRangeException. Example: for $x[1], '[' is at 2 and ']'
                        // at 4, so the substring starts at 3 with length 4 - 2 - 1 = 1, giving
                        // "1".
                        i = Convert.ToInt32(st.Substring(st.IndexOf('[') + 1, st.IndexOf(']') - st.IndexOf('[') - 1));
                        // Replace changes every occurrence of the token in s, so a token that
                        // repeats in the template is filled each time. Example: with Second [Cup1,
                        // Table], Put(Player, $x[0], $x[1]); wait succeeded becomes Put(Player,
                        // Cup1, Table); wait succeeded.
                        s = s.Replace(st, var.Second[i]);
                    }
                }
            }
            // Only the literal "; wait" (semicolon, space, wait) selects the blocking path. A
            // template with no space between the semicolon and wait falls through to the plain
            // write.
            if (s.Contains("; wait"))
            {
                // Only the text before the first ';' is sent, so the wait clause never reaches the
                // output. In the example this writes start Put(Player, Cup1, Table).
                Console.WriteLine("start " + s.Substring(0, s.IndexOf(';')));
                // The wait kind is the last space-separated word of the original template, not of
                // s. For "...; wait succeeded" it is succeeded, and for "...; wait 3" it is 3.
                string whatToWait = action.Split(' ').Last();
                // The started and succeeded loops read and discard every line until the exact
                // reply arrives. The expected text is the sent command with single quotes and
                // semicolons removed, for example succeeded Put(Player, Cup1, Table). Any
                // difference in spacing or casing in the reply keeps the loop reading.
                if (whatToWait.Equals("started"))
                {
                    while ((line = Console.ReadLine()) != "started " + s.Substring(0, s.IndexOf(';')).Replace("'", "").Replace(";", "")) ;
                }
                else if (whatToWait.Equals("succeeded"))
                {
                    while ((line = Console.ReadLine()) != "succeeded " + s.Substring(0, s.IndexOf(';')).Replace("'", "").Replace(";", "")) ;    
                }
                else
                {
                    // Any other last word is parsed as whole seconds, so 3 sleeps for 3000 ms. A
                    // word that is not an integer makes int.Parse throw FormatException.
                    System.Threading.Thread.Sleep(int.Parse(whatToWait) * 1000);
                }
            }else
                Console.WriteLine("start " + s.Replace("; ", ""));
        }
        /// <summary>
        /// Thread entry point with no parameters. It passes null for args, and Main never reads
        /// them.
        /// </summary>
        static void NotMain()
        {
            Main(null);
        }
        /// <summary>
        /// Runs the whole scene. It writes the setup commands, then reads lines until one starts
        /// with error, answering each recognized line with one or more start commands. Commands
        /// that must finish before the next one begins are followed by a loop that consumes lines
        /// until the exact succeeded reply. Other commands are written and left running while the
        /// next line is read.
        /// </summary>
        static void Main(string[] args)
        {
            #region variables
            // Checked in the loop condition after the error test; the loop keeps running only
            // while it is false.
            bool done = false;
            #endregion
            #region bootstrapping
            // Written before any start command, so whatever reads standard output sees this banner
            // ahead of the setup stream.
            Console.WriteLine("Renlavex v0.1");

            // Places
            Console.WriteLine("start //CreatePlace(CastleBedroom, CastleBedroom);");
            // Each CreatePlace repeats one name twice. That name reappears as the prefix of dotted
            // targets such as DungeonCell.Door in later commands and in the input strings the loop
            // matches.
            Console.WriteLine("start //CreatePlace(DungeonCell, DungeonCell);");
            Console.WriteLine("start //CreatePlace(DiningRoom, DiningRoom);");
            Console.WriteLine("start //CreatePlace(Farm, Farm);");
            Console.WriteLine("start //CreatePlace(Cottage, Cottage);");
            Console.WriteLine("start //CreatePlace(Tavern, Tavern);");
            Console.WriteLine("start //CreatePlace(Library, Library);");
            Console.WriteLine("start //CreatePlace(Port, Port);");
            Console.WriteLine("start //CreatePlace(Ruins, Ruins);");
            Console.WriteLine("start //CreatePlace(City, City);");
            Console.WriteLine("start //CreatePlace(ForestPath, ForestPath);");
            Console.WriteLine("start //CreatePlace(SpookyPath, SpookyPath);");
            Console.WriteLine("start //CreatePlace(ThroneRoom, ThroneRoom);");
            // Camp is the only place in this list written without the // prefix, and it is where
            // Player, A, B and C are positioned below. The other lines carry // in front of their
            // command text and are still written out with it.
            Console.WriteLine("start CreatePlace(Camp, Camp);");
            // Cottage appears a second time here, and both Cottage lines carry the // prefix.
            Console.WriteLine("start //CreatePlace(Cottage, Cottage);");
            Console.WriteLine("start //CreatePlace(Courtyard, Courtyard);");
            // Writes the start keyword followed only by a space, so it names no command.
            Console.WriteLine("start ");

            // Characters
            Console.WriteLine("start CreateCharacter(Player, F, 16); wait succeeded");
            // The "; wait succeeded" suffix is written verbatim as part of the line. Main does not
            // pass these setup lines through groundActionWithVariable and does not block here, so
            // any waiting is up to the reader of the output.
            Console.WriteLine("start CreateCharacter(A, M); wait succeeded");
            Console.WriteLine("start CreateCharacter(B, M); wait succeeded");
            Console.WriteLine("start CreateCharacter(C, M); wait succeeded");
            // This is the only SetPosition in the group without a wait suffix. All four positions
            // come after the CreateCharacter lines, so each name has been introduced in the stream
            // before it is placed.
            Console.WriteLine("start SetPosition(Player, Camp);");
            // A dotted target has the form place.part, here parts of Camp such as Camp.Horse. The
            // same form is used for every furniture target in this file, including the ones in
            // input strings.
            Console.WriteLine("start SetPosition(B, Camp.Horse); wait succeeded");
            Console.WriteLine("start SetPosition(A, Camp.Chest); wait succeeded");
            Console.WriteLine("start SetPosition(C, Camp.Stall); wait succeeded");
            Console.WriteLine("start ");
            Console.WriteLine("start ");


            // Objects
            Console.WriteLine("start CreateItem(SpellBook, SpellBook);");
            // Items are created before any command positions or moves them. Cup4 is positioned
            // later in this setup, and the Cup, Cupd, Skull, Bread, Sword and SpellBook names are
            // used by the loop's branches.
            Console.WriteLine("start CreateItem(Bread, Bread);");
            // The first argument differs on every line while several lines share Cup as the
            // second. Cup1 to Cup4 and Cupd1 to Cupd6 are therefore ten separate items created
            // with the same second argument.
            Console.WriteLine("start CreateItem(Cup1, Cup);");
            Console.WriteLine("start CreateItem(Sword, Sword);");
            Console.WriteLine("start CreateItem(Cup2, Cup);");
            Console.WriteLine("start CreateItem(Cup3, Cup);");
            // Cupd1 to Cupd6 are the cups that the Drink branches place on tables and have
            // characters take. The Take icons below attach directly to these item names.
            Console.WriteLine("start CreateItem(Cupd1, Cup);");
            Console.WriteLine("start CreateItem(Cupd2, Cup);");
            Console.WriteLine("start CreateItem(Cupd3, Cup);");
            Console.WriteLine("start CreateItem(Cupd4, Cup);");
            Console.WriteLine("start CreateItem(Cupd5, Cup);");
            Console.WriteLine("start CreateItem(Cupd6, Cup);");
            Console.WriteLine("start CreateItem(Cup4, Cup);");
            // The Skull items are created here with no position. Skull1, Skull2 and Skull3 are
            // moved by most Put, Take and Pickup branches. Plain Skull is used by the Courtyard,
            // Library and Cottage.Fireplace branches.
            Console.WriteLine("start CreateItem(Skull, Skull);");
            Console.WriteLine("start CreateItem(Skull1, Skull);");
            Console.WriteLine("start CreateItem(Skull2, Skull);");
            Console.WriteLine("start CreateItem(Skull3, Skull);");
            Console.WriteLine("start ");

            // InitSettings
            Console.WriteLine("start SetCameraMode(follow);");
            // SetCameraFocus names Player, so it is written after CreateCharacter(Player, F, 16)
            // in the stream.
            Console.WriteLine("start SetCameraFocus(Player); wait succeeded");

            // Icons
            Console.WriteLine("start EnableIcon(Put, hand, CastleBedroom.SmallTable, 'Put', true);");
            // The EnableIcon arguments are an action word, an icon kind, a target, a quoted label
            // and sometimes true. The loop's branches match lines of the form input, action word,
            // target. For example, EnableIcon(Put, hand, CastleBedroom.Chest, ...) pairs with the
            // branch for input Put CastleBedroom.Chest.
            Console.WriteLine("start EnableIcon(Put, hand, CastleBedroom.Closet, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, CastleBedroom.Chest, 'Put', true);");
            Console.WriteLine("start EnableIcon(Open, open, CastleBedroom.Door, 'Open', true);");
            Console.WriteLine("start EnableIcon(Sit, open, CastleBedroom.Chair, 'Open', true);");
            // Seat1 and Seat2 share CastleBedroom.Couch, so only the action word tells the two
            // input lines apart. Seat1 sits Player on Couch.Left and Seat2 on Couch.Right.
            Console.WriteLine("start EnableIcon(Seat1, open, CastleBedroom.Couch, 'Sit');");
            Console.WriteLine("start EnableIcon(Seat2, hand, CastleBedroom.Couch, 'Sit');");
            // Sleepl and Sleepr split the bed the same way and map to Bed.Left and Bed.Right in
            // their Sleep branches.
            Console.WriteLine("start EnableIcon(Sleepl, hand, CastleBedroom.Bed, 'Sleep left',true);");
            Console.WriteLine("start EnableIcon(Sleepr, hand, CastleBedroom.Bed, 'Sleep right',true);");
            // For these cups the target is the item name itself rather than a place.part target.
            Console.WriteLine("start EnableIcon(Take, hand, Cupd1, 'Take');");
            Console.WriteLine("start EnableIcon(Take, hand, Cupd2, 'Take');");
            Console.WriteLine("start EnableIcon(Take, hand, Cupd3, 'Take');");
            Console.WriteLine("start EnableIcon(Take, hand, Cupd4, 'Take');");
            Console.WriteLine("start EnableIcon(Take, hand, Cupd5, 'Take');");
            Console.WriteLine("start EnableIcon(Take, hand, Cupd6, 'Take');");
            // Six Put variants on one table name six positions. The CastleBedroom branches always
            // put Bread at the chosen one; for example, input PutFl CastleBedroom.Table puts it at
            // Table.FrontLeft.
            Console.WriteLine("start EnableIcon(PutFl, hand, CastleBedroom.Table, 'Put on front left');");
            Console.WriteLine("start EnableIcon(PutFr, hand, CastleBedroom.Table, 'Put on front right');");
            Console.WriteLine("start EnableIcon(PutBl, hand, CastleBedroom.Table, 'Put on back left');");
            Console.WriteLine("start EnableIcon(PutBr, hand, CastleBedroom.Table, 'Put on back right');");
            Console.WriteLine("start EnableIcon(PutL, hand, CastleBedroom.Table, 'Put on left');");
            Console.WriteLine("start EnableIcon(PutR, hand, CastleBedroom.Table, 'Put on right');");
            // Cup1, Cup2 and Cup3 get Take icons. Their branches hand the cups out one after
            // another from behind the bar, each take triggering the next placement.
            Console.WriteLine("start EnableIcon(Take, hand, Cup1, 'Take from right',true);");
            Console.WriteLine("start EnableIcon(Take, hand, Cup2, 'Take from center',true);");
            Console.WriteLine("start EnableIcon(Take, hand, Cup3, 'Take from left',true);");
            // Both fireplaces answer input Light with EnableEffect(..., campfire), written without
            // waiting.
            Console.WriteLine("start EnableIcon(Light, hand, CastleBedroom.Fireplace, 'Light the fire',true);");

            Console.WriteLine("start EnableIcon(Light, hand, Tavern.Fireplace, 'Light the fire',true);");
            // Tavern.Door and Tavern.BackDoor lead to different places. The Door branch enters at
            // Port.Exit, and the BackDoor branch enters at DiningRoom.BackDoor.
            Console.WriteLine("start EnableIcon(Open, open, Tavern.Door, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, open, Tavern.BackDoor, 'Open', true);");

            Console.WriteLine("start ");
            Console.WriteLine("start EnableIcon(Sit, hand, Tavern.Chair, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Cup4, 'Drink', true);");
            // Pour and the three Drink icons attach to the names B, C and A themselves. This gives
            // input lines such as input Pour B and input Drink C.
            Console.WriteLine("start EnableIcon(Pour, hand, B, 'Pour Drink', true);");
            Console.WriteLine("start EnableIcon(Drink, hand, B, 'Sit and drink');");
            Console.WriteLine("start EnableIcon(Drink, hand, C, 'Sit and drink');");
            Console.WriteLine("start EnableIcon(Drink, hand, A, 'Sit and drink');");
            Console.WriteLine("start EnableIcon(Put, hand, Tavern.Barrel, 'Put on', true);");
            Console.WriteLine("start EnableIcon(PutL, hand, Tavern.Shelf, 'Put on left', true);");
            Console.WriteLine("start EnableIcon(PutR, hand, Tavern.Shelf, 'Put on right', true);");
            // The table is a mess, just drop the cup there
            Console.WriteLine("start SetPosition(Cup4, Tavern.RoundTable);");

            // Both ships run the same branch sequence: disable input, fade out, enter at
            // DungeonCell.Door, enable input.
            Console.WriteLine("start EnableIcon(Open, open, Port.BigShip, 'Sail', true);");
            Console.WriteLine("start EnableIcon(Open, open, Port.SmallShip, 'Sail', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Port.Stall, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Port.Barrel, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Port.Barrel2, 'Put', true);");
            // The branch for input Take Port.Stall2 takes Skull2 from the stall.
            Console.WriteLine("start EnableIcon(Take, hand, Port.Stall2, 'Take', true);");

            // These two DiningRoom door icons are sent again, without the trailing semicolon, by
            // the branch for succeeded Enter(Player, DiningRoom.Door, true).
            Console.WriteLine("start EnableIcon(Open, open, DiningRoom.Door, 'Open',true);");
            Console.WriteLine("start EnableIcon(Open, open, DiningRoom.BackDoor, 'Open',true);");
            Console.WriteLine("start EnableIcon(Put, hand, DiningRoom.Table, 'Put', true);");
            Console.WriteLine("start EnableIcon(PutL, hand, DiningRoom.Shelf, 'Put on left', true);");
            Console.WriteLine("start EnableIcon(PutR, hand, DiningRoom.Shelf, 'Put on right', true);");

            Console.WriteLine("start ");
            // Lower-case Putl and Putr are different action words from PutL and PutR, because the
            // branch strings compare case-sensitively. DungeonCell and Cottage use Putl and Putr,
            // while Tavern, DiningRoom and CastleBedroom use PutL and PutR.
            Console.WriteLine("start EnableIcon(Putl, hand, DungeonCell.Bookshelf, 'Put on left', true);");
            Console.WriteLine("start EnableIcon(Putr, hand, DungeonCell.Bookshelf, 'Put on right');");
            Console.WriteLine("start EnableIcon(PutFl, hand, DungeonCell.Table, 'Put on front left', true);");
            Console.WriteLine("start EnableIcon(PutBl, hand, DungeonCell.Table, 'Put on back left');");
            Console.WriteLine("start EnableIcon(PutFr, hand, DungeonCell.Table, 'Put on front right', true);");
            Console.WriteLine("start EnableIcon(PutBr, hand, DungeonCell.Table, 'Put on back right');");
            Console.WriteLine("start EnableIcon(Putl, hand, DungeonCell.Table, 'Put on left', true);");
            Console.WriteLine("start EnableIcon(Putr, hand, DungeonCell.Table, 'Put on right');");
            Console.WriteLine("start EnableIcon(Put, hand, DungeonCell.RoundTable, 'Put', true);");
            // Each Dig icon pairs with a branch that first walks Player to the dirt and waits, and
            // only then picks up Skull3.
            Console.WriteLine("start EnableIcon(Dig, hand, DungeonCell.Dirt, 'Dig', true);");
            Console.WriteLine("start EnableIcon(Sit, hand, DungeonCell.Chair, 'Sit', true);");
            // CellDoor gets both an Open and a Close icon. Their branches call OpenFurniture and
            // CloseFurniture and do not move Player, whereas the separate DungeonCell.Door icon
            // leads to a branch that does move Player.
            Console.WriteLine("start EnableIcon(Open, open, DungeonCell.CellDoor, 'Open',true);");
            Console.WriteLine("start EnableIcon(Sleep, hand, DungeonCell.Bed, 'Sleep', true);");
            Console.WriteLine("start EnableIcon(Close, open, DungeonCell.CellDoor, 'Close');");
            Console.WriteLine("start EnableIcon(Open, open, DungeonCell.Door, 'Open', true);");



            Console.WriteLine("start ");
            Console.WriteLine("start EnableIcon(Dig, hand, ForestPath.Dirt, 'Dig', true);");
            Console.WriteLine("start EnableIcon(Take, hand, ForestPath.Well, 'Take', true);");
            // The Fence icons pair with branches that only call OpenFurniture on the fence.
            Console.WriteLine("start EnableIcon(Open, hand, ForestPath.Fence, 'Open', true);");
            // SpookyPath gets the same three icons as ForestPath, and its branches mirror the
            // ForestPath ones.
            Console.WriteLine("start EnableIcon(Dig, hand, SpookyPath.Dirt, 'Dig', true);");
            Console.WriteLine("start EnableIcon(Take, hand, SpookyPath.Well, 'Take', true);");
            Console.WriteLine("start EnableIcon(Open, hand, SpookyPath.Fence, 'Open', true);");

            Console.WriteLine("start ");
            // The two Ruins dirt piles have separate branches, each walking to its own pile before
            // picking up Skull3.
            Console.WriteLine("start EnableIcon(Dig, hand, Ruins.DirtPileLeft, 'Dig', true);");
            Console.WriteLine("start EnableIcon(Dig, hand, Ruins.DirtPileRight, 'Dig', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Ruins.Chest, 'Put', true);");

            Console.WriteLine("start ");
            // Ride icons appear on several horses. The City, Farm and Camp Ride branches walk to
            // the horse, fade out and enter at another spot.
            Console.WriteLine("start EnableIcon(Ride, hand, City.Horse, 'Ride', true);");
            // Sitl and Sitr share City.Bench and map to Bench.Left and Bench.Right.
            Console.WriteLine("start EnableIcon(Sitl, hand, City.Bench, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sitr, hand, City.Bench, 'Sit');");
            // Each City house door has a branch that exits and enters through the same door, with
            // input disabled in between.
            Console.WriteLine("start EnableIcon(Open, hand, City.GreenHouseDoor, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, City.BrownHouseDoor, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, City.BlueHouseDoor, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, City.RedHouseDoor, 'Open', true);");

            Console.WriteLine("start ");
            Console.WriteLine("start EnableIcon(Open, hand, Library.Door, 'Open', true);");
            Console.WriteLine("start EnableIcon(Sit, hand, Library.Chair, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Library.Table, 'Put', true);");
            // Every Library Take branch takes SpellBook, each naming the clicked furniture as its
            // third argument.
            Console.WriteLine("start EnableIcon(Take, hand, Library.AlchemistTable, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Library.Bookcase1, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Library.Bookcase2, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Library.Bookcase3, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Library.Bookcase4, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Library.Bookcase5, 'Take', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Library.Cauldron, 'Put', true);");
            // Library.SpellBook is both the icon target here and furniture in its branches. Taking
            // from it hides that furniture, and putting SpellBook back on it shows the furniture
            // again.
            Console.WriteLine("start EnableIcon(Take, hand, Library.SpellBook, 'Take', true);");


            Console.WriteLine("start ");
            // The three thrones each get their own Sit icon and their own Sit branch.
            Console.WriteLine("start EnableIcon(Sit, hand, ThroneRoom.Throne, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sit, hand, ThroneRoom.LeftThrone, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sit, hand, ThroneRoom.RightThrone, 'Sit', true);");
            // The ThroneRoom gate and doors each exit and enter through the same target in their
            // branches.
            Console.WriteLine("start EnableIcon(Open, hand, ThroneRoom.Gate, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, ThroneRoom.Door, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, ThroneRoom.LeftDoor, 'Open', true);");
            Console.WriteLine("start EnableIcon(Open, hand, ThroneRoom.RightDoor, 'Open', true);");
            // The ThroneRoom chest branch opens the chest, puts Bread in it and closes it,
            // awaiting the first two steps.
            Console.WriteLine("start EnableIcon(Put, hand, ThroneRoom.Chest, 'Put', true);");

            Console.WriteLine("start ");
            // The Courtyard gate has a branch that exits and enters through the gate, with input
            // disabled in between.
            Console.WriteLine("start EnableIcon(Open, hand, Courtyard.Gate, 'Open', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Courtyard.Table, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Courtyard.Stall, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Courtyard.Stall2, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Courtyard.Barrel, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Courtyard.Fountain, 'Put', true);");
            // Each bench takes both Sitl and Sitr, and the branch strings include the bench name.
            // Four distinct inputs therefore map to LeftBench.Left, LeftBench.Right,
            // RightBench.Left and RightBench.Right.
            Console.WriteLine("start EnableIcon(Sitl, hand, Courtyard.LeftBench, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sitr, hand, Courtyard.LeftBench, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sitl, hand, Courtyard.RightBench, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Sitr, hand, Courtyard.RightBench, 'Sit', true);");
            Console.WriteLine("start EnableIcon(Ride, hand, Courtyard.Horse, 'Ride', true);");

            Console.WriteLine("start ");
            // The Farm.Horse branch walks to the horse, fades out and enters at Farm.Exit.
            Console.WriteLine("start EnableIcon(Ride, hand, Farm.Horse, 'Ride', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Farm.Well, 'Take', true);");
            // The Farm.Anvil and Farm.Well branches both write Take(Player, Cup3, ...) with the
            // clicked target as the third argument.
            Console.WriteLine("start EnableIcon(Take, hand, Farm.Anvil, 'Take', true);");
            Console.WriteLine("start EnableIcon(Open, hand, Farm.Door, 'Open', true);");

            Console.WriteLine("start ");
            // The Cottage.Door branch exits and enters through the same door.
            Console.WriteLine("start EnableIcon(Open, hand, Cottage.Door, 'Open', true);");
            Console.WriteLine("start EnableIcon(Sleep, hand, Cottage.Bed, 'Sleep', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Cottage.Fireplace, 'Take', true);");
            // The branch for input Take Cottage.Chest opens the chest, puts Bread in it and closes
            // it, the same sequence as the other chest branches.
            Console.WriteLine("start EnableIcon(Take, hand, Cottage.Chest, 'Take', true);");
            Console.WriteLine("start EnableIcon(Take, hand, Cottage.Table, 'Take', true);");
            Console.WriteLine("start EnableIcon(Putl, hand, Cottage.Shelf, 'Put', true);");
            Console.WriteLine("start EnableIcon(Putr, hand, Cottage.Shelf, 'Put');");
            Console.WriteLine("start EnableIcon(Putl, hand, Cottage.Bookshelf, 'Put', true);");
            Console.WriteLine("start EnableIcon(Putr, hand, Cottage.Bookshelf, 'Put');");
            Console.WriteLine("start EnableIcon(Sit, hand, Cottage.Chair, 'Sit', true);");

            Console.WriteLine("start ");
            // The Camp.Horse branch walks to the horse, fades out and enters at Camp.Exit.
            Console.WriteLine("start EnableIcon(Ride, hand, Camp.Horse, 'Ride', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Camp.Barrel, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Camp.Stall, 'Put', true);");
            // Camp.Chest uses the Put action word, which is the word its branch matches.
            Console.WriteLine("start EnableIcon(Put, hand, Camp.Chest, 'Take', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Camp.Cauldron, 'Put', true);");
            Console.WriteLine("start EnableIcon(Put, hand, Camp.Firepit, 'Put', true);");

            // Objects that need inizialization in place
            Console.WriteLine("start ");
            // Skull5 is created after all icons, with a wait suffix, then placed and given its own
            // Take icon. That icon pairs with the branch for input Take Skull5.
            Console.WriteLine("start CreateItem(Skull5, Skull); wait succeeded");
            // A target with two dots, DungeonCell.Table.BackRight, names a spot on a piece of
            // furniture. The table Put branches use the same form.
            Console.WriteLine("start SetPosition(Skull5, DungeonCell.Table.BackRight);");
            Console.WriteLine("start EnableIcon(Take, hand, Skull5, 'Take', true);");

            // Fade to start
            Console.WriteLine("start FadeIn(); wait succeeded");
            // The setup ends with FadeIn. The loop's branch for succeeded FadeIn() continues the
            // scene once that line is read.
            Console.WriteLine("start ");
            #endregion
            #region workingCode
            // Holds the latest line read. The nested wait loops reuse it, so after a branch it
            // holds the succeeded line that ended the last wait, not the input that selected the
            // branch.
            string actLine;
            // Each pass reads one line and stops as soon as that line starts with error. Branches
            // are tested in order with exact, case-sensitive equality. A line that matches none,
            // including a succeeded reply nobody waited for, is dropped and the next line is read.
            while (!(actLine = Console.ReadLine()).StartsWith("error") && !done)
            {
                // An empty line skips straight to the next read.
                if (actLine == "") 
                {
                    continue;
                }
                else if (actLine == "succeeded FadeIn()")
                {
                    // Runs the Player's appearance changes strictly one after another. Each start
                    // line is followed by a loop that reads and discards lines until that exact
                    // succeeded reply, so a change never begins before the previous one finished.
                    // Input lines that arrive during these waits are consumed there and never
                    // reach the dispatch.
                    Console.WriteLine("start SetHairStyle(Player, Short)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetHairStyle(Player, Short)") ;

                    Console.WriteLine("start SetHairColor(Player, Blonde)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetHairColor(Player, Blonde)") ;

                    // ChangeClothing runs four times in this branch. The last one, Bandit, is the
                    // clothing left in place.
                    Console.WriteLine("start ChangeClothing(Player, King)");
                    while ((actLine = Console.ReadLine()) != "succeeded ChangeClothing(Player, King)") ;

                    Console.WriteLine("start ChangeClothing(Player, Bandit)");
                    while ((actLine = Console.ReadLine()) != "succeeded ChangeClothing(Player, Bandit)") ;

                    Console.WriteLine("start SetHairStyle(Player, Spiky)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetHairStyle(Player, Spiky)") ;

                    Console.WriteLine("start SetHairColor(Player, Red)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetHairColor(Player, Red)") ;

                    Console.WriteLine("start ChangeClothing(Player, Naked)");
                    while ((actLine = Console.ReadLine()) != "succeeded ChangeClothing(Player, Naked)") ;

                    Console.WriteLine("start ChangeClothing(Player, Bandit)");
                    while ((actLine = Console.ReadLine()) != "succeeded ChangeClothing(Player, Bandit)") ;
                    Console.WriteLine("start ");
                    // The two Sword positions are written back to back without waiting. Their
                    // succeeded lines, if any arrive, are consumed by the Cast wait that follows.
                    Console.WriteLine("start SetPosition(Sword, Player, left)");
                    Console.WriteLine("start SetPosition(Sword, Player, right)");
                    Console.WriteLine("start ");

                    // Cast runs for A, B and C in that order, each one waiting for its own
                    // succeeded reply.
                    Console.WriteLine("start Cast(Player, A)");
                    while ((actLine = Console.ReadLine()) != "succeeded Cast(Player, A)") ;
                    Console.WriteLine("start Cast(Player, B)");
                    while ((actLine = Console.ReadLine()) != "succeeded Cast(Player, B)") ;
                    Console.WriteLine("start Cast(Player, C)");
                    while ((actLine = Console.ReadLine()) != "succeeded Cast(Player, C)") ;
                    
                    //Set night 
                    Console.WriteLine("start //SetNight()");

                    // Enable input
                    Console.WriteLine("start EnableInput()");

                    // Hide furniture
                    Console.WriteLine("start //HideFurniture(CastleBedroom.Chair)");
                    // EnableInput is written after every awaited step of this branch. The
                    // HideFurniture lines that follow are not waited on.
                    Console.WriteLine("start //HideFurniture(CastleBedroom.Chair2)");
                    Console.WriteLine("start //HideFurniture(CastleBedroom.Couch)");
                    // Tavern.Chair is the only HideFurniture in this group without the // prefix.
                    // It is also the target of the Sit Tavern.Chair branch.
                    Console.WriteLine("start HideFurniture(Tavern.Chair)");
                }
                else if (actLine == "input Put Camp.Chest")
                {
                    // Open, Put and Close on Camp.Chest run in order: Put waits for
                    // OpenFurniture's reply, and Close waits for Put's. CloseFurniture itself is
                    // not awaited, so the loop returns to dispatch immediately.
                    Console.WriteLine("start OpenFurniture(Player, Camp.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded OpenFurniture(Player, Camp.Chest)") ;

                    Console.WriteLine("start Put(Player, Bread, Camp.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, Bread, Camp.Chest)") ;

                    Console.WriteLine("start CloseFurniture(Player, Camp.Chest)");
                }
                else if (actLine == "input arrived Player position Camp.Exit")
                {
                    // This is the transition pattern shared by the arrival and door branches:
                    // DisableInput, Exit and Enter are each awaited before the next step, and
                    // EnableInput comes last. New input can therefore only arrive after Enter has
                    // succeeded. Camp.Exit exits and re-enters at the same spot.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;

                    Console.WriteLine("start Exit(Player, Camp.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Camp.Exit, true)") ;

                    Console.WriteLine("start Enter(Player, Camp.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Camp.Exit, true)") ;

                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Ride Camp.Horse")
                {
                    // Riding first walks Player to the horse and waits, then disables input and
                    // fades out before entering at Camp.Exit. Unlike the door transitions, there
                    // is no Exit step.
                    Console.WriteLine("start WalkTo(Player, Camp.Horse)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, Camp.Horse)") ;

                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;

                    Console.WriteLine("start FadeOut()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeOut()") ;

                    Console.WriteLine("start Enter(Player, Camp.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Camp.Exit, true)") ;

                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Put Camp.Barrel")
                {
                    // Each Camp Put branch puts Skull3 and writes a single command without
                    // waiting, so the next line is read at once.
                    Console.WriteLine("start Put(Player, Skull3, Camp.Barrel)");
                }
                else if (actLine == "input Put Camp.Firepit")
                {
                    Console.WriteLine("start Put(Player, Skull3, Camp.Firepit)");
                }
                else if (actLine == "input Put Camp.Cauldron")
                {
                    Console.WriteLine("start Put(Player, Skull3, Camp.Cauldron)");
                }
                else if (actLine == "input Put Camp.Stall")
                {
                    Console.WriteLine("start Put(Player, Skull3, Camp.Stall)");
                }
                else if (actLine == "input Open Cottage.Door")
                {
                    // Cottage.Door exits and enters through the same door.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Cottage.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Cottage.Door, true)") ;
                    Console.WriteLine("start Enter(Player, Cottage.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Cottage.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Farm.Door")
                {
                    // Farm.Door follows the same pattern, exiting and entering through the same
                    // door.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Farm.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Farm.Door, true)") ;
                    Console.WriteLine("start Enter(Player, Farm.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Farm.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open DungeonCell.Door")
                {
                    // Instead of calling Enter, this branch sets Player's position directly and
                    // fades back in. The inner wait for succeeded FadeIn() consumes that reply, so
                    // the top-level FadeIn() branch does not run again for it.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    //moving to the prison looks better then just moving form one room to the other

                    Console.WriteLine("start Exit(Player, DungeonCell.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, DungeonCell.Door, true)") ;
                    Console.WriteLine("start SetPosition(Player, DungeonCell.Door)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Player, DungeonCell.Door)") ;
                    Console.WriteLine("start FadeIn()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeIn()") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Putl Cottage.Bookshelf")
                {
                    // The Cottage Putl and Putr branches put Skull3 on the Left or Right spot of
                    // the clicked shelf or bookshelf.
                    Console.WriteLine("start Put(Player, Skull3, Cottage.Bookshelf.Left)");
                }
                else if (actLine == "input Putr Cottage.Bookshelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, Cottage.Bookshelf.Right)");
                }
                else if (actLine == "input Putl Cottage.Shelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, Cottage.Shelf.Left)");
                }
                else if (actLine == "input Putr Cottage.Shelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, Cottage.Shelf.Right)");
                }
                else if (actLine == "input Put DungeonCell.RoundTable")
                {
                    Console.WriteLine("start Put(Player, Skull3, DungeonCell.RoundTable)");
                }
                else if (actLine == "input Putl DungeonCell.Bookshelf")
                {
                    // The DungeonCell.Bookshelf branches also put Skull3, on Bookshelf.Left or
                    // Bookshelf.Right.
                    Console.WriteLine("start Put(Player, Skull3, DungeonCell.Bookshelf.Left)");
                }
                else if (actLine == "input Putr DungeonCell.Bookshelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, DungeonCell.Bookshelf.Right)");
                }
                else if (actLine == "input PutBl DungeonCell.Table")
                {
                    // The DungeonCell.Table spots are split between two items: the back-left,
                    // back-right and left spots take Skull1, and the front-left, front-right and
                    // right spots take Skull2.
                    Console.WriteLine("start Put(Player, Skull1, DungeonCell.Table.BackLeft)");
                }
                else if (actLine == "input PutFl DungeonCell.Table")
                {
                    Console.WriteLine("start Put(Player, Skull2, DungeonCell.Table.FrontLeft)");
                }
                else if (actLine == "input PutBr DungeonCell.Table")
                {
                    Console.WriteLine("start Put(Player, Skull1, DungeonCell.Table.BackRight)");
                }
                else if (actLine == "input PutFr DungeonCell.Table")
                {
                    Console.WriteLine("start Put(Player, Skull2, DungeonCell.Table.FrontRight)");
                }
                else if (actLine == "input Putl DungeonCell.Table")
                {
                    Console.WriteLine("start Put(Player, Skull1, DungeonCell.Table.Left)");
                }
                else if (actLine == "input Putr DungeonCell.Table")
                {
                    Console.WriteLine("start Put(Player, Skull2, DungeonCell.Table.Right)");
                }
                else if (actLine == "input Dig DungeonCell.Dirt")
                {
                    // Pickup is written only after WalkTo has succeeded, so Player is at the dirt
                    // before picking up Skull3. The Pickup itself is not waited on.
                    Console.WriteLine("start WalkTo(Player, DungeonCell.Dirt)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, DungeonCell.Dirt)") ;
                    Console.WriteLine("start Pickup(Player, Skull3, DungeonCell.Dirt)");
                }
                else if (actLine == "input Dig ForestPath.Dirt")
                {
                    // The ForestPath dirt branch follows the same walk-then-pickup order.
                    Console.WriteLine("start WalkTo(Player, ForestPath.Dirt)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, ForestPath.Dirt)") ;
                    Console.WriteLine("start Pickup(Player, Skull3, ForestPath.Dirt)");
                }
                else if (actLine == "input Dig Ruins.DirtPileLeft")
                {
                    // Each Ruins dirt pile has its own walk-then-pickup branch for Skull3.
                    Console.WriteLine("start WalkTo(Player, Ruins.DirtPileLeft)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, Ruins.DirtPileLeft)") ;
                    Console.WriteLine("start Pickup(Player, Skull3, Ruins.DirtPileLeft)");
                }
                else if (actLine == "input Dig Ruins.DirtPileRight")
                {
                    Console.WriteLine("start WalkTo(Player, Ruins.DirtPileRight)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, Ruins.DirtPileRight)") ;
                    Console.WriteLine("start Pickup(Player, Skull3, Ruins.DirtPileRight)");
                }
                else if (actLine == "input Dig SpookyPath.Dirt")
                {
                    // The SpookyPath dirt branch follows the same walk-then-pickup order.
                    Console.WriteLine("start WalkTo(Player, SpookyPath.Dirt)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, SpookyPath.Dirt)") ;
                    Console.WriteLine("start Pickup(Player, Skull3, SpookyPath.Dirt)");
                }
                else if (actLine == "input Sit Cottage.Chair")
                {
                    // The Sit branches for single chairs write one Sit command and do not wait.
                    Console.WriteLine("start Sit(Player, Cottage.Chair)");
                }
                else if (actLine == "input Sit DungeonCell.Chair")
                {
                    Console.WriteLine("start Sit(Player, DungeonCell.Chair)");
                }
                else if (actLine == "input Put Port.Stall")
                {
                    // The Port stall and both barrels take Skull1 in their Put branches, as does
                    // Tavern.Barrel.
                    Console.WriteLine("start Put(Player, Skull1, Port.Stall)");
                }
                else if (actLine == "input Put Port.Barrel")
                {
                    Console.WriteLine("start Put(Player, Skull1, Port.Barrel)");
                }
                else if (actLine == "input Put Port.Barrel2")
                {
                    Console.WriteLine("start Put(Player, Skull1, Port.Barrel2)");
                }
                else if (actLine == "input Put Tavern.Barrel")
                {
                    Console.WriteLine("start Put(Player, Skull1, Tavern.Barrel)");
                }
                else if (actLine == "input Take Port.Stall2")
                {
                    // Takes Skull2 from Port.Stall2, naming the furniture as the third argument.
                    Console.WriteLine("start Take(Player, Skull2, Port.Stall2)");
                }
                else if (actLine == "input Take Skull5")
                {
                    // Take has only two arguments here because Skull5 is itself the target,
                    // matching the icon attached to the item.
                    Console.WriteLine("start Take(Player, Skull5)");
                }
                else if (actLine == "input Sit Tavern.Chair")
                {
                    // Sitting, taking Cup4 and putting it on Tavern.RoundTable run in order, with
                    // the first two awaited. Cup4 ends up where the setup had placed it.
                    Console.WriteLine("start Sit(Player, Tavern.Chair)");
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(Player, Tavern.Chair)") ;
                    Console.WriteLine("start Take(Player, Cup4)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(Player, Cup4)") ;
                    Console.WriteLine("start Put(Player, Cup4, Tavern.RoundTable)");
                }
                else if (actLine == "input Take Cup4")
                {
                    // Same take-and-return as the Tavern.Chair branch, without sitting first.
                    Console.WriteLine("start Take(Player, Cup4)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(Player, Cup4)") ;
                    Console.WriteLine("start Put(Player, Cup4, Tavern.RoundTable)");
                }
                else if (actLine == "input Light CastleBedroom.Fireplace")
                {
                    // Both Light branches write EnableEffect with campfire on the clicked
                    // fireplace.
                    Console.WriteLine("start EnableEffect(CastleBedroom.Fireplace, campfire)");
                }
                else if (actLine == "input Light Tavern.Fireplace")
                {
                    Console.WriteLine("start EnableEffect(Tavern.Fireplace, campfire)");
                }
                else if (actLine == "succeeded Enter(Player, DiningRoom.Door, true)")
                {
                    // Handles the reply to the Enter written by the CastleBedroom.Door branch,
                    // which does not wait for that reply itself. This branch re-enables input and
                    // resends the DiningRoom door icons. If that branch consumed the reply in a
                    // wait loop, this branch would never see it.
                    Console.WriteLine("start EnableInput()");

                    Console.WriteLine("start //dining room table");
                    Console.WriteLine("start ");
                    Console.WriteLine("start EnableIcon(Open, open, DiningRoom.Door, 'Open',true)");
                    Console.WriteLine("start EnableIcon(Open, open, DiningRoom.BackDoor, 'Open',true)");

                    Console.WriteLine("start ");
                }
                else if (actLine == "input Drink B")
                {
                    //Hide all stools
                    Console.WriteLine("start HideFurniture(Tavern.StoolBackLeft)");
                    while ((actLine = Console.ReadLine()) != "succeeded HideFurniture(Tavern.StoolBackLeft)") ;
                    // The four stools are hidden in order, each waiting for its reply before the
                    // next.
                    Console.WriteLine("start HideFurniture(Tavern.StoolBackRight)");
                    while ((actLine = Console.ReadLine()) != "succeeded HideFurniture(Tavern.StoolBackRight)") ;
                    Console.WriteLine("start HideFurniture(Tavern.StoolFrontLeft)");
                    while ((actLine = Console.ReadLine()) != "succeeded HideFurniture(Tavern.StoolFrontLeft)") ;
                    Console.WriteLine("start HideFurniture(Tavern.StoolFrontRight)");
                    while ((actLine = Console.ReadLine()) != "succeeded HideFurniture(Tavern.StoolFrontRight)") ;
                    //Create accessible table
                    Console.WriteLine("start SetPosition(Cupd1, Tavern.Table.FrontLeft)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd1, Tavern.Table.FrontLeft)") ;
                    // Cupd1 to Cupd4 are moved to the four corner spots of Tavern.Table, each
                    // awaited, before B takes any of them.
                    Console.WriteLine("start SetPosition(Cupd2, Tavern.Table.FrontRight)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd2, Tavern.Table.FrontRight)");
                    Console.WriteLine("start SetPosition(Cupd3, Tavern.Table.BackLeft)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd3, Tavern.Table.BackLeft)");
                    Console.WriteLine("start SetPosition(Cupd4, Tavern.Table.BackRight)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd4, Tavern.Table.BackRight)") ;
                    Console.WriteLine("start ");
                    // The Sit lines carry the // prefix and are not waited on; only the Take lines
                    // block.
                    Console.WriteLine("start //Sit(B, Tavern.StoolBackLeft)");
                    // B takes Cupd3 and then Cupd4, the two cups on the back spots.
                    Console.WriteLine("start Take(B, Cupd3)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(B, Cupd3)");
                    Console.WriteLine("start //Sit(B, Tavern.StoolBackRight)");
                    Console.WriteLine("start Take(B, Cupd4)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(B, Cupd4)") ;
                    //Create table for characters who come after
                    Console.WriteLine("start SetPosition(Cupd1, Tavern.Table.Left)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd1, Tavern.Table.Left)");
                    // Cupd1 and Cupd2 are moved from the front spots to Table.Left and
                    // Table.Right, each awaited, before B takes them.
                    Console.WriteLine("start SetPosition(Cupd2, Tavern.Table.Right)");
                    while ((actLine = Console.ReadLine()) != "succeeded SetPosition(Cupd2, Tavern.Table.Right)");

                    Console.WriteLine("start Take(B, Cupd1)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(B, Cupd1)");
                    //Not sure of the order of events.
                    Console.WriteLine("start Take(B, Cupd2)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(B, Cupd2)");
                }
                else if (actLine == "input Drink C")
                {
                    //Create accessible table
                    Console.WriteLine("start SetPosition(Cupd1, CastleBedroom.Table.FrontLeft)");
                    // The six SetPosition lines are not waited on, and their replies are read and
                    // discarded by the first Sit wait below. C then sits at four seats in turn,
                    // with each Sit awaited before its Take.
                    Console.WriteLine("start SetPosition(Cupd2, CastleBedroom.Table.FrontRight) ");
                    Console.WriteLine("start SetPosition(Cupd3, CastleBedroom.Table.BackLeft) ");
                    Console.WriteLine("start SetPosition(Cupd4, CastleBedroom.Table.BackRight)");
                    Console.WriteLine("start SetPosition(Cupd5, CastleBedroom.Table.Left) ");
                    Console.WriteLine("start SetPosition(Cupd6, CastleBedroom.Table.Right)");
                    Console.WriteLine("start Sit(C, CastleBedroom.Chair)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(C, CastleBedroom.Chair)");
                    Console.WriteLine("start Take(C, Cupd1)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd1)");

                    Console.WriteLine("start Sit(C, CastleBedroom.Chair2)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(C, CastleBedroom.Chair2)") ;
                    Console.WriteLine("start Take(C, Cupd2)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd2)");

                    Console.WriteLine("start Sit(C, CastleBedroom.Couch.Right)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(C, CastleBedroom.Couch.Right)") ;
                    Console.WriteLine("start Take(C, Cupd3)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd3)") ;

                    Console.WriteLine("start Sit(C, CastleBedroom.Couch.Left)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(C, CastleBedroom.Couch.Left)") ;
                    Console.WriteLine("start Take(C, Cupd4)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd4)") ;
                    // The last two Takes, Cupd5 and Cupd6, happen from Couch.Left without another
                    // Sit.
                    Console.WriteLine("start Take(C, Cupd5)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd5)") ;
                    Console.WriteLine("start Take(C, Cupd6)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(C, Cupd6)") ;

                }
                else if (actLine == "input Drink A")
                {
                    //Create accessible table
                    Console.WriteLine("start SetPosition(Cupd1, DiningRoom.DiningTable.FrontLeft)");
                    // Same shape as Drink C but on DiningRoom.DiningTable, with one chair per cup:
                    // Cupd1 at ChairFrontLeft through Cupd6 at ChairRight. Every Drink branch
                    // reuses Cupd1 to Cupd6, so running them one after another moves the same six
                    // items to a new table.
                    Console.WriteLine("start SetPosition(Cupd2, DiningRoom.DiningTable.FrontRight) ");
                    Console.WriteLine("start SetPosition(Cupd3, DiningRoom.DiningTable.BackLeft) ");
                    Console.WriteLine("start SetPosition(Cupd4, DiningRoom.DiningTable.BackRight)");
                    Console.WriteLine("start SetPosition(Cupd5, DiningRoom.DiningTable.Left) ");
                    Console.WriteLine("start SetPosition(Cupd6, DiningRoom.DiningTable.Right)");

                    Console.WriteLine("start Sit(A, DiningRoom.ChairFrontLeft)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairFrontLeft)");
                    Console.WriteLine("start Take(A, Cupd1)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd1)");

                    Console.WriteLine("start Sit(A, DiningRoom.ChairFrontRight)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairFrontRight)") ;
                    Console.WriteLine("start Take(A, Cupd2)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd2)");

                    Console.WriteLine("start Sit(A, DiningRoom.ChairBackLeft)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairBackLeft)") ;
                    Console.WriteLine("start Take(A, Cupd3)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd3)") ;

                    Console.WriteLine("start Sit(A, DiningRoom.ChairBackRight)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairBackRight)") ;
                    Console.WriteLine("start Take(A, Cupd4)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd4)") ;

                    Console.WriteLine("start Sit(A, DiningRoom.ChairLeft)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairLeft)") ;
                    Console.WriteLine("start Take(A, Cupd5)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd5)") ;

                    Console.WriteLine("start Sit(A, DiningRoom.ChairRight)"); 
                    while ((actLine = Console.ReadLine()) != "succeeded Sit(A, DiningRoom.ChairRight)") ;
                    Console.WriteLine("start Take(A, Cupd6)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(A, Cupd6)") ;
                }
                else if (actLine == "input arrived Player position Farm.Exit")
                {
                    // Arriving at Farm.Exit exits and re-enters at the same spot, with input
                    // disabled throughout.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Farm.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Farm.Exit, true)") ;
                    Console.WriteLine("start Enter(Player, Farm.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Farm.Exit, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position City.WestEnd")
                {
                    // The City ends form a cycle: arriving at WestEnd enters EastEnd, EastEnd
                    // enters NorthEnd, and NorthEnd enters WestEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.WestEnd, true)") ;
                    Console.WriteLine("start Enter(Player, City.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.EastEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position City.EastEnd")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.EastEnd, true)") ;
                    Console.WriteLine("start Enter(Player, City.NorthEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.NorthEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position City.NorthEnd")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.NorthEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.NorthEnd, true)") ;
                    Console.WriteLine("start Enter(Player, City.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.WestEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position Ruins.Exit")
                {
                    // Ruins.Exit exits and re-enters at the same spot.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Ruins.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Ruins.Exit, true)") ;
                    Console.WriteLine("start Enter(Player, Ruins.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Ruins.Exit, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position Port.Exit")
                {
                    // Arriving at Port.Exit enters at Tavern.Door. The Tavern.Door branch does the
                    // reverse, entering at Port.Exit.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Port.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Port.Exit, true)") ;
                    Console.WriteLine("start Enter(Player, Tavern.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Tavern.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position ForestPath.WestEnd")
                {
                    // The two ForestPath ends swap: arriving at one end enters at the other.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ForestPath.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ForestPath.WestEnd, true)") ;
                    Console.WriteLine("start Enter(Player, ForestPath.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ForestPath.EastEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position ForestPath.EastEnd")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ForestPath.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ForestPath.EastEnd, true)") ;
                    Console.WriteLine("start Enter(Player, ForestPath.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ForestPath.WestEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position SpookyPath.WestEnd")
                {
                    // The two SpookyPath ends swap in the same way as the ForestPath ends.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, SpookyPath.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, SpookyPath.WestEnd, true)") ;
                    Console.WriteLine("start Enter(Player, SpookyPath.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, SpookyPath.EastEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input arrived Player position SpookyPath.EastEnd")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, SpookyPath.EastEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, SpookyPath.EastEnd, true)") ;
                    Console.WriteLine("start Enter(Player, SpookyPath.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, SpookyPath.WestEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Put DiningRoom.Table")
                {
                    // The DiningRoom table branch puts Skull1.
                    Console.WriteLine("start Put(Player, Skull1, DiningRoom.Table)");
                }
                else if (actLine == "input PutL Tavern.Shelf")
                {
                    // On both the Tavern and DiningRoom shelves, the Left spot takes Skull2 and
                    // the Right spot takes Skull3.
                    Console.WriteLine("start Put(Player, Skull2, Tavern.Shelf.Left)");
                }
                else if (actLine == "input PutR Tavern.Shelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, Tavern.Shelf.Right)");
                }
                else if (actLine == "input PutL DiningRoom.Shelf")
                {
                    Console.WriteLine("start Put(Player, Skull2, DiningRoom.Shelf.Left)");
                }
                else if (actLine == "input PutR DiningRoom.Shelf")
                {
                    Console.WriteLine("start Put(Player, Skull3, DiningRoom.Shelf.Right)");
                }
                else if (actLine == "input Pour B")
                {
                    // Pour starts the bar sequence, with B putting Cup1 behind the bar on the
                    // right. Taking Cup1 makes B put Cup2 in the center, taking Cup2 makes B put
                    // Cup3 on the left, and taking Cup3 ends the sequence.
                    Console.WriteLine("start Put(B, Cup1, Tavern.Bar.BehindRight)");
                }
                else if (actLine == "input Take Cup1")
                {
                    // B's next Put is written only after Player's Take has succeeded.
                    Console.WriteLine("start Take(Player, Cup1)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(Player, Cup1)") ;
                    Console.WriteLine("start Put(B, Cup2, Tavern.Bar.BehindCenter)");
                }
                else if (actLine == "input Take Cup2")
                {
                    Console.WriteLine("start Take(Player, Cup2)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(Player, Cup2)") ;
                    Console.WriteLine("start Put(B, Cup3, Tavern.Bar.BehindLeft)");
                }
                else if (actLine == "input Take Cup3")
                {
                    // The last cup in the bar sequence, so no further Put follows.
                    Console.WriteLine("start Take(Player, Cup3)");
                }
                else if (actLine == "input Take Farm.Anvil")
                {
                    // Cup3 is taken with the clicked furniture named as the third argument.
                    Console.WriteLine("start Take(Player, Cup3, Farm.Anvil)");
                }
                else if (actLine == "input Take Farm.Well")
                {
                    Console.WriteLine("start Take(Player, Cup3, Farm.Well)");
                }
                else if (actLine == "input Take SpookyPath.Well")
                {
                    // The well inputs on the paths take from the clicked well, as Farm.Well does.
                    Console.WriteLine("start Take(Player, Cup3, SpookyPath.Well)");
                }
                else if (actLine == "input Take ForestPath.Well")
                {
                    // Mirrors the SpookyPath well branch for the ForestPath well.
                    Console.WriteLine("start Take(Player, Cup3, ForestPath.Well)");
                }
                else if (actLine == "input Open DiningRoom.Door")
                {
                    // DiningRoom.Door exits to CastleBedroom.Door. The CastleBedroom.Door branch
                    // leads back to DiningRoom.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, DiningRoom.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, DiningRoom.Door, true)") ;
                    Console.WriteLine("start Enter(Player, CastleBedroom.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, CastleBedroom.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open DiningRoom.BackDoor")
                {
                    // DiningRoom.BackDoor and Tavern.BackDoor lead into each other, and each
                    // branch awaits its Exit and Enter.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, DiningRoom.BackDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, DiningRoom.BackDoor, true)") ;
                    // Input is re-enabled only after Enter has succeeded, as in the other transitions.
                    Console.WriteLine("start Enter(Player, Tavern.BackDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Tavern.BackDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Tavern.BackDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Tavern.BackDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Tavern.BackDoor, true)") ;
                    Console.WriteLine("start Enter(Player, DiningRoom.BackDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, DiningRoom.BackDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Port.BigShip")
                {
                    // Boarding goes straight to DungeonCell.Door after a fade, with no Exit step.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start FadeOut()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeOut()") ;
                    Console.WriteLine("start Enter(Player, DungeonCell.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, DungeonCell.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Port.SmallShip")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start FadeOut()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeOut()") ;
                    Console.WriteLine("start Enter(Player, DungeonCell.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, DungeonCell.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Tavern.Door")
                {
                    // The reverse of the Port.Exit arrival: Tavern.Door exits and enters at
                    // Port.Exit.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Tavern.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Tavern.Door, true)") ;
                    Console.WriteLine("start Enter(Player, Port.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Port.Exit, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open CastleBedroom.Door")
                {
                    // Unlike the other doors, this branch writes Enter without waiting and without
                    // EnableInput. The loop's branch for succeeded Enter(Player, DiningRoom.Door,
                    // true) completes the transition.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, CastleBedroom.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, CastleBedroom.Door, true)") ;
                    Console.WriteLine("start Enter(Player, DiningRoom.Door, true)");
                }
                else if (actLine == "input Open DungeonCell.CellDoor")
                {
                    // Opening the cell door only calls OpenFurniture and does not move Player.
                    Console.WriteLine("start OpenFurniture(Player, DungeonCell.CellDoor)");
                }
                else if (actLine == "input Open ForestPath.Fence")
                {
                    Console.WriteLine("start OpenFurniture(Player, ForestPath.Fence)");
                }
                else if (actLine == "input Open SpookyPath.Fence")
                {
                    Console.WriteLine("start OpenFurniture(Player, SpookyPath.Fence)");
                }
                else if (actLine == "input Close DungeonCell.CellDoor")
                {
                    // Closing the cell door calls CloseFurniture, not awaited.
                    Console.WriteLine("start CloseFurniture(Player, DungeonCell.CellDoor)");
                }
                else if (actLine == "input Sleep Cottage.Bed")
                {
                    // The Sleep branches write a single command without waiting.
                    Console.WriteLine("start Sleep(Player, Cottage.Bed)");
                }
                else if (actLine == "input Sleepl CastleBedroom.Bed")
                {
                    // The left and right bed targets come from the Sleepl and Sleepr action words.
                    Console.WriteLine("start Sleep(Player, CastleBedroom.Bed.Left)");
                }
                else if (actLine == "input Sleepr CastleBedroom.Bed")
                {
                    Console.WriteLine("start Sleep(Player, CastleBedroom.Bed.Right)");
                }
                else if (actLine == "input Sleep DungeonCell.Bed")
                {
                    Console.WriteLine("start Sleep(Player, DungeonCell.Bed)");
                }
                else if (actLine == "input Seat1 CastleBedroom.Couch")
                {
                    // Seat1 and Seat2 map to the couch's Left and Right.
                    Console.WriteLine("start Sit(Player, CastleBedroom.Couch.Left)");
                }
                else if (actLine == "input Seat2 CastleBedroom.Couch")
                {
                    Console.WriteLine("start Sit(Player, CastleBedroom.Couch.Right)");
                }
                else if (actLine == "input Sit CastleBedroom.Chair")
                {
                    Console.WriteLine("start Sit(Player, CastleBedroom.Chair)");
                }
                else if (actLine == "input PutFl CastleBedroom.Table")
                {
                    // The CastleBedroom table, small table and closet branches all put Bread, each
                    // at its own spot.
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.FrontLeft)");
                }
                else if (actLine == "input PutBl CastleBedroom.Table")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.BackLeft)");
                }
                else if (actLine == "input PutFr CastleBedroom.Table")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.FrontRight)");
                }
                else if (actLine == "input PutBr CastleBedroom.Table")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.BackRight)");
                }
                else if (actLine == "input PutL CastleBedroom.Table")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.Left)");
                }
                else if (actLine == "input PutR CastleBedroom.Table")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Table.Right)");
                }
                else if (actLine == "input Put CastleBedroom.SmallTable")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.SmallTable)");
                }
                else if (actLine == "input Put CastleBedroom.Closet")
                {
                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Closet)");
                }
                else if (actLine == "input Take Cottage.Chest")
                {
                    // Opens the chest, puts Bread in it and closes it, with Put waiting for the
                    // open and Close waiting for the Put.
                    Console.WriteLine("start OpenFurniture(Player, Cottage.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded OpenFurniture(Player, Cottage.Chest)") ;

                    Console.WriteLine("start Put(Player, Bread, Cottage.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, Bread, Cottage.Chest)") ;

                    Console.WriteLine("start CloseFurniture(Player, Cottage.Chest)");
                }
                else if (actLine == "input Put CastleBedroom.Chest")
                {
                    // The same three-step chest sequence for CastleBedroom.Chest.
                    Console.WriteLine("start OpenFurniture(Player, CastleBedroom.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded OpenFurniture(Player, CastleBedroom.Chest)") ;

                    Console.WriteLine("start Put(Player, Bread, CastleBedroom.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, Bread, CastleBedroom.Chest)") ;

                    Console.WriteLine("start CloseFurniture(Player, CastleBedroom.Chest)");
                }
                else if (actLine == "input Put Ruins.Chest")
                {
                    // The same three-step chest sequence for Ruins.Chest.
                    Console.WriteLine("start OpenFurniture(Player, Ruins.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded OpenFurniture(Player, Ruins.Chest)") ;
                    Console.WriteLine("start Put(Player, Bread, Ruins.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, Bread, Ruins.Chest)") ;
                    Console.WriteLine("start CloseFurniture(Player, Ruins.Chest)");
                }
                else if (actLine == "input Sitl City.Bench")
                {
                    // Sitl and Sitr on City.Bench map to Bench.Left and Bench.Right.
                    Console.WriteLine("start Sit(Player, City.Bench.Left)");
                }
                else if (actLine == "input Sitr City.Bench")
                {
                    Console.WriteLine("start Sit(Player, City.Bench.Right)");
                }
                else if (actLine == "input Ride City.Horse")
                {
                    // Walks to the horse, then fades and enters at City.WestEnd, which is also one
                    // of the spots in the City arrival cycle.
                    Console.WriteLine("start WalkTo(Player, City.Horse)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, City.Horse)");

                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start FadeOut()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeOut()") ;
                    Console.WriteLine("start Enter(Player, City.WestEnd, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.WestEnd, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Ride Farm.Horse")
                {
                    // Walks to the horse, then fades and enters at Farm.Exit, the same spot the
                    // Farm.Exit arrival branch uses.
                    Console.WriteLine("start WalkTo(Player, Farm.Horse)");
                    while ((actLine = Console.ReadLine()) != "succeeded WalkTo(Player, Farm.Horse)");
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start FadeOut()");
                    while ((actLine = Console.ReadLine()) != "succeeded FadeOut()") ;
                    Console.WriteLine("start Enter(Player, Farm.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Farm.Exit, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open City.BlueHouseDoor")
                {
                    // Each City house door exits and enters through the same door.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.BlueHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.BlueHouseDoor, true)") ;
                    Console.WriteLine("start Enter(Player, City.BlueHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.BlueHouseDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open City.GreenHouseDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.GreenHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.GreenHouseDoor, true)") ;
                    Console.WriteLine("start Enter(Player, City.GreenHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.GreenHouseDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open City.BrownHouseDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.BrownHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.BrownHouseDoor, true)") ;
                    Console.WriteLine("start Enter(Player, City.BrownHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.BrownHouseDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open City.RedHouseDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, City.RedHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, City.RedHouseDoor, true)") ;
                    Console.WriteLine("start Enter(Player, City.RedHouseDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, City.RedHouseDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Library.Door")
                {
                    // Library.Door exits and enters through the same door.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Library.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Library.Door, true)") ;
                    Console.WriteLine("start Enter(Player, Library.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Library.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Sit Library.Chair")
                {
                    // Sitting in the Library writes one Sit, not awaited.
                    Console.WriteLine("start Sit(Player, Library.Chair)");
                }
                else if (actLine == "input Put Cottage.Fireplace")
                {
                    // The Cottage.Fireplace, Library.Table and Library.Cauldron Put branches all
                    // use plain Skull.
                    Console.WriteLine("start Put(Player, Skull, Cottage.Fireplace)");
                }
                else if (actLine == "input Put Library.Table")
                {
                    Console.WriteLine("start Put(Player, Skull, Library.Table)");
                }
                else if (actLine == "input Take Library.AlchemistTable")
                {
                    // Takes SpellBook with the clicked table named as the third argument.
                    Console.WriteLine("start Take(Player, SpellBook, Library.AlchemistTable)");
                }
                else if (actLine == "input Take Library.SpellBook")
                {
                    // HideFurniture is written only after the Take has succeeded.
                    Console.WriteLine("start Take(Player, SpellBook, Library.SpellBook)");
                    while ((actLine = Console.ReadLine()) != "succeeded Take(Player, SpellBook, Library.SpellBook)") ;
                    Console.WriteLine("start HideFurniture(Library.SpellBook)");
                }
                else if (actLine == "input Put Library.SpellBook")
                {
                    // ShowFurniture is written only after the Put has succeeded, reversing the
                    // Take branch.
                    Console.WriteLine("start Put(Player, SpellBook, Library.SpellBook)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, SpellBook, Library.SpellBook)") ;
                    Console.WriteLine("start ShowFurniture(Library.SpellBook)");
                }
                else if (actLine == "input Put Library.Cauldron")
                {
                    Console.WriteLine("start Put(Player, Skull, Library.Cauldron)");
                }
                else if (actLine == "input Take Library.Bookcase1")
                {
                    // Each of the five bookcases gives SpellBook, naming the clicked bookcase.
                    Console.WriteLine("start Take(Player, SpellBook, Library.Bookcase1)");
                }
                else if (actLine == "input Take Library.Bookcase2")
                {
                    Console.WriteLine("start Take(Player, SpellBook, Library.Bookcase2)");
                }
                else if (actLine == "input Take Library.Bookcase3")
                {
                    Console.WriteLine("start Take(Player, SpellBook, Library.Bookcase3)");
                }
                else if (actLine == "input Take Library.Bookcase4")
                {
                    Console.WriteLine("start Take(Player, SpellBook, Library.Bookcase4)");
                }
                else if (actLine == "input Take Library.Bookcase5")
                {
                    Console.WriteLine("start Take(Player, SpellBook, Library.Bookcase5)");
                }
                else if (actLine == "input Take Cottage.Table")
                {
                    // Writes a Put of Cup3 onto Cottage.Table.
                    Console.WriteLine("start Put(Player, Cup3, Cottage.Table)");
                }
                else if (actLine == "input Sit ThroneRoom.Throne")
                {
                    // Each throne has its own single Sit branch.
                    Console.WriteLine("start Sit(Player, ThroneRoom.Throne)");
                }
                else if (actLine == "input Sit ThroneRoom.LeftThrone")
                {
                    Console.WriteLine("start Sit(Player, ThroneRoom.LeftThrone)");
                }
                else if (actLine == "input Sit ThroneRoom.RightThrone")
                {
                    Console.WriteLine("start Sit(Player, ThroneRoom.RightThrone)");
                }
                else if (actLine == "input Open ThroneRoom.Door")
                {
                    // The ThroneRoom doors and gate each exit and enter through the same target.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ThroneRoom.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ThroneRoom.Door, true)") ;
                    Console.WriteLine("start Enter(Player, ThroneRoom.Door, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ThroneRoom.Door, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open ThroneRoom.LeftDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ThroneRoom.LeftDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ThroneRoom.LeftDoor, true)") ;
                    Console.WriteLine("start Enter(Player, ThroneRoom.LeftDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ThroneRoom.LeftDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open ThroneRoom.RightDoor")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ThroneRoom.RightDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ThroneRoom.RightDoor, true)") ;
                    Console.WriteLine("start Enter(Player, ThroneRoom.RightDoor, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ThroneRoom.RightDoor, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open ThroneRoom.Gate")
                {
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, ThroneRoom.Gate, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, ThroneRoom.Gate, true)") ;
                    Console.WriteLine("start Enter(Player, ThroneRoom.Gate, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, ThroneRoom.Gate, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Put ThroneRoom.Chest")
                {
                    // The same three-step chest sequence for ThroneRoom.Chest.
                    Console.WriteLine("start OpenFurniture(Player, ThroneRoom.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded OpenFurniture(Player, ThroneRoom.Chest)") ;
                    Console.WriteLine("start Put(Player, Bread, ThroneRoom.Chest)");
                    while ((actLine = Console.ReadLine()) != "succeeded Put(Player, Bread, ThroneRoom.Chest)") ;
                    Console.WriteLine("start CloseFurniture(Player, ThroneRoom.Chest)");
                }
                else if (actLine == "input arrived Player position Courtyard.Exit")
                {
                    // Courtyard.Exit exits and re-enters at the same spot.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Courtyard.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Courtyard.Exit, true)") ;
                    Console.WriteLine("start Enter(Player, Courtyard.Exit, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Courtyard.Exit, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Open Courtyard.Gate")
                {
                    // The Courtyard gate exits and enters through the same gate.
                    Console.WriteLine("start DisableInput()");
                    while ((actLine = Console.ReadLine()) != "succeeded DisableInput()") ;
                    Console.WriteLine("start Exit(Player, Courtyard.Gate, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Exit(Player, Courtyard.Gate, true)") ;
                    Console.WriteLine("start Enter(Player, Courtyard.Gate, true)");
                    while ((actLine = Console.ReadLine()) != "succeeded Enter(Player, Courtyard.Gate, true)") ;
                    Console.WriteLine("start EnableInput()");
                }
                else if (actLine == "input Sitl Courtyard.LeftBench")
                {
                    // The bench name plus Sitl or Sitr picks one of four seats.
                    Console.WriteLine("start Sit(Player, Courtyard.LeftBench.Left)");
                }
                else if (actLine == "input Sitr Courtyard.LeftBench")
                {
                    Console.WriteLine("start Sit(Player, Courtyard.LeftBench.Right)");
                }
                else if (actLine == "input Sitl Courtyard.RightBench")
                {
                    Console.WriteLine("start Sit(Player, Courtyard.RightBench.Left)");
                }
                else if (actLine == "input Sitr Courtyard.RightBench")
                {
                    Console.WriteLine("start Sit(Player, Courtyard.RightBench.Right)");
                }
                else if (actLine == "input Put Courtyard.Fountain")
                {
                    // The Courtyard Put branches all put plain Skull and are not awaited.
                    Console.WriteLine("start Put(Player, Skull, Courtyard.Fountain)");
                }
                else if (actLine == "input Put Courtyard.Barrel")
                {
                    Console.WriteLine("start Put(Player, Skull, Courtyard.Barrel)");
                }
                else if (actLine == "input Put Courtyard.Stall")
                {
                    Console.WriteLine("start Put(Player, Skull, Courtyard.Stall)");
                }
                else if (actLine == "input Put Courtyard.Stall2")
                {
                    Console.WriteLine("start Put(Player, Skull, Courtyard.Stall2)");
                }
                else if (actLine == "input Put Courtyard.Table")
                {
                    // Last branch. A line that matches nothing falls through to the next read.
                    Console.WriteLine("start Put(Player, Skull, Courtyard.Table)");
                }
            }
            #endregion
            #region exitCode
            #endregion
        }
    }
}
