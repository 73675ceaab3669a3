/*
 * Checks the library's readers and binding types against the shared domain file and action folder.
 * DomainTranslator yields the type tree with constants, the macro actions and axioms, and agents.
 * UnityActionTranslator yields one micro action per script. Argument, UAction and Sequence decide
 * when a binding is complete.
 */
namespace Tests
{
    using System.Linq;
    using Library;
    using Xunit;

    /// <summary>
    /// 005_Library read from the files in <see cref="Domain"/>.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// A new translator on each call; types are then looked up by name in the returned
        /// collection.
        /// </summary>
        static TypeCollection Types()
        {
            return new DomainTranslator(Domain.File).GetTypes();
        }

        static MicroAction Micro(string name)
        {
            // Single throws unless exactly one action has that name, so a duplicated or missing
            // script fails here.
            return (MicroAction)new UnityActionTranslator(Domain.Actions).GetActions().Single(z => z.name == name);
        }

        [Fact]
        public void GetTypesLinksSubtypesAndReadsConstants()
        {
            var types = Types();
            // Children keep the order in which the domain file declares the subtypes.
            Assert.Equal(new[] { "character", "item" }, types["entity"].Children.Select(z => z.name));
            Assert.Equal(new[] { "knight" }, types["character"].Children.Select(z => z.name));
            Assert.Empty(types["knight"].Children);
            Assert.Equal(new[] { "Tom" }, types["character"].constants);
            Assert.Equal(new[] { "Lancelot", "Galahad" }, types["knight"].constants);
            // entity declares no constants of its own, although its subtypes do.
            Assert.Empty(types["entity"].constants);
        }

        [Fact]
        public void GetActionsReadsActionsAndAxiomsWithTypedArguments()
        {
            var actions = new DomainTranslator(Domain.File).GetActions();
            Assert.All(actions, z => Assert.IsType<MacroAction>(z));
            Assert.Equal(new[] { "take", "alive" }, actions.Select(z => z.name));
            Assert.Equal(new[] { "character c", "item i" }, actions[0].args.Select(z => z.type.name + " " + z.title));
            Assert.Equal(new[] { "character c" }, actions[1].args.Select(z => z.type.name + " " + z.title));
        }

        [Fact]
        public void GetAgentsGivesTheInstancesOfTheDirectSubtypes()
        {
            var domain = new DomainTranslator(Domain.File);
            // Tom is character's own constant, not an instance of a subtype, so only the knights
            // are given.
            Assert.Equal(new[] { "Lancelot", "Galahad" }, domain.GetAgents("character"));
            // entity's direct subtypes, character and item, give Tom and Sword; the knights, one
            // level further down, are left out.
            Assert.Equal(new[] { "Tom", "Sword" }, domain.GetAgents("entity"));
            // knight has no subtypes, so it has no agents.
            Assert.Empty(domain.GetAgents("knight"));
        }

        [Fact]
        public void ActionFolderGivesMicroActionsNamedByFileSkippingMetaFiles()
        {
            // Sorted by name, so the test does not depend on folder listing order; Take.cs.meta
            // gives no action.
            var actions = new UnityActionTranslator(Domain.Actions).GetActions().OrderBy(z => z.name).ToList();
            Assert.All(actions, z => Assert.IsType<MicroAction>(z));
            Assert.Equal(new[] { "Joust", "Take", "WalkTo" }, actions.Select(z => z.name));
            // After sorting, actions[2] is WalkTo; its argument types follow the order of the type
            // tags in its script.
            Assert.Equal(new[] { "character", "entity" }, actions[2].args.Select(z => z.type.name));
        }

        [Fact]
        public void OperatorArgumentMatchesActionArgumentOfItsTypeOrAnAncestor()
        {
            var types = Types();
            var character = new Argument(types["character"]);
            // The receiver is the operator argument and the parameter is the action argument. The
            // receiver's type must equal the parameter's type or descend from it.
            Assert.True(character.Matches(new Argument(types["character"])));
            Assert.True(new Argument(types["knight"]).Matches(character));
            // knight to entity passes through character, so ancestry counts at any depth.
            Assert.True(new Argument(types["knight"]).Matches(new Argument(types["entity"])));
            // The reverse, a character receiver against a knight parameter, is too wide.
            Assert.False(character.Matches(new Argument(types["knight"])));
            Assert.False(character.Matches(new Argument(types["item"])));
        }

        [Fact]
        public void UActionIsBoundOnceEveryArgumentIsBound()
        {
            var step = new UAction(Micro("Take"));
            // A new step starts with every argument unbound.
            Assert.False(step[0].bound);
            step[0].Binding(0);
            Assert.False(step.bound);
            step[1].Binding("Sword");
            Assert.True(step.bound);
            Assert.Equal(new object[] { 0, "Sword" }, step.boundArguments.Select(z => z.binding));
            // Setting -1 again unbinds the step.
            step[0].Binding(-1);
            Assert.False(step.bound);
            // An empty string counts as bound; -1 is the value shown here that leaves a step
            // unbound.
            step[0].Binding("");
            Assert.True(step.bound);
        }

        [Fact]
        public void UActionBindsTheArgumentsOfItsOwnAction()
        {
            var step = new UAction(Micro("Take"));
            Assert.Equal(step.action.args, step.boundArguments.Select(z => z.argument));
        }

        [Fact]
        public void SequenceIsBoundOnceEveryStepIsBound()
        {
            var sequence = new Sequence<string>("duel");
            sequence.Add(new UAction(Micro("Joust")));
            Assert.False(sequence.bound);
            sequence[0][0].Binding("Lancelot");
            // The single step now being bound makes the whole sequence bound.
            Assert.True(sequence.bound);
        }
    }
}
