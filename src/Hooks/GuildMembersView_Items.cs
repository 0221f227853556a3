/*
 * Builds the member list for the guild view, with optional CSV export and applicant handling. The
 * private member and applicant lists are read by reflection, and members are sorted by the view's
 * own ApplySorting. When the save option is on and the sorted list isn't empty, one CSV row per
 * non-applicant member goes to a file named after the guild. Applicants are then put in front,
 * either all of them or only the first. The method returns false with a null result when settings
 * aren't loaded or the local member status is Inactive or lower.
 */
using BetaDwarf.Network.Messaging.GuildValues;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MinionMastersPlusPlus.Hooks
{
    public static class GuildMembersView_Items
    {
        [HookAttribute.Hook("GuildMembersView.get_Items")]
        public static bool get_Items(GuildMembersView instGuildMembersView, out IEnumerable<GuildMember> result)
        {
            // Sanitize
            if (!Settings.IsLoaded())
            {
                result = null;
                return false;
            }
            if (GuildManager.MyGuildMemberStatus <= GuildMemberStatus.Inactive)
            {
                result = null;
                return false;
            }
            // Setup
            List<GuildMember> members = (List<GuildMember>)typeof(GuildMembersView).GetField("_members", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instGuildMembersView);
            List<GuildMember> applicants = (List<GuildMember>)typeof(GuildMembersView).GetField("_applicants", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instGuildMembersView);
            // finalList is whatever ApplySorting returns, and the applicant inserts below change
            // that list.
            List<GuildMember> finalList = instGuildMembersView.ApplySorting(members);
            // Save to file stuff
            if (Settings.guildSaveGuildInfo)
            {
                if (finalList.Count > 0)
                {
                    // The option is switched off before writing, so the file is written once per
                    // time it is enabled, not on every refresh. It is switched off even when there
                    // is no current guild.
                    Settings.guildSaveGuildInfo = false;
                    if (GuildManager.CurrentGuild != null)
                    {
                        // The file is created in the working directory and overwritten, since
                        // append is false.
                        System.IO.StreamWriter writer = new System.IO.StreamWriter(string.Format("{0}.csv", ToFileName(GuildManager.CurrentGuild.GuildInfo.Name)), false);
                        writer.WriteLine("Name,Level,Membership,Last On,Cycle Glory,Total Glory (Exclusive),Total Glory (Inclusive),Season Glory");
                        for (int i = 0; i < finalList.Count; i++)
                        {
                            GuildMember member = finalList[i];
                            if (member != null && member.Status != GuildMemberStatus.Applicant)
                            {
                                // Jam the contributions together
                                string name = member.PlatformUserInfo.Name.Replace(",", "");
                                string level = member.ProfileLevel.ToString();
                                string status = member.Status.ToString();
                                string last = string.Empty;
                                string gcache = member.CurrentGuildCacheContribution.ToString();
                                string gpass = member.GuildPassTotalGloryContribution.ToString();
                                // The inclusive total is cache plus pass glory. For example, 120
                                // and 300 give 420.
                                string gcont = (member.CurrentGuildCacheContribution + member.GuildPassTotalGloryContribution).ToString();
                                string gseas = member.GuildPassTotalGloryContributionAllSeason.ToString();
                                // Time since last login is bucketed by total days. For example,
                                // 0.5 falls under a day, 3 under a week, 20 under a month, and 45
                                // under more than a month.
                                TimeSpan diff = DateTime.UtcNow - member.LastLoginDate;
                                if (diff.TotalDays < 1)
                                {
                                    last = "Less than a day ago";
                                }
                                else if (diff.TotalDays < 7)
                                {
                                    last = "Less than a week ago";
                                }
                                else if (diff.TotalDays < 30)
                                {
                                    last = "Less than a month ago";
                                }
                                else
                                {
                                    last = "More than a month ago";
                                }
                                writer.WriteLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", name, level, status, last, gcache, gpass, gcont, gseas));
                            }
                        }
                        writer.Close();
                    }
                }
            }
            // Add applicants
            if (Settings.guildShowAllApplicants)
            {
                for (int i = 0; i < applicants.Count; i++)
                {
                    // Inserting each applicant at index 0 reverses their order: applicants A, B, C
                    // end up as C, B, A, ahead of the members.
                    finalList.Insert(0, applicants[i]);
                }
            }
            else
            {
                if (applicants.Count > 0)
                {
                    // With the option off, only the first applicant is shown.
                    finalList.Insert(0, applicants.First());
                }
            }
            // Save
            result = finalList;
            return true;
        }

        /// <summary>
        /// Swaps every character listed by GetInvalidFileNameChars, plus both slash kinds, for '_'.
        /// On a platform where ':' is invalid, "A/B:C" becomes "A_B_C".
        /// </summary>
        private static string ToFileName(string name)
        {
            // Null or empty names return an empty string instead of failing on ToCharArray.
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }
            char[] invalid = System.IO.Path.GetInvalidFileNameChars();
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0 || chars[i] == '/' || chars[i] == '\\')
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }
    }
}
