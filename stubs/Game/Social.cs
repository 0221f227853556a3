// Stand-in for the game's chat, Discord and platform presence, guild and profile network
// classes: only what the mod uses, with the game's own plain behaviour. Not the mod.
using BetaDwarf.Network.Messaging.GuildValues;
using Discord;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Discord
{
    public struct Activity
    {
        public string State, Details;
        public ActivityAssets Assets;
        public ActivityParty Party;
    }

    public struct ActivityAssets
    {
        public string LargeImage, LargeText, SmallImage, SmallText;
    }

    public struct ActivityParty
    {
        public PartySize Size;
    }

    public struct PartySize
    {
        public int CurrentSize, MaxSize;
    }
}

namespace BetaDwarf.Network.Messaging.GuildValues
{
    public enum GuildMemberStatus { Applicant, Inactive, Member, Officer, Leader }

    public class PlatformUserInfo
    {
        public string Name;
    }

    public class GuildMember
    {
        public PlatformUserInfo PlatformUserInfo = new PlatformUserInfo();
        public GuildMemberStatus Status;
        public int ProfileLevel, CurrentGuildCacheContribution, GuildPassTotalGloryContribution, GuildPassTotalGloryContributionAllSeason;
        public DateTime LastLoginDate;
    }

    public class GuildInfo
    {
        public string Name;
    }

    public class Guild
    {
        public GuildInfo GuildInfo = new GuildInfo();
        public object GuildPassState;
    }
}

public class IRCChat
{
    public enum MessageTypes { Channel, PrivateMessage }
}

public class ChatVisuals
{
    public struct chatlogEntry
    {
        public IRCChat.MessageTypes messageType;
        public string message;
    }

    private static readonly Hook<ChatVisuals, chatlogEntry> processChatLogEntryHook = Injected.Find<Hook<ChatVisuals, chatlogEntry>>("ChatVisuals.ProcessChatLogEntry");

    public List<string> ChatLog = new List<string>();

    public void ProcessChatLogEntry(chatlogEntry entry)
    {
        if (processChatLogEntryHook != null && processChatLogEntryHook(this, ref entry))
        {
            return;
        }
        ChatLog.Add(entry.messageType + ": " + entry.message);
    }
}

public class PlatformFriends
{
    public string RichPresence;
    public int Priority;

    public void SetRichPresence(string status, int priority)
    {
        RichPresence = status;
        Priority = priority;
    }
}

public class PlatformHandler
{
    public static PlatformHandler PlatformInstance = new PlatformHandler();
    public PlatformFriends Friends = new PlatformFriends();
}

public class DiscordHandler
{
    private static readonly Hook<DiscordHandler> updateActivityHook = Injected.Find<Hook<DiscordHandler>>("DiscordHandler.UpdateActivity");

    private Activity _activity = new Activity { Details = "Main Menu" };

    /// <summary>The last activity sent to Discord.</summary>
    public Activity LastSent;

    public void UpdateActivity()
    {
        if (updateActivityHook != null && updateActivityHook(this))
        {
            return;
        }
        LastSent = _activity;
    }
}

public static class GuildManager
{
    public static GuildMemberStatus MyGuildMemberStatus;
    public static Guild CurrentGuild;
    public static bool GuildBattleToggled;
}

public class GuildMembersView
{
    private static readonly HookResult<GuildMembersView, IEnumerable<GuildMember>> itemsHook = Injected.Find<HookResult<GuildMembersView, IEnumerable<GuildMember>>>("GuildMembersView.get_Items");

    public GuildMembersView(List<GuildMember> members, List<GuildMember> applicants)
    {
        _members = members;
        _applicants = applicants;
    }

    private List<GuildMember> _members;
    private List<GuildMember> _applicants;

    public IEnumerable<GuildMember> Items
    {
        get
        {
            IEnumerable<GuildMember> result;
            if (itemsHook != null && itemsHook(this, out result))
            {
                return result;
            }
            return ApplySorting(_members);
        }
    }

    /// <summary>A new list, highest status first, then by name.</summary>
    public List<GuildMember> ApplySorting(List<GuildMember> members)
    {
        return members.OrderByDescending(member => member.Status).ThenBy(member => member.PlatformUserInfo.Name).ToList();
    }
}

public class ProfileNetworkHandler
{
    private static readonly Hook<ProfileNetworkHandler> updateHook = Injected.Find<Hook<ProfileNetworkHandler>>("ProfileNetworkHandler.Update");

    public static bool LoggedInAndReady;

    public void Update()
    {
        if (updateHook != null && updateHook(this))
        {
            return;
        }
    }
}
