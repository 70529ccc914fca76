using System.Collections.Generic;
using GarbeRa.Services;
using GarbeRa.Services.Core;
using GarbeRa.UI.Utils;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>The UI's own language service and one rule of FunctionUtils that the imports rest on.</summary>
    public class LanguageAndRulesTests
    {
        [Fact]
        public void GetMessage_FillsAResourceMessage_AndFallsBackForAnUnknownKey()
        {
            TestServices.EnsureRegistered();
            var languageService = ServiceProvider.GetService<ILanguageService>();

            Assert.Equal("020016-002 Sales", languageService.GetMessage("020016-002", new List<string> { "Sales" }));
            // An unknown key gives back 001005-999, not the key itself.
            Assert.Equal("001005-999", languageService.GetMessage("no-such-key", new List<string>()));
        }

        [Fact]
        public void FieldNames_AreCutTo64_EmptyOnesNamed_AndDuplicatesNumberedPastTakenNames()
        {
            var names = new List<string> { "a", "", "a", "a1", new string('x', 70), new string('x', 64) };

            var result = FunctionUtils.CuttingTo64CharacterAndRenameDuplicatedInList(names);

            // The empty name becomes Column2, after its 1-based position. The third name becomes
            // a2 because a1 is already taken. The 70-character name is cut to 64 and then collides
            // with the 64-character one. That one is cut to 63 and numbered, so it stays at 64.
            Assert.Equal(new[] { "a", "Column2", "a2", "a1", new string('x', 64), new string('x', 63) + "1" }, result);
        }
    }
}
