/*
 * Draws an in-game settings window with Unity's immediate-mode GUI and shows or hides it with a
 * configurable key. Start resets the fields. Update handles the toggle key and key rebinding.
 * OnGUI builds the graphics once, then draws the window through Draw each frame while it is
 * visible. Draw writes straight into Settings per tab, saves and loads decks through a
 * pipe-separated text file, clears decks on the profile, and opens links. The selectingMenuKey
 * flag connects Draw's key button to Update's key scan.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using BetaDwarf.Network.Messaging;

namespace MinionMastersPlusPlus.Menu
{
    public class Menu : MonoBehaviour
    {
        private void Start()
        {
            // The window starts at 10x10, and GUILayout.Window grows it to fit its content.
            menuWindow = new Rect(10, 10, 10, 10);
            menuColor = new Color(0.32f, 0.32f, 0.32f, 1);
            menuTexture = null;
            menuStyle = null;
            gfxLoaded = false;
            // Visibility starts from whatever the Show Menu on Load setting holds when Start runs.
            visible = Settings.menuShowMenuOnLoad;
            tab = 0;
            selectingMenuKey = false;
            version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void Update()
        {
            // A stored key value that isn't defined in KeyCode is reset to Home before use, so the
            // cast below always gets a named key.
            if (!Enum.IsDefined(typeof(KeyCode), Settings.menuMenuKey))
            {
                Settings.menuMenuKey = (int)KeyCode.Home;
            }
            // GetKeyDown is true only on the frame the key goes down, so holding the key flips
            // visibility once.
            if (Input.GetKeyDown((KeyCode)Settings.menuMenuKey))
            {
                visible = !visible;
            }

            // While rebinding is armed, every KeyCode is polled each frame in enum value order.
            if(selectingMenuKey)
            {
                // Section up to check the new menu key and prevent default bindings.
                foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKey(key))
                    {
                        // A held left or right mouse button ends the scan for this frame, so the
                        // click that pressed the rebind button isn't taken as the new key.
                        if(key == KeyCode.Mouse0 || key == KeyCode.Mouse1)
                        {
                            break;
                        }
                        // Return exits Update at once, so it can never become the menu key and
                        // rebinding stays armed.
                        if(key == KeyCode.Return)
                        {
                            return;
                        }
                        // There is no break after a match, so if several keys are held, the one
                        // with the highest KeyCode value before any held mouse button is stored.
                        Settings.menuMenuKey = (int)key;
                        selectingMenuKey = false;
                    }
                }
            }
        }

        private void OnGUI()
        {
            // GUI.skin is only usable inside OnGUI, so the graphics are built here, and gfxLoaded
            // limits that to the first call.
            if(!gfxLoaded)
            {
                InitGfx();
            }
            if(!visible)
            {
                return;
            }

            // The size is reset every frame so GUILayout.Window recomputes it from the content and
            // the window can shrink on a smaller tab. The position carries over, including drags.
            menuWindow.width = 10;
            menuWindow.height = 10;
            // 42 is the window ID that Draw receives. The returned rect keeps any drag made this
            // frame.
            menuWindow = GUILayout.Window(42, menuWindow, Draw, "Minion Masters++", menuStyle);
        }

        private void Draw(int windowId)
        {
            GUILayout.Space(5);
            // The tab index follows the array order: 0 Gameplay, 1 Search, 2 Decks, 3 Menu, 4
            // Credits.
            tab = GUILayout.Toolbar(tab, new string[] { "Gameplay", "Search", "Decks", "Menu", "Credits" });
            if (tab == 0)
            {
                GUILayout.BeginVertical(GUI.skin.box);
                // Toggles write to the static Settings fields at once. The Menu tab's Save
                // Settings button calls SaveSettings.
                Settings.playKeepArena = GUILayout.Toggle(Settings.playKeepArena, "Keep Arena");
                Settings.playFixMasterAudio = GUILayout.Toggle(Settings.playFixMasterAudio, "Fix Master Audio");
                Settings.guildShowAllApplicants = GUILayout.Toggle(Settings.guildShowAllApplicants, "Show All Applicants");
                // Turning this on makes the guild list hook write its CSV the next time it builds
                // a non-empty list, and the hook then switches this back off.
                Settings.guildSaveGuildInfo = GUILayout.Toggle(Settings.guildSaveGuildInfo, "Save Guild Contributions (enable before viewing member list)");
                Settings.miscBlockPMs = GUILayout.Toggle(Settings.miscBlockPMs, "Block PMs");
                Settings.miscReduceLogging = GUILayout.Toggle(Settings.miscReduceLogging, "Reduce Logging (requires restart)");
                GUILayout.EndVertical();
            }
            else if (tab == 1)
            {
                GUILayout.BeginVertical(GUI.skin.box);
                Settings.searchEnhancedSearch = GUILayout.Toggle(Settings.searchEnhancedSearch, "Enhanced Search");
                GUILayout.Label(string.Format("Title Similarity Threshold [{0}]:", Settings.searchTitleThreshold), GUILayout.ExpandWidth(false));
                // The slider returns a float from 0 to 24, rounded to the nearest int. For
                // example, 7.6 becomes 8.
                Settings.searchTitleThreshold = Mathf.RoundToInt(GUILayout.HorizontalSlider(Settings.searchTitleThreshold, 0, 24, GUILayout.ExpandWidth(true)));
                GUILayout.Label(string.Format("Tag Similarity Threshold [{0}]:", Settings.searchTagThreshold), GUILayout.ExpandWidth(false));
                Settings.searchTagThreshold = Mathf.RoundToInt(GUILayout.HorizontalSlider(Settings.searchTagThreshold, 0, 24, GUILayout.ExpandWidth(true)));
                GUILayout.EndVertical();
            }
            else if (tab == 2)
            {
                GUILayout.BeginVertical(GUI.skin.box);
                // Writes one line per non-null deck slot that has a name or cards, in the form
                // index|name|hero|cards, overwriting the file. For example, slot 2 named Aggro
                // with no hero and cards 5 and 9 gives 2|Aggro|-1|5,9.
                if (GUILayout.Button("Save Decks"))
                {
                    int saved = 0;
                    StreamWriter writer = new StreamWriter("decks.txt", false);
                    for (int deckIdx = 0; deckIdx < PlayerProfile.Profile._decks.Length; deckIdx++)
                    {
                        if (PlayerProfile.Profile._decks[deckIdx] != null)
                        {
                            string name = PlayerProfile.Profile._decks[deckIdx].Name;
                            // No linked hero is written as -1, which Load maps back to none.
                            int hero = PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex ?? -1;
                            string deck = string.Empty;
                            for (int cardIdx = 0; cardIdx < PlayerProfile.Profile._decks[deckIdx].CardIDs.Count; cardIdx++)
                            {
                                // Each card gets a leading comma, and the first comma is removed
                                // below, so cards 5 and 9 build ",5,9" and then "5,9".
                                deck += string.Format(",{0}", PlayerProfile.Profile._decks[deckIdx].CardIDs[cardIdx]);
                            }
                            if (!deck.IsNullOrEmpty())
                            {
                                deck = deck.Remove(0, 1);
                            }
                            // Slots with neither a name nor cards are skipped, so the slot indices
                            // in the file can have gaps.
                            if (!name.IsNullOrEmpty() || !deck.IsNullOrEmpty())
                            {
                                writer.Write(string.Format("{0}|{1}|{2}|{3}\n", deckIdx, name, hero, deck));
                                saved++;
                            }
                        }
                    }
                    writer.Close();
                    Debug.Log(string.Format("Saved {0} decks", saved));
                }
                if (GUILayout.Button("Load Decks"))
                {
                    // A missing file does nothing, and writes no log line either.
                    if (File.Exists("decks.txt"))
                    {
                        int success = 0;
                        int total = 0;
                        string line;
                        StreamReader reader = new StreamReader("decks.txt");
                        while ((line = reader.ReadLine()) != null)
                        {
                            line = line.Trim();
                            if (!line.IsNullOrEmpty())
                            {
                                string[] splits = line.Split('|');
                                // Blank lines and lines without exactly four '|' fields are
                                // skipped and don't count toward the total.
                                if (splits.Length == 4)
                                {
                                    try
                                    {
                                        // The counter goes up before parsing, so a line that fails
                                        // with a FormatException or OverflowException still counts
                                        // toward the total in "Loaded x/y".
                                        total++;
                                        int deckIdx = int.Parse(splits[0]);
                                        string name = splits[1];
                                        int hero = int.Parse(splits[2]);
                                        List<int> deck = new List<int>();
                                        if (!splits[3].IsNullOrEmpty())
                                        {
                                            string[] cards = splits[3].Split(',');
                                            if (cards.Length > 0)
                                            {
                                                for (int i = 0; i < cards.Length; i++)
                                                {
                                                    // One card ID that fails to parse throws and drops
                                                    // the whole line, not just that card.
                                                    int card = int.Parse(cards[i]);
                                                    // Negative card IDs and those at or beyond the known
                                                    // card count are dropped. Only the first 10 valid cards
                                                    // are kept, so extra IDs are ignored without any message.
                                                    if (card >= 0 && card < CardManager.cards.Length)
                                                    {
                                                        if (deck.Count < 10)
                                                        {
                                                            deck.Add(card);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // An out-of-range slot index still counts in the total but
                                        // changes nothing, so it doesn't add to success.
                                        if (deckIdx >= 0 && deckIdx < PlayerProfile.Profile._decks.Length)
                                        {
                                            // An empty slot gets a new Deck with an empty card
                                            // list before its fields are set.
                                            if (PlayerProfile.Profile._decks[deckIdx] == null)
                                            {
                                                PlayerProfile.Profile._decks[deckIdx] = new Deck();
                                                PlayerProfile.Profile._decks[deckIdx].CardIDs = new List<int>();
                                            }
                                            PlayerProfile.Profile._decks[deckIdx].Name = name;
                                            // A negative hero index (-1 is written for none) and one
                                            // past the known heroes leave the deck with no linked hero.
                                            if (hero < 0)
                                            {
                                                PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex = null;
                                            }
                                            else if (hero >= HeroManager.Heroes.Length)
                                            {
                                                PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex = null;
                                            }
                                            else
                                            {
                                                PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex = hero;
                                            }
                                            // The whole card list is replaced, so a line with an
                                            // empty card field clears that deck's cards.
                                            PlayerProfile.Profile._decks[deckIdx].CardIDs = deck;
                                            success++;
                                        }
                                    }
                                    catch (Exception e) when (e is FormatException || e is OverflowException)
                                    {
                                        // Invalid input line, skip
                                    }
                                }
                            }
                        }
                        reader.Close();
                        Debug.Log(string.Format("Loaded {0}/{1} decks", success, total));
                    }
                }
                GUILayout.Space(10);
                if (GUILayout.Button("Clear Current Deck"))
                {
                    // Only the deck at the selected index is cleared, after bounds and null
                    // checks. The slot stays, with an empty name, no hero and no cards.
                    int deckIdx = CardManager.SelectedDeckIndex;
                    if (deckIdx >= 0 && deckIdx < PlayerProfile.Profile._decks.Length && PlayerProfile.Profile._decks[deckIdx] != null)
                    {
                        PlayerProfile.Profile._decks[deckIdx].Name = string.Empty;
                        PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex = null;
                        PlayerProfile.Profile._decks[deckIdx].CardIDs.Clear();
                        // CallUpdateDeck is called only when a deck was actually cleared.
                        CardManager.CallUpdateDeck();
                    }
                }
                if (GUILayout.Button("Clear All Decks"))
                {
                    for (int deckIdx = 0; deckIdx < PlayerProfile.Profile._decks.Length; deckIdx++)
                    {
                        if (PlayerProfile.Profile._decks[deckIdx] != null)
                        {
                            PlayerProfile.Profile._decks[deckIdx].Name = string.Empty;
                            PlayerProfile.Profile._decks[deckIdx].LinkedHeroIndex = null;
                            PlayerProfile.Profile._decks[deckIdx].CardIDs.Clear();
                        }
                    }
                    // Here CallUpdateDeck runs once after the loop, even when every slot was null.
                    CardManager.CallUpdateDeck();
                }
                GUILayout.EndVertical();
            }
            else if (tab == 3)
            {
                GUILayout.BeginVertical(GUI.skin.box);

                Settings.menuShowMenuOnLoad = GUILayout.Toggle(Settings.menuShowMenuOnLoad, "Show Menu on Load");

                GUILayout.BeginHorizontal();
                // Invalid ID Correction
                if (!Enum.IsDefined(typeof(KeyCode), Settings.menuMenuKey))
                {
                    Settings.menuMenuKey = (int)KeyCode.Home;
                }
                GUILayout.Label("Menu Key: ", GUILayout.ExpandWidth(false));
                // The button only arms rebinding. Update then stores the next key held.
                if (GUILayout.Button(((KeyCode)Settings.menuMenuKey).ToString(), GUILayout.ExpandWidth(false)))
                {
                    if (!selectingMenuKey)
                    {
                        selectingMenuKey = true;
                    }
                }
                GUILayout.EndHorizontal();
                GUILayout.Space(10);

                if (GUILayout.Button("Save Settings"))
                {
                    // This persists the current Settings values, including every toggle and slider
                    // from the other tabs.
                    Settings.SaveSettings();
                }

                GUILayout.EndVertical();
            }
            else if (tab == 4)
            {
                GUILayout.BeginVertical(GUI.skin.box);

                GUILayout.BeginHorizontal();
                // FlexibleSpace on both sides centers each button in its row.
                GUILayout.FlexibleSpace();
                // Buttons drawn with the label style look like plain text but open a link when
                // clicked.
                if (GUILayout.Button("Minion Masters++", GUI.skin.label))
                {
                    Application.OpenURL("https://project.example");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Discord", GUI.skin.label))
                {
                    Application.OpenURL("https://chat.example/invite");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();

                GUILayout.Space(5);

                GUILayout.BeginVertical(GUI.skin.box);
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Ini Parser", GUI.skin.label))
                {
                    Application.OpenURL("https://libraries.example/ini-parser");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Sam Rivers", GUI.skin.label))
                {
                    Application.OpenURL("https://people.example/sam-rivers");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();
                GUILayout.EndVertical();

                GUILayout.Space(5);

                GUILayout.BeginVertical(GUI.skin.box);
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("Universal Unity Hooks", GUI.skin.label))
                {
                    Application.OpenURL("https://libraries.example/universal-unity-hooks");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("ContributorOne", GUI.skin.label))
                {
                    Application.OpenURL("https://people.example/contributor-one");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("ContributorTwo", GUI.skin.label))
                {
                    Application.OpenURL("https://people.example/contributor-two");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                if (GUILayout.Button("ContributorThree", GUI.skin.label))
                {
                    Application.OpenURL("https://people.example/contributor-three");
                }
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.EndVertical();
            }
            // DragWindow with no rect makes the whole window a drag handle. It comes last so the
            // controls above get their clicks first.
            GUI.DragWindow();
        }

        /// <summary>
        /// Each part is built only while still null, and setting gfxLoaded stops later OnGUI calls
        /// from coming back here.
        /// </summary>
        private void InitGfx()
        {
            Debug.Log("MMPP [Menu]: Loading gfx");
            if (menuTexture == null)
            {
                Debug.Log("MMPP [Menu]: Loading menu texture");
                CreateTexture(menuColor, ref menuTexture);
            }
            if(menuStyle == null)
            {
                Debug.Log("MMPP [Menu]: Loading menu style");
                CreateStyle(GUI.skin.window, menuTexture, ref menuStyle);
            }
            Debug.Log("MMPP [Menu]: Gfx loaded");
            gfxLoaded = true;
        }

        private void CreateTexture(Color color, ref Texture2D texture)
        {
            // Four pixels of one color fill a 2x2 texture, which shows as a flat color when
            // stretched as a background.
            Color[] pixels = new Color[4];
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = color;
            }
            texture = new Texture2D(2, 2);
            texture.SetPixels(pixels);
            // Apply uploads the SetPixels changes. Without it, the new pixels aren't shown.
            texture.Apply();
        }

        private void CreateStyle(GUIStyle baseStyle, Texture2D texture, ref GUIStyle style)
        {
            // The base style is copied, so the skin's own window style stays unchanged. The
            // background is set for both the normal and the on state.
            style = new GUIStyle(baseStyle);
            style.normal.background = texture;
            style.onNormal.background = texture;
        }

        /// <summary>
        /// Its position persists between frames, while OnGUI resets the size each frame.
        /// </summary>
        private Rect menuWindow;

        /// <summary>
        /// Set in Start and read once, when the texture is first built.
        /// </summary>
        public Color menuColor;

        public Texture2D menuTexture;

        public GUIStyle menuStyle;

        /// <summary>
        /// Guards InitGfx so the texture and style are built only once.
        /// </summary>
        private bool gfxLoaded;

        private bool visible;
        private int tab;
        /// <summary>
        /// Set by the key button in Draw and cleared by Update once a new key is stored.
        /// </summary>
        private bool selectingMenuKey;
        private string version;
    }
}
