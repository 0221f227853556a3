/*
 * Hooks the Discord activity update so it posts a random status and a made-up party count. Each
 * call first sets the platform rich presence to one entry from a fixed status list. It then reads
 * the handler's private activity by reflection, overwrites its assets, details, state and party
 * size, and writes it back. The static rng and priority are shared across all calls, and the hook
 * always returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Discord;

namespace MinionMastersPlusPlus.Hooks
{
    public static class DiscordHandler_UpdateActivity
    {
        /// <summary>
        /// A single shared Random, so calls made in quick succession draw from one sequence instead
        /// of each creating a new generator.
        /// </summary>
        private static Random rng = new Random();
        /// <summary>
        /// Passed to SetRichPresence and incremented after each use, so successive calls send 42,
        /// 43, 44 and so on.
        /// </summary>
        private static int priority = 42;
        private static List<string> status = new List<string> { "Resurrecting Scrats",
                                                                "Worshipping RNG",
                                                                "Spinning Commons",
                                                                "Floating Mana",
                                                                "200 IQ Plays",
                                                                "Summoning Chad Soulstealer",
                                                                "Drafting with Volco",
                                                                "Combusting Blood Imps",
                                                                "Taming the Wild Cards",
                                                                "Installing AIM Bot"};

        [HookAttribute.Hook("DiscordHandler.UpdateActivity")]
        public static bool UpdateActivity(DiscordHandler instDiscordHandler)
        {
            UpdateInfo(instDiscordHandler);
            return false;
        }

        /// <summary>
        /// Updates both the Discord and platform rich presence.
        /// </summary>
        private static void UpdateInfo(DiscordHandler instDiscordHandler)
        {
            // Next(0, Count) has an exclusive upper bound, so every index from 0 to Count - 1 can
            // be picked.
            PlatformHandler.PlatformInstance.Friends.SetRichPresence(status[rng.Next(0, status.Count)], priority++);
            FieldInfo fieldInfo = typeof(DiscordHandler).GetField("_activity", BindingFlags.NonPublic | BindingFlags.Instance);
            // The value is cast out of the boxed field. If Activity is a struct, the edits below
            // only reach the handler through the SetValue call at the end.
            Activity activity = (Activity)fieldInfo.GetValue(instDiscordHandler);
            activity.Assets = new ActivityAssets
            {
                SmallImage = string.Empty,
                SmallText = string.Empty,
                LargeImage = "richpressencelogo",
                LargeText = "Minion Masters Battle Royale"
            };
            // The upper bound is exclusive, so the shown count ranges from 1 to 97 out of a max of
            // 100.
            activity.Party.Size.CurrentSize = rng.Next(1, 98);
            activity.Party.Size.MaxSize = 100;
            activity.Details = "Battle Royale";
            activity.State = "Players Left";
            fieldInfo.SetValue(instDiscordHandler, activity);
        }
    }
}
