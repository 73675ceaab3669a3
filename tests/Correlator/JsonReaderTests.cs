/*
 * Checks how JsonReader turns a bindings file into sequences of macro actions. The operators come
 * from the domain file's actions and axioms, and the steps come from the action folder's scripts.
 * Each step argument is bound either to an operator argument index or to a constant. A second test
 * checks which exception a missing file and a .txt file each raise.
 */
namespace Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Correlator;
    using Library;
    using Xunit;

    /// <summary>
    /// 002_Correlator's bindings reader on the domain and actions in <see cref="Domain"/>.
    /// </summary>
    public class JsonReaderTests
    {
        /// <summary>
        /// Builds the operators from Domain.File and the actions from Domain.Actions afresh on each
        /// call, then hands both lists to JsonReader; the player name comes back through the out
        /// parameter.
        /// </summary>
        static System.Collections.Generic.List<Sequence<MacroAction>> Parse(string path, out string player)
        {
            var operators = new DomainTranslator(Domain.File).GetActions();
            var actions = new UnityActionTranslator(Domain.Actions).GetActions();
            return new JsonReader().Parse(path, operators, actions, out player);
        }

        [Fact]
        public void ParseBindsIndicesOfMatchingTypesAndConstants()
        {
            var path = Path.Combine(Domain.Folder, "bindings.json");
            // The file mixes the cases under test. Fly names no script in the action folder, dance
            // lists no actions, Take gets a string constant, and alive's WalkTo asks for index 5
            // although alive has one argument.
            File.WriteAllText(path, @"{""player"": ""Player"", ""bindings"": [
                {""operator"": ""take"", ""actions"": [
                    {""name"": ""WalkTo"", ""arguments"": [0, 1]},
                    {""name"": ""Fly"", ""arguments"": [0]},
                    {""name"": ""Take"", ""arguments"": [1, ""Sword""], ""primary"": true}]},
                {""operator"": ""dance"", ""actions"": []},
                {""operator"": ""alive"", ""actions"": [{""name"": ""Joust"", ""arguments"": [0]}, {""name"": ""WalkTo"", ""arguments"": [0, 5]}]}]}");
            var sequences = Parse(path, out var player);
            Assert.Equal("Player", player);
            // dance, whose action list is empty, yields no sequence, so two headers remain out of
            // three operators.
            Assert.Equal(new[] { "take", "alive" }, sequences.Select(z => z.header.name));
            // Fly has no script in Domain.Actions, so take keeps two of its three listed steps, in
            // file order.
            Assert.Equal(new[] { "WalkTo", "Take" }, sequences[0].steps.Select(z => z.action.name));
            Assert.Equal(new[] { "Joust", "WalkTo" }, sequences[1].steps.Select(z => z.action.name));
            // take(character c, item i): WalkTo(character, entity) takes both; Take(character, item)
            // cannot take an item as its character, and gets a constant as its item.
            Assert.Equal(new object[] { 0, 1 }, sequences[0][0].boundArguments.Select(z => z.binding));
            // -1 is what the reader leaves where it refuses an index; LibraryTests shows that a
            // step holding -1 is not bound.
            Assert.Equal(new object[] { -1, "Sword" }, sequences[0][1].boundArguments.Select(z => z.binding));
            // alive(character c): a knight argument is narrower, and index 5 is out of range.
            Assert.Equal(new object[] { -1 }, sequences[1][0].boundArguments.Select(z => z.binding));
            // WalkTo's first argument is a character, so it takes alive's index 0; only the
            // out-of-range 5 is refused.
            Assert.Equal(new object[] { 0, -1 }, sequences[1][1].boundArguments.Select(z => z.binding));
        }

        [Fact]
        public void ParseRejectsMissingAndNonJsonFiles()
        {
            var text = Path.Combine(Domain.Folder, "bindings.txt");
            File.WriteAllText(text, "{}");
            // none.json has the expected extension but does not exist, so this line isolates the
            // missing-file case.
            Assert.Throws<InvalidOperationException>(() => Parse(Path.Combine(Domain.Folder, "none.json"), out _));
            // bindings.txt does exist, so this is not the missing-file case; the test expects a
            // FormatException for it instead.
            Assert.Throws<FormatException>(() => Parse(text, out _));
        }
    }
}
