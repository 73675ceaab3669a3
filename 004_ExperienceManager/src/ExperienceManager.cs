/*
 * Turns console input into plot-driven sequences for the player and for NPCs. Run stores the
 * player name and starts an initial sequence, whose completion calls RunProcess; from then on each
 * player input, with the plot graph's player actions, goes to the database to pick a sequence.
 * Every sequence reports back through OnCommitted, which advances the plot graph and interrupts
 * NPC sequences no longer listed, and through OnCompleted, which frees the static commit slot,
 * runs deferred work and, once ready, starts NPC sequences. The static instance and committed
 * fields let the static permission methods coordinate all sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Medium;
using SimpleJSON;
using PlotGraph;

namespace ExperienceManager
{
    public class ExperienceManager
    {
        private List<System.Action> waitingToRun = new List<System.Action>();

        internal readonly PlotGraph.Graph plotGraph;
        internal readonly Medium.Database database;
        /// <summary>
        /// Set by each constructor, so the static AskPermission and GetPermission read the most
        /// recently built manager.
        /// </summary>
        private static ExperienceManager instance;
        /// <summary>
        /// State moves none, initialized, started, ready; only ready lets OnCompleted start NPC
        /// sequences.
        /// </summary>
        public enum State { none, initialized, started, ready };
        private string player;
        private ProcessCore core;
        private State state;

        private SequenceProcessor currentPlayerProcessor;
        /// <summary>
        /// NPC sequences started by PerformNPCActions; completed ones are pruned in OnCommitted and
        /// OnCompleted.
        /// </summary>
        private List<SequenceProcessor> currentNPCProcessors;

        public ExperienceManager(PlotGraph.Graph plotGraph, Medium.Database database)
        {
            instance = this;
            // A sequence that held the commit slot when the run was reset never completes.
            committed = null;
            state = State.none;
            this.plotGraph = plotGraph;
            this.database = database;

            core = new ProcessCore();
            currentNPCProcessors = new List<SequenceProcessor>();
        }

        public void Run(string player)
        {
            this.player = player;

            // Initialize must come first because core.Process blocks, reading standard input until
            // it ends.
            Initialize(new InitialState().Get());
            core.Process();
        }

        private void Initialize(List<string> list)
        {
            database.Initialize(list);
            // The initial sequence gets no commit callback; its completion sets started and only
            // then begins taking player input through RunProcess.
            var p = new SequenceProcessor(core, list,null, processor =>
            {
                state = State.started;
                Console.WriteLine("start Game");
                Logger.WritePlot("start Game");
                RunProcess();
            });
            state = State.initialized;
        }

        private bool IsPlayerAction(string action)
        {
            // Compares the text after the first '(' with the player name, ignoring case: for
            // player Player, 'go(Player,Door)' gives 'player,door)', a match. Without '(', IndexOf
            // returns -1, so the whole text is compared.
            return action.ToLower().Substring(action.IndexOf("(")+1).StartsWith(player.ToLower());
        }

        private List<string> PlayerActions(List<string> actions)
        {
                return actions.Where(z=>IsPlayerAction(z)).ToList();
        }

        public List<string> NPCActions(List<string> actions)
        {
            // Unlike PlayerActions, a null list passes through as null.
            return actions?.Where(z => !IsPlayerAction(z)).ToList();
        }

        private void RunProcess()
        {
            var ip = new InputProcessor(core);
            ip.OnInput += action =>
            {
                // Input is taken only when no player sequence is running and no committed NPC
                // sequence mentions the player; otherwise it is dropped.
                if ((currentPlayerProcessor == null || currentPlayerProcessor.state != SequenceProcessor.ProcessorState.Running) && waitingNPC.Where(z => z.ToString().Contains(player)).Count() == 0)
                {
                    var a = plotGraph.Actions();
                    var test = PlayerActions(a);
                    // The database picks a sequence for the input line from the player actions the
                    // plot graph currently offers; null means none fits.
                    var s = database.Get(action.ToString(), test.ToList());

                    if (s != null)
                    {
                        if (currentPlayerProcessor != null)
                        {
                            // An earlier player sequence, whatever its state, is interrupted
                            // before the new one replaces it.
                            currentPlayerProcessor.Interrupt();
                        }
                        // The trailing flag is true for player sequences here and false for NPC
                        // ones in PerformNPCActions.
                        currentPlayerProcessor = new SequenceProcessor(core, s, this.OnCommitted, this.OnCompleted,true);
                    }
                }
            };
        }

        /// <summary>
        /// Defers the run while any sequence is committed, queueing it in waitingToRun until
        /// OnCompleted finds none committed; otherwise it runs right away.
        /// </summary>
        internal static void AskPermission(System.Action run)
        {
            if (instance.waitingNPC.Count() > 0 || instance.waitingPlayer)
                instance.waitingToRun.Add(run);
            else
                run.Invoke();
        }

        private IEnumerable<SequenceProcessor> waitingNPC
        {
            get
            {
                // A lazy query, re-evaluated on each use, so it reflects the processors' states at
                // that moment.
                return currentNPCProcessors.Where(z => z.state == SequenceProcessor.ProcessorState.Committed);
            }
        }

        private bool waitingPlayer
        {
            get
            {
                return currentPlayerProcessor.state == SequenceProcessor.ProcessorState.Committed;
            }
        }

        /// <summary>
        /// Static, so at most one sequence holds the slot at a time across managers.
        /// </summary>
        static SequenceProcessor committed { get; set; }

        private static bool GetPermission(SequenceProcessor sp)
        {
            // Permission holds when the slot is free or already held by sp.
            return committed == null ||  committed.Equals(sp);
        }

        /// <summary>
        /// Only the first caller wins; later calls return false until OnCompleted, or a new
        /// manager, clears the committed sequence.
        /// </summary>
        internal static bool SetCommitted(SequenceProcessor sequenceProcessor)
        {
            if (committed == null)
            {
                committed = sequenceProcessor;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// With the slot taken, an NPC sequence passes only if it holds it; a player sequence also
        /// passes when the committed sequence's text lacks the player name. Example: with an NPC's
        /// 'talk(Guard)' committed, a player sequence gets true and another NPC sequence false.
        /// </summary>
        public static bool GetPermission(bool player, SequenceProcessor sp) 
        {
            return (committed == null || 
                ((!player && GetPermission(sp)) ||
                 (player && (!committed.ToString().Contains(instance.player) || GetPermission(sp)))));
                
        }

        private void OnCommitted(SequenceProcessor sp)
        {
            // Committing exactly 'input go(Home.Door)' makes the manager ready, which OnCompleted
            // requires before starting NPC sequences.
            if (sp.ToString().Equals("input go(Home.Door)"))
                state = State.ready;
            
            // The plot graph moves along the committed action; whether it moved is only logged.
            UpdateState(sp.ToString(), player);
            
            var a = plotGraph.Actions();
            // The database is refreshed with the new player actions, and each returned entry is
            // written with a 'start ' prefix, the form Program also uses for commands it sends.
            database.Update(PlayerActions(a)).ForEach(z =>
            {
                Console.WriteLine("start " + z);
                Logger.WritePlot("start " + z);
            });  

            var npcActions = NPCActions(a);
            foreach (var npcAction in npcActions)
            {
                string s = "@next NPC action: " + npcAction+"' with priority "+plotGraph.GetPriority(npcAction.ToString()); 
                Console.WriteLine(s);
                Logger.WritePlot(s);
            }
                      
            // Running NPC sequences whose text is no longer among the graph's NPC actions are
            // interrupted; ToList snapshots them first.
            currentNPCProcessors.Where(z => z.state == SequenceProcessor.ProcessorState.Running).ToList().ForEach(z =>
            {
                if (!npcActions.Contains(z.ToString())) //hacky
                {
                    string s = "@interrupted action: " + z.ToString();
                    Console.WriteLine(s);
                    Logger.WritePlot(s);
                    z.Interrupt();
                }
            });
            currentNPCProcessors.RemoveAll(z => z.state == SequenceProcessor.ProcessorState.Completed);

        }

        private void OnCompleted(SequenceProcessor sp)
        {
            // Only the slot holder frees the slot; other completions leave it as it is.
            if (sp.Equals(committed))
            {
                committed = null;
            }

            // Runs that AskPermission deferred go in order once no sequence is committed.
            while (waitingToRun.Count > 0 && waitingNPC.Count() == 0 && !waitingPlayer)
            {
                var run = waitingToRun[0];
                waitingToRun.RemoveAt(0);
                run.Invoke();
            }

            // sp is removed before scheduling, so PerformNPCActions no longer sees its action as
            // active and may start it again.
            currentNPCProcessors.Remove(sp);
            var actions = NPCActions(plotGraph.Actions());

            foreach (var processor in waitingNPC)
            {
                string s = "@waiting for NPC action to complete: '" + processor;
                Console.WriteLine(s);
                Logger.WritePlot(s);
            }

            // NPC sequences start only when no NPC sequence is committed, the state is ready and
            // the slot is free.
            if (waitingNPC.Count() == 0 && state == State.ready && committed == null)
            {
                PerformNPCActions(actions);
            }
        }

        private void PerformNPCActions(List<string> actions)
        {
            // Highest plot-graph priority first, so those sequences are created earliest.
            foreach (var NPCAction in actions.OrderByDescending(z=>plotGraph.GetPriority(z)))
            {
              
                // An action that already has a sequence, matched by its text, is skipped.
                if (currentNPCProcessors.Any(z => z.ToString().Equals(NPCAction)))
                {//hacky
                }
                else if(waitingPlayer && NPCAction.Contains(player)) //skip this npc action, and wait for the player to finish
                {
                    // An NPC action mentioning the player waits while the player's sequence is
                    // committed.
                    string s = "@waiting for player action to complete: "+currentPlayerProcessor.ToString()+" for: " + NPCAction;
                    Console.WriteLine(s);
                    Logger.WritePlot(s);
                }
                
                else
                {
                    Console.WriteLine("@###" + NPCAction + plotGraph.GetPriority(NPCAction));
                    // NPC actions are looked up with no list of allowed actions.
                    Sequence s = new Sequence(database.Get(NPCAction, null));//hacky
                    if (s != null)
                    {
                        currentNPCProcessors.Add(new SequenceProcessor(core, s, this.OnCommitted, this.OnCompleted,false));
                    }
                }
            }

        }

        private bool UpdateState(string action, string player)
        {
            // A null from Navigate means the graph did not move and gives false; otherwise both
            // indices are logged, e.g. 'from 3 to 7 after go(Home.Door)'.
            int oldIndex = plotGraph.Current();

            int? nextIndex = plotGraph.Navigate(action);

            if(nextIndex != null)
            {
                string s = "@Plotgraph state: from " + oldIndex + " to " + nextIndex + " after " + action;
                Console.WriteLine(s);
                Logger.WritePlot(s);
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
