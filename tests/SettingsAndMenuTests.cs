/*
 * Tests the mod's settings file and in-game menu through the GameTest harness. Start launches the
 * mod, optionally with ini text, and Frame runs one frame, optionally clicking a labelled control
 * or holding a key, then returns the drawn screen text. Settings are static fields, so each check
 * reads them straight after the frames that should change them. Starting again within a test
 * reloads from whatever mmpp.ini holds at that point.
 */
using MinionMastersPlusPlus;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsAndMenuTests : GameTest
{
    [Fact]
    public void StartInANewFolderWritesTheDefaultsAndShowsTheMenu()
    {
        Start();

        string ini = File.ReadAllText("mmpp.ini");
        Assert.Contains("KeepArena = False", ini);
        Assert.Contains("EnhancedSearch = True", ini);
        Assert.Contains("TitleThreshold = 3", ini);
        Assert.Contains("MenuKey = 278", ini);
        Assert.StartsWith("== Minion Masters++ ==", Host.Screen);
    }

    [Fact]
    public void StartReadsStoredValuesAndKeepsDefaultsForMissingOrBadOnes()
    {
        // TitleThreshold is not a number, so it should log a load error and keep its default of 3.
        // The missing EnhancedSearch keeps its default of true.
        Start("[Play]\nKeepArena = True\n[Search]\nTitleThreshold = abc\nTagThreshold = 7\n");

        Assert.True(Settings.playKeepArena);
        Assert.Equal(7, Settings.searchTagThreshold);
        Assert.Equal(3, Settings.searchTitleThreshold);
        Assert.Contains("MMPP [Settings]: Unable to load Search TitleThreshold", Log.ToString());
        Assert.True(Settings.searchEnhancedSearch);
        Assert.True(Settings.IsLoaded());
    }

    [Fact]
    public void MenuKeyHidesAndShowsTheWindowWithItsFiveTabs()
    {
        Start();
        Assert.Contains("*Gameplay* Search Decks Menu Credits", Host.Screen);

        // Each press of the menu key flips visibility: the first press hides the window, and the
        // second brings it back on the Gameplay tab.
        Assert.Equal(string.Empty, Frame(key: KeyCode.Home));
        Assert.Contains("[ ] Keep Arena", Frame(key: KeyCode.Home));

        Start("[Menu]\nShowMenuOnLoad = False\n");
        Assert.Equal(string.Empty, Host.Screen);
    }

    [Fact]
    public void MenuKeyButtonTakesTheNextKeyHeld()
    {
        Start();
        // Clicking the button labelled with the current key makes the menu wait, and the key held
        // on the next frame becomes the new menu key.
        Frame("Menu");
        Frame("Home");
        Assert.Contains("[F2]", Frame(key: KeyCode.F2));

        Assert.Equal((int)KeyCode.F2, Settings.menuMenuKey);
        // After rebinding, Home no longer hides the window, but F2 does.
        Assert.NotEqual(string.Empty, Frame(key: KeyCode.Home));
        Assert.Equal(string.Empty, Frame(key: KeyCode.F2));
    }

    [Fact]
    public void MenuKeyIgnoresMouseButtonsAndReturnAndFixesAnUndefinedKey()
    {
        // MenuKey 5 is expected to be replaced by the Home default.
        Start("[Menu]\nMenuKey = 5\n");
        Assert.Equal((int)KeyCode.Home, Settings.menuMenuKey);

        Frame("Menu");
        Frame("Home");
        // While the menu waits for a key, mouse buttons and Return must not be bound.
        Frame(key: KeyCode.Mouse0);
        Frame(key: KeyCode.Mouse1);
        Frame(key: KeyCode.Return);
        Assert.Equal((int)KeyCode.Home, Settings.menuMenuKey);
        Frame(key: KeyCode.A);
        Assert.Equal((int)KeyCode.A, Settings.menuMenuKey);
    }

    [Fact]
    public void GameplayAndSearchControlsSetTheSettings()
    {
        Start();
        Frame("Keep Arena");
        Frame("Block PMs");
        Frame("Search");
        Frame("Enhanced Search");
        Host.SlideLabel = "Title";
        Host.SlideValue = 10.4f;
        Frame();
        Host.SlideLabel = "Tag";
        Host.SlideValue = 30;
        Frame();

        Assert.True(Settings.playKeepArena);
        Assert.True(Settings.miscBlockPMs);
        Assert.False(Settings.searchEnhancedSearch);
        // A slider value of 10.4 is stored as the whole number 10.
        Assert.Equal(10, Settings.searchTitleThreshold);
        // A slider value of 30 is stored as 24, so the test expects the Tag threshold to be capped
        // at 24.
        Assert.Equal(24, Settings.searchTagThreshold);
    }

    [Fact]
    public void SavedSettingsAreReadBackByTheNextStart()
    {
        Start();
        Frame("Fix Master Audio");
        Frame("Menu");
        Frame("Show Menu on Load");
        Frame("Save Settings");

        Start();
        Assert.True(Settings.playFixMasterAudio);
        Assert.False(Settings.menuShowMenuOnLoad);
        Assert.Equal(string.Empty, Host.Screen);
    }

    [Fact]
    public void CreditsButtonsOpenTheirUrls()
    {
        Start();
        Frame("Credits");
        Frame("Discord");

        Assert.Contains("Opening https://chat.example/invite", Log.ToString());
    }

    [Fact]
    public void ReduceLoggingStopsPlainLogLinesAfterARestart()
    {
        Start();
        Frame("Reduce Logging (requires restart)");
        Frame("Menu");
        Frame("Save Settings");
        Frame("Decks");
        Frame("Save Decks");
        Assert.Contains("Saved 2 decks", Log.ToString());

        Start();
        // Clearing the log after the restart leaves only output from the deck save, which reduced
        // logging should silence.
        Log.GetStringBuilder().Clear();
        Frame("Decks");
        Frame("Save Decks");
        Assert.Equal(string.Empty, Log.ToString());
    }
}
