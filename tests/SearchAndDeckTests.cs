/*
 * Checks the mod's deck builder search and its deck file buttons. Search puts a query into the
 * search field and returns the matching card ids, comma-joined; with no filter the ids are 0 to 9,
 * 207 and 208. The deck tests spend one frame on each click, because the host clears the click
 * after every frame. They then read the profile's decks, decks.txt or the log.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class SearchAndDeckTests : GameTest
{
    [Fact]
    public void EnhancedSearchFiltersTheDeckBuilderByTerms()
    {
        Start();

        // Comma-separated terms narrow together: cost<=3 with rare=1 keeps 8 and 207.
        Assert.Equal("8,207", Search("cost<=3, rare=1"));
    }

    /// <summary>
    /// In these cases, =&lt; and =&gt; read as &lt;= and &gt;=. A term with an empty key or value,
    /// or with an unknown key such as colour, filters nothing. A second cost term leaves the result
    /// of cost=2 as it was.
    /// </summary>
    [Theory]
    [InlineData("cost=2", "0,8,207")]
    [InlineData("cost<2", "5")]
    [InlineData("cost<=2", "0,5,8,207")]
    [InlineData("cost=<2", "0,5,8,207")]
    [InlineData("cost>6", "7")]
    [InlineData("cost>=6", "1,7")]
    [InlineData("cost=>6", "1,7")]
    [InlineData("cost=2, cost=8", "0,8,207")]
    [InlineData("colour=red", "0,1,2,3,4,5,6,7,8,9,207,208")]
    [InlineData("cost=, =3", "0,1,2,3,4,5,6,7,8,9,207,208")]
    [InlineData("tier=g", "3,5")]
    [InlineData("rarity=l", "5,7")]
    [InlineData("random=f", "3")]
    [InlineData("guild=y", "5,7")]
    [InlineData("owned=n", "2,6,8,208")]
    [InlineData("tag=flying, type=unit", "3,7")]
    [InlineData("season=2", "6,7,8,9,207,208")]
    [InlineData("season<2", "0,1,2,3,4,5")]
    [InlineData("season<=1", "0,1,2,3,4,5")]
    [InlineData("season>1", "6,7,8,9,207,208")]
    [InlineData("season>=1", "0,1,2,3,4,5,6,7,8,9,207,208")]
    [InlineData("!trap", "207,208")]
    [InlineData("", "0,1,2,3,4,5,6,7,8,9,207,208")]
    public void SearchTerms(string text, string cards)
    {
        Start();

        Assert.Equal(cards, Search(text));
    }

    [Fact]
    public void SearchOptionOffLeavesTheGameSearch()
    {
        // With the option off, the game's own search applies: cost=2 matches nothing and imp
        // matches card 0.
        Start("[Search]\nEnhancedSearch = False\n");

        Assert.Equal(string.Empty, Search("cost=2"));
        Assert.Equal("0", Search("imp"));
    }

    [Fact]
    public void RngTermPicksAtMostTenDistinctMatches()
    {
        Start();

        // rng=1 yields exactly ten different ids. Only 2, 5 and 9 are spells, so fewer than ten
        // come back, in any order.
        List<string> picked = Search("rng=1").Split(',').ToList();
        Assert.Equal(10, picked.Distinct().Count());
        Assert.Equal(10, picked.Count);
        Assert.Equal(new[] { "2", "5", "9" }, Search("rng=1, type=spell").Split(',').OrderBy(card => card));
    }

    [Fact]
    public void SaveDecksWritesEachUsedSlot()
    {
        Start();
        Frame("Decks");
        Frame("Save Decks");

        // The file gets one line per used slot, as slot|name|linked hero|card ids.
        Assert.Equal("0|Aggro|0|0,2,5\n1|Control|2|1,3,4,9\n", File.ReadAllText("decks.txt"));
    }

    [Fact]
    public void LoadDecksFillsTheSlots()
    {
        Start();
        File.WriteAllText("decks.txt", "4|Fliers|1|3,7\n");
        Frame("Decks");
        Frame("Load Decks");

        Deck deck = PlayerProfile.Profile._decks[4];
        Assert.Equal("Fliers", deck.Name);
        Assert.Equal(1, deck.LinkedHeroIndex);
        Assert.Equal(new[] { 3, 7 }, deck.CardIDs);
    }

    [Fact]
    public void LoadDecksSkipsBadLinesAndCardsAndLimitsDecksToTenCards()
    {
        Start();
        File.WriteAllText("decks.txt", "0|Good|1|0,2,999,-4,5\nx|Bad number|0|1\n99999999999|Too big|0|1\n1|Three fields\n2|Many|-1|0,1,2,3,4,5,6,7,8,9,207\n3|Far hero|3|4\n4|Negative hero|-2|6\n9|Out of range|0|1\n");
        Frame("Decks");
        Frame("Load Decks");

        Deck[] decks = PlayerProfile.Profile._decks;
        Assert.Equal(new[] { 0, 2, 5 }, decks[0].CardIDs);
        Assert.Equal("Control", decks[1].Name);
        Assert.Equal(Enumerable.Range(0, 10), decks[2].CardIDs);
        Assert.Null(decks[2].LinkedHeroIndex);
        Assert.Null(decks[3].LinkedHeroIndex);
        Assert.Equal(new[] { 4 }, decks[3].CardIDs);
        Assert.Null(decks[4].LinkedHeroIndex);
        Assert.Contains("Loaded 4/7 decks", Log.ToString());
    }

    [Fact]
    public void ClearDecksEmptiesTheSelectedSlotOrAllAndUpdatesTheView()
    {
        Start();
        int updates = 0;
        CardManager.DeckUpdated += () => updates++;
        // With slot 1 selected, Clear Current Deck empties only that slot's name and cards.
        CardManager.SelectedDeckIndex = 1;
        Frame("Decks");
        Frame("Clear Current Deck");

        Assert.Empty(PlayerProfile.Profile._decks[1].CardIDs);
        Assert.Equal(string.Empty, PlayerProfile.Profile._decks[1].Name);
        Assert.Equal("Aggro", PlayerProfile.Profile._decks[0].Name);
        Assert.Equal(1, updates);

        // Clear All Decks also clears slot 0's cards and hero, yet raises DeckUpdated only once
        // more.
        Frame("Clear All Decks");
        Assert.Empty(PlayerProfile.Profile._decks[0].CardIDs);
        Assert.Null(PlayerProfile.Profile._decks[0].LinkedHeroIndex);
        Assert.Equal(2, updates);
    }
}
