using MinionMastersPlusPlus.Ini;
using System;
using UnityEngine;

namespace MinionMastersPlusPlus
{
    /// <summary>
    /// The mod's settings. Each stored field is named section + key and kept in mmpp.ini under
    /// that section and key, so playKeepArena is [Play] KeepArena.
    /// </summary>
    public static class Settings
    {
        public static bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Loads mmpp.ini (a new file gets the defaults), applies Reduce Logging and creates the
        /// menu.
        /// </summary>
        public static void Initialize()
        {
            Debug.Log("MMPP [Settings]: Loading settings");
            iniManager = new IniManager();
            if (iniManager.LoadIni())
            {
                LoadKey("Play", "KeepArena", ref playKeepArena);
                LoadKey("Play", "FixMasterAudio", ref playFixMasterAudio);
                LoadKey("Play", "FixDionaTraps", ref playFixDionaTraps);
                LoadKey("Guild", "ShowAllApplicants", ref guildShowAllApplicants);
                LoadKey("Guild", "SaveGuildInfo", ref guildSaveGuildInfo);
                LoadKey("Misc", "BlockPMs", ref miscBlockPMs);
                LoadKey("Misc", "ReduceLogging", ref miscReduceLogging);
                LoadKey("Search", "EnhancedSearch", ref searchEnhancedSearch);
                LoadKey("Search", "TitleThreshold", ref searchTitleThreshold);
                LoadKey("Search", "TagThreshold", ref searchTagThreshold);
                LoadKey("Menu", "ShowMenuOnLoad", ref menuShowMenuOnLoad);
                LoadKey("Menu", "MenuKey", ref menuMenuKey);
            }
            else
            {
                Debug.Log("MMPP [Settings]: Saving default settings");
                SaveSettings();
            }
            // Read here only, so a change in the menu takes effect on the next start.
            if (miscReduceLogging)
            {
                Debug.unityLogger.filterLogType = LogType.Warning;
            }
            Debug.Log("MMPP [Settings]: Creating menu");
            GameObject menuObject = new GameObject("MMPP Menu");
            menuObject.AddComponent<Menu.Menu>();
            UnityEngine.Object.DontDestroyOnLoad(menuObject);
            loaded = true;
        }

        public static void SaveSettings()
        {
            iniManager.SaveKey("Play", "KeepArena", playKeepArena);
            iniManager.SaveKey("Play", "FixMasterAudio", playFixMasterAudio);
            iniManager.SaveKey("Play", "FixDionaTraps", playFixDionaTraps);
            iniManager.SaveKey("Guild", "ShowAllApplicants", guildShowAllApplicants);
            iniManager.SaveKey("Guild", "SaveGuildInfo", guildSaveGuildInfo);
            iniManager.SaveKey("Misc", "BlockPMs", miscBlockPMs);
            iniManager.SaveKey("Misc", "ReduceLogging", miscReduceLogging);
            iniManager.SaveKey("Search", "EnhancedSearch", searchEnhancedSearch);
            iniManager.SaveKey("Search", "TitleThreshold", searchTitleThreshold);
            iniManager.SaveKey("Search", "TagThreshold", searchTagThreshold);
            iniManager.SaveKey("Menu", "ShowMenuOnLoad", menuShowMenuOnLoad);
            iniManager.SaveKey("Menu", "MenuKey", menuMenuKey);
            iniManager.SaveIni();
        }

        /// <summary>
        /// Sets the version banner's text and shows it at once. An empty text brings back the
        /// default banner.
        /// </summary>
        public static void SetBannerText(string text)
        {
            bannerText = text;
            VersionBanner banner = UnityEngine.Object.FindObjectOfType<VersionBanner>();
            if (banner != null)
            {
                banner.OnLanguageChanged();
            }
        }

        /// <summary>
        /// A value that does not convert is logged, and the field keeps its default.
        /// </summary>
        private static void LoadKey<T>(string section, string key, ref T field)
        {
            try
            {
                iniManager.LoadKey(section, key, ref field);
            }
            catch (Exception e)
            {
                Debug.Log(string.Format("MMPP [Settings]: Unable to load {0} {1}: {2}", section, key, e.Message));
            }
        }

        public static bool playKeepArena = false;
        public static bool playFixMasterAudio = false;
        public static bool playFixDionaTraps = false;
        public static bool guildShowAllApplicants = false;
        public static bool guildSaveGuildInfo = false;
        public static bool miscBlockPMs = false;
        public static bool miscReduceLogging = false;
        public static bool searchEnhancedSearch = true;
        public static int searchTitleThreshold = 3;
        public static int searchTagThreshold = 3;
        public static bool menuShowMenuOnLoad = true;
        public static int menuMenuKey = (int)KeyCode.Home;

        public static string bannerText = string.Empty;
        public static bool changeText = false;

        private static bool loaded = false;
        private static IniManager iniManager;
    }
}
