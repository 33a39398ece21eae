using System.Collections.Generic;
using SoltaRen.Controls;
using SoltaRen.Models;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Controls
{
    /// <summary>Rules the shared controls carry themselves, which the report and search jobs rest on.</summary>
    public class ControlRuleTests
    {
        [Fact]
        public void SuggestionsAreItemsContainingTheUpperCasedText()
        {
            var items = new List<string> { "PC200-8", "PC210", "ZX200", "pc300", null };

            Assert.Equal(new[] { "PC200-8", "PC210" }, TitledAutoCompleteEntry.GetMatchedItems(items, "pc2"));
            Assert.Equal(new[] { "PC200-8", "ZX200" }, TitledAutoCompleteEntry.GetMatchedItems(items, "200"));
            Assert.Empty(TitledAutoCompleteEntry.GetMatchedItems(items, ""));
        }

        [Fact]
        public void PickedSuggestionSendsTheKeyAndTypedInputAddsTheManualFlagOnlyWhenChanged()
        {
            var sent = new List<SuggestResult>();
            var entry = new TitledAutoCompleteEntry { SuggestKey = 0x08, SuggestedCommand = new Command<SuggestResult>(sent.Add) };

            entry.SelectSuggestion("502013");
            entry.CommitInput("502013");
            entry.CommitInput("502014");

            Assert.Equal("502014", entry.Text);
            Assert.Equal(2, sent.Count);
            Assert.Equal((0x08, "502013"), (sent[0].Id, sent[0].Key));
            Assert.Equal((0x08 | 0x200, "502014"), (sent[1].Id, sent[1].Key));
        }
    }
}
