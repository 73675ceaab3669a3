/*
 * Runs a scripted scene over standard input and output. Constructing BuiltInCommunication starts a
 * background thread that runs Main, which prints "start ..." commands for an engine and reads
 * "input ..." events and "succeeded ..." acknowledgements back. Main keeps the scene's state in
 * local sets, such as whether the sword is drawn and whether the inventory list is open. It
 * answers each recognized event with commands and mostly blocks until each one is acknowledged.
 * Choosing a cup ends in the loss narration and attacking Westley in the win narration, and both
 * stop the loop. The static Console class wraps System.Console and holds the field that
 * Communication.Write sets.
 */
namespace ConsoleExperienceManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class BuiltInCommunication : Communication
    {
        /// <summary>
        /// Static, so every instance shares it, and each constructor call replaces it with the
        /// thread that call starts.
        /// </summary>
        static System.Threading.Thread thread;
        
        /// <summary>
        /// The argument is ignored, so construction is the same as with the parameterless
        /// constructor.
        /// </summary>
        public BuiltInCommunication(string arg) : this(){}

        /// <summary>
        /// Passes null to the base constructor, which ignores it, then starts the scene on its own
        /// thread. The constructor returns while Main keeps reading and writing the console in the
        /// background.
        /// </summary>
        public BuiltInCommunication()
            : base(null)
        {
            thread = new System.Threading.Thread(NotMain);
            thread.Start();
        }

        /// <summary>
        /// The Thread constructor used here takes a parameterless method, and Main takes an
        /// argument array, so this wrapper calls Main with null, which Main never reads.
        /// </summary>
        private static void NotMain()
        {
            Main(null);
        }

        /// <summary>
        /// Each command is a line "start Name(args)", and the engine answers with "succeeded
        /// Name(args)" without the single quotes, so "start EnableIcon(Open, CourtyardDoor, 'Open
        /// door', true)" is matched by "succeeded EnableIcon(Open, CourtyardDoor, Open door,
        /// true)". Each inner while loop reads and drops lines until that exact acknowledgement.
        /// Any event or other acknowledgement that arrives meanwhile is discarded, including those
        /// of commands sent without their own wait.
        /// </summary>
        private static void Main(string[] args)
        {

            HashSet<string> CourtyardRoom = new HashSet<string> { "Courtyard" };
            // Holds exactly one of "drawn" or "sheathed". The Draw and Sheathe branches replace
            // the whole set rather than editing it, and SetEquals against a one-element set picks
            // which icons an arrival at Westley enables.
            HashSet<string> LastAction = new HashSet<string> { "sheathed" };
            HashSet<string> DiningRoomTableCups = new HashSet<string> { "Cup1", "Cup2" };
            HashSet<string> Sword = new HashSet<string> { "Sword" };
            // Holds "false" while the inventory list is closed and "true" while it is open, so the
            // Inventory key toggles between the show and hide branches.
            HashSet<string> InventoryList = new HashSet<string> { "false" };

            // Checked before the next line is read, so a win or lose branch ends the scene at once.
            bool exit = false;

            // The setup commands go out without waiting. Their acknowledgements reach the main
            // loop, match no branch and are ignored, like any other line not tested below.
            System.Console.WriteLine("Renlavex v0.1");
            System.Console.WriteLine("start SetPosition(Vizzini, Courtyard)");
            System.Console.WriteLine("start SetPosition(Westley, DiningRoom, null)");
            System.Console.WriteLine("start SetPosition(Cup1, DiningRoom, OnDiningRoomTable)");
            System.Console.WriteLine("start SetPosition(Cup2, DiningRoom, OnDiningRoomTable)");
            System.Console.WriteLine("start SetCameraMode(room)");
            System.Console.WriteLine("start SetCameraFocus(Vizzini)");
            System.Console.WriteLine("start EnableInput()");
            // The sword starts sheathed, so Draw is the first sword icon offered, matching the
            // initial "sheathed" in LastAction.
            System.Console.WriteLine("start EnableIcon(Draw, Sword, 'Draw sword', true)");
            System.Console.WriteLine("start EnableIcon(Open, CourtyardDoor, 'Open door', true)");
            // Set by the loop condition and overwritten by each wait loop. After a wait it holds
            // the acknowledgement, which the next iteration replaces.
            string line;

            // Stops when the engine reports a line starting with "error", or when the input stream
            // ends and ReadLine returns null.
            while (!exit && (line = System.Console.ReadLine()) != null && !line.StartsWith("error"))
            {
                // Empty lines are skipped without touching any state.
                if (line != "")
                {
                    //Vizzini is at door to Courtyard:
                    if (line == "input arrived Vizzini position CourtyardDoor")
                    {
                        System.Console.WriteLine("start EnableIcon(Open, CourtyardDoor, 'Open door', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Open, CourtyardDoor, Open door, true)"){}
                        continue;
                    }
                    //Vizzini is at door to Dining room:
                    else if (line == "input arrived Vizzini position DiningRoomDoor")
                    {
                        // Arrival at the dining room door offers its own Open icon, which the
                        // "input Open DiningRoomDoor" branch below acts on.
                        System.Console.WriteLine("start EnableIcon(Open, DiningRoomDoor, 'Open door', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Open, DiningRoomDoor, Open door, true)"){}
                        continue;
                    }
                    //Vizzini left door to courtyard:
                    else if (line == "input exited Vizzini position CourtyardDoor")
                    {
                        // Leaving either door removes its Open icon, undoing the two arrival
                        // branches above.
                        System.Console.WriteLine("start DisableIcon(Open, CourtyardDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Open, CourtyardDoor)"){}
                        continue;
                    }
                    //Vizzini left door to dining room:
                    else if (line == "input exited Vizzini position DiningRoomDoor")
                    {
                        System.Console.WriteLine("start DisableIcon(Open, DiningRoomDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Open, DiningRoomDoor)"){}
                        continue;
                    }
                    //Vizzini is at Westley, while he has drawn sword:
                    else if (line == "input arrived Vizzini position Westley" && LastAction.SetEquals(new HashSet<string> { "drawn" }))
                    {
                        System.Console.WriteLine("start EnableIcon(TalkTo, Westley, 'Talk to Westley')");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(TalkTo, Westley, Talk to Westley)"){}
                        System.Console.WriteLine("start EnableIcon(Attack, Westley, 'Attack Westley!')");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Attack, Westley, Attack Westley!)"){}
                        continue;
                    }
                    //Vizzini is at Westley, while he has sheathed sword:
                    else if (line == "input arrived Vizzini position Westley" && LastAction.SetEquals(new HashSet<string> { "sheathed" }))
                    {
                        // Only TalkTo is offered and no acknowledgement is awaited, so that
                        // acknowledgement later reaches the main loop and is ignored.
                        System.Console.WriteLine("start EnableIcon(TalkTo, Westley, 'Talk to Westley', true)");
                        continue;
                    }
                    //Vizzini left Westley:
                    else if (line == "input exited Vizzini position Westley")
                    {
                        // Both icons are disabled, but only the Attack acknowledgement is awaited,
                        // so the TalkTo one is dropped by that loop if it comes first.
                        System.Console.WriteLine("start DisableIcon(TalkTo, Westley)");
                        System.Console.WriteLine("start DisableIcon(Attack, Westley)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Attack, Westley)"){}
                    }
                    //Vizzini arrived at DiningRoomTable:
                    else if (line == "input arrived Vizzini position DiningRoomTable")
                    {
                        // Arriving at the table offers Take on the table and on each cup, and each
                        // icon is confirmed before the next is requested.
                        System.Console.WriteLine("start EnableIcon(Take, DiningRoomTable, 'Take from table', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Take, DiningRoomTable, Take from table, true)"){}
                        System.Console.WriteLine("start EnableIcon(Take, Cup1, 'take', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Take, Cup1, take, true)"){}
                        System.Console.WriteLine("start EnableIcon(Take, Cup2, 'take', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Take, Cup2, take, true)"){}
                    }
                    //Vizzini selected to take DiningRoomTable:
                    else if (line == "input Take DiningRoomTable")
                    {
                        // ClearList has no wait of its own, so its acknowledgement is consumed by
                        // the wait after the first AddToList. The two cups are then shown as a
                        // list attached to DiningRoomTable.
                        System.Console.WriteLine("start ClearList()");
                        System.Console.WriteLine("start AddToList(Cup1, 'cup', 'Description')");
                        while ((line = System.Console.ReadLine()) != "succeeded AddToList(Cup1, cup, Description)"){}
                        System.Console.WriteLine("start AddToList(Cup2, 'cup', 'Description')");
                        while ((line = System.Console.ReadLine()) != "succeeded AddToList(Cup2, cup, Description)"){}
                        System.Console.WriteLine("start ShowList(DiningRoomTable, 'Items on the table')");
                        while ((line = System.Console.ReadLine()) != "succeeded ShowList(DiningRoomTable, Items on the table)"){}

                    }
                    //Vizzini left DiningRoomTable:
                    else if (line == "input exited Vizzini position DiningRoomTable")
                    {
                        // Undoes the table arrival branch, removing the three Take icons one
                        // acknowledged step at a time.
                        System.Console.WriteLine("start DisableIcon(Take, DiningRoomTable)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Take, DiningRoomTable)"){}
                        System.Console.WriteLine("start DisableIcon(Take, Cup1)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Take, Cup1)"){}
                        System.Console.WriteLine("start DisableIcon(Take, Cup2)");
                        while ((line = System.Console.ReadLine()) != "succeeded DisableIcon(Take, Cup2)"){}
                    }
                    //User selected cup1:
                    else if (line == "input Take Cup1")
                    {
                        // Choosing Cup1 closes the list and disables input, so no further player
                        // events come in. Vizzini takes the chosen cup and Westley the other, and
                        // both Takes are sent before one wait, which ends on Westley's
                        // acknowledgement.
                        System.Console.WriteLine("start HideList()");
                        Sword.Add("Cup1");
                        System.Console.WriteLine("start DisableInput()");
                        System.Console.WriteLine("start Take(Vizzini, Cup1)");
                        System.Console.WriteLine("start Take(Westley, Cup2)");
                        while ((line = System.Console.ReadLine()) != "succeeded Take(Westley, Cup2)"){}
                        System.Console.WriteLine("start Drink(Westley, Cup2)");
                        // Vizzini's drink is awaited before Die is sent, so the death follows the
                        // drinking.
                        System.Console.WriteLine("start Drink(Vizzini, Cup1)");
                        while ((line = System.Console.ReadLine()) != "succeeded Drink(Vizzini, Cup1)"){}
                        System.Console.WriteLine("start Die(Vizzini)");
                        while ((line = System.Console.ReadLine()) != "succeeded Die(Vizzini)"){}
                        // Either cup leads to this same loss narration and ending.
                        System.Console.WriteLine("start SetNarration('Pity... The glass you chose was poisoned. The battle of wits has ended, and you have lost!')");
                        while ((line = System.Console.ReadLine()) != "succeeded SetNarration(Pity... The glass you chose was poisoned. The battle of wits has ended, and you have lost!)"){}
                        System.Console.WriteLine("start ShowNarration()");
                        // Blocks this thread for 7000 ms, seven seconds, so the narration stays on
                        // screen before it is hidden.
                        System.Threading.Thread.Sleep(7000);
                        System.Console.WriteLine("start HideNarration()");

                        // The loop condition tests exit before reading again, so the scene ends
                        // here, and the HideNarration acknowledgement is never read.
                        exit = true;
                    }
                    //User selected cup2:
                    else if (line == "input Take Cup2")
                    {
                        // Mirrors the Cup1 branch with the cups swapped: Vizzini takes and drinks
                        // Cup2, and Westley takes and drinks Cup1.
                        System.Console.WriteLine("start HideList()");
                        Sword.Add("Cup2");
                        System.Console.WriteLine("start DisableInput()");
                        System.Console.WriteLine("start Take(Vizzini, Cup2)");
                        System.Console.WriteLine("start Take(Westley, Cup1)");
                        while ((line = System.Console.ReadLine()) != "succeeded Take(Westley, Cup1)"){}
                        System.Console.WriteLine("start Drink(Westley, Cup1)");
                        System.Console.WriteLine("start Drink(Vizzini, Cup2)");
                        while ((line = System.Console.ReadLine()) != "succeeded Drink(Vizzini, Cup2)"){}
                        System.Console.WriteLine("start Die(Vizzini)");
                        while ((line = System.Console.ReadLine()) != "succeeded Die(Vizzini)"){}
                        System.Console.WriteLine("start SetNarration('Pity... The glass you chose was poisoned. The battle of wits has ended, and you have lost!')");
                        while ((line = System.Console.ReadLine()) != "succeeded SetNarration(Pity... The glass you chose was poisoned. The battle of wits has ended, and you have lost!)"){}
                        System.Console.WriteLine("start ShowNarration()");
                        System.Threading.Thread.Sleep(7000);
                        System.Console.WriteLine("start HideNarration()");

                        exit = true;
                    }
                    //User selected to talk to Westley:
                    else if (line == "input TalkTo Westley")
                    {
                        System.Console.WriteLine("start SetLeft(Vizzini)");
                        System.Console.WriteLine("start SetRight(Westley)");
                        System.Console.WriteLine("start SetDialog('I challenge you to a battle of wits! I have placed a deadly poison in one of the glasses---but which? Choose your glass and I will drink the other. The game ends when you decide, and one of us is dead. [Ok|Okay I will]')");
                        while ((line = System.Console.ReadLine()) != "succeeded SetDialog(I challenge you to a battle of wits! I have placed a deadly poison in one of the glasses---but which? Choose your glass and I will drink the other. The game ends when you decide, and one of us is dead. [Ok|Okay I will])"){}
                        // ShowDialog is not awaited, so its acknowledgement falls to the main loop
                        // and is ignored.
                        System.Console.WriteLine("start ShowDialog()");
                    }
                    //Show Vizzini inventory:
                    else if (line == "input Key Inventory" && InventoryList.SetEquals(new HashSet<string> { "false" }))
                    {
                        // ClearList is confirmed before any item is added, so the list starts
                        // empty.
                        System.Console.WriteLine("start ClearList()");
                        while ((line = System.Console.ReadLine()) != "succeeded ClearList()"){}
                        // Four AddToList commands go out before one wait, which ends on the Sword
                        // acknowledgement. The other three acknowledgements are consumed by the
                        // ShowList wait that follows.
                        System.Console.WriteLine("start AddToList(Sword, 'sword', 'Object description')");
                        System.Console.WriteLine("start AddToList(Sword2, 'sword', 'Object description')");
                        System.Console.WriteLine("start AddToList(Cup3, 'sword', 'Object description')");
                        System.Console.WriteLine("start AddToList(Cup2, 'sword', 'Object description')");
                        while ((line = System.Console.ReadLine()) != "succeeded AddToList(Sword, sword, Object description)"){}
                        System.Console.WriteLine("start ShowList(Vizzini, 'Inventory')");
                        while ((line = System.Console.ReadLine()) != "succeeded ShowList(Vizzini, Inventory)"){}
                        // Set only after ShowList is confirmed, so the next Inventory key takes
                        // the hide branch.
                        InventoryList = new HashSet<string> { "true" };
                        continue;
                    }
                    else if (line == "input Key Inventory" && InventoryList.SetEquals(new HashSet<string> { "true" }))
                    {
                        // Hides the list without waiting and marks it closed, so the next
                        // Inventory key shows it again.
                        System.Console.WriteLine("start HideList()");
                        InventoryList = new HashSet<string> { "false" };
                        continue;
                    }
                    //TalkToWestley dialog selection ok:
                    else if (line == "input Selected Ok")
                    {
                        // Closes the dialog opened by the TalkTo branch and waits for
                        // confirmation.
                        System.Console.WriteLine("start HideDialog()");
                        while ((line = System.Console.ReadLine()) != "succeeded HideDialog()"){}
                    }
                    //Cancel showing item list:
                    else if (line == "input Cancel")
                    {
                        // No list is on screen afterwards, so the next Inventory key shows it.
                        System.Console.WriteLine("start HideList()");
                        InventoryList = new HashSet<string> { "false" };
                        while ((line = System.Console.ReadLine()) != "succeeded HideList()"){}
                    }
                    //User opened courtyard door:
                    else if (line == "input Open CourtyardDoor")
                    {
                        // Moving to the dining room keeps input disabled while the door opens and
                        // the screen fades out. Vizzini is then placed at DiningRoomDoor inside
                        // DiningRoom, the camera switches to object mode, and the screen fades
                        // back in. Each step waits for its acknowledgement, so the steps run
                        // strictly in order and input returns only at the end. The DisableInput
                        // acknowledgement is consumed by the OpenDoor wait.
                        System.Console.WriteLine("start DisableInput()");
                        System.Console.WriteLine("start OpenDoor(Vizzini, CourtyardDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded OpenDoor(Vizzini, CourtyardDoor)"){}
                        System.Console.WriteLine("start FadeOut()");
                        while ((line = System.Console.ReadLine()) != "succeeded FadeOut()"){}
                        System.Console.WriteLine("start SetPosition(Vizzini, DiningRoom, DiningRoomDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded SetPosition(Vizzini, DiningRoom, DiningRoomDoor)"){}
                        System.Console.WriteLine("start SetCameraMode(object)");
                        while ((line = System.Console.ReadLine()) != "succeeded SetCameraMode(object)"){}
                        System.Console.WriteLine("start FadeIn()");
                        while ((line = System.Console.ReadLine()) != "succeeded FadeIn()"){}
                        System.Console.WriteLine("start EnableInput()");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableInput()"){}
                    }
                    //From dining room to courtyard:
                    else if (line == "input Open DiningRoomDoor")
                    {
                        // The reverse trip places Vizzini at CourtyardDoor and returns the camera
                        // to room mode, the mode set at start.
                        System.Console.WriteLine("start DisableInput()");
                        System.Console.WriteLine("start OpenDoor(Vizzini, DiningRoomDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded OpenDoor(Vizzini, DiningRoomDoor)"){}
                        System.Console.WriteLine("start FadeOut()");
                        while ((line = System.Console.ReadLine()) != "succeeded FadeOut()"){}
                        System.Console.WriteLine("start SetPosition(Vizzini, Courtyard, CourtyardDoor)");
                        while ((line = System.Console.ReadLine()) != "succeeded SetPosition(Vizzini, Courtyard, CourtyardDoor)"){}
                        System.Console.WriteLine("start SetCameraMode(room)");
                        while ((line = System.Console.ReadLine()) != "succeeded SetCameraMode(room)"){}
                        System.Console.WriteLine("start FadeIn()");
                        while ((line = System.Console.ReadLine()) != "succeeded FadeIn()"){}
                        System.Console.WriteLine("start EnableInput()");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableInput()"){}
                    }
                    //User selected to draw sword:
                    else if (line == "input Draw Sword")
                    {
                        // Swaps the Draw icon for Sheathe and records "drawn", which decides what
                        // the next arrival at Westley offers. The HideList and DisableIcon
                        // acknowledgements are consumed by the EnableIcon wait.
                        System.Console.WriteLine("start HideList()");
                        System.Console.WriteLine("start DisableIcon(Draw, Sword)");
                        System.Console.WriteLine("start EnableIcon(Sheathe, Sword, 'Sheathe sword', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Sheathe, Sword, Sheathe sword, true)"){}
                        LastAction = new HashSet<string> { "drawn" };
                        System.Console.WriteLine("start Draw(Sword, Vizzini)");
                        while ((line = System.Console.ReadLine()) != "succeeded Draw(Sword, Vizzini)"){}
                    }
                    //User selected to sheathe sword:
                    else if (line == "input Sheathe Sword")
                    {
                        // Mirrors the Draw branch: Sheathe swaps back to the Draw icon and records
                        // "sheathed", so a later arrival at Westley offers only TalkTo.
                        System.Console.WriteLine("start HideList()");
                        System.Console.WriteLine("start DisableIcon(Sheathe, Sword)");
                        System.Console.WriteLine("start EnableIcon(Draw, Sword, 'Draw sword', true)");
                        while ((line = System.Console.ReadLine()) != "succeeded EnableIcon(Draw, Sword, Draw sword, true)"){}
                        LastAction = new HashSet<string> { "sheathed" };
                        System.Console.WriteLine("start Sheathe(Sword, Vizzini)");
                        while ((line = System.Console.ReadLine()) != "succeeded Sheathe(Sword, Vizzini)"){}
                    }
                    //User selected to Attack:
                    else if (line == "input Attack Westley")
                    {
                        // Attacking Westley wins. The attack and the win narration are each
                        // confirmed, and the narration shows for seven seconds. Unlike the cup
                        // endings, HideNarration is awaited before exit stops the loop.
                        System.Console.WriteLine("start Attack(Vizzini, Westley)");
                        while ((line = System.Console.ReadLine()) != "succeeded Attack(Vizzini, Westley)"){}
                        System.Console.WriteLine("start SetNarration('That is correct. You win!')");
                        while ((line = System.Console.ReadLine()) != "succeeded SetNarration(That is correct. You win!)"){}
                        System.Console.WriteLine("start ShowNarration()");
                        System.Threading.Thread.Sleep(7000);
                        System.Console.WriteLine("start HideNarration()");
                        while ((line = System.Console.ReadLine()) != "succeeded HideNarration()"){}
                        exit = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Inside this namespace the simple name Console binds to this class rather than
    /// System.Console, which is why Main spells out System.Console in full.
    /// </summary>
    public static class Console
    {
        //Declare field of type string:
        public static string message;

        //Simple WriteLine method:
        public static void WriteLine(string s)
        {
            System.Console.WriteLine(s);
        }

        //Simple Dequeue method:
        public static string Dequeue()
        {
            // Returns null on every call, so Communication.Read, which BuiltInCommunication does
            // not override, yields null.
            return null;
        }

        //Simple ReadLine method:
        public static string ReadLine()
        {
            // Returns whatever System.Console.ReadLine gives, including null once standard input
            // has ended.
            return System.Console.ReadLine();
        }
    }
}
