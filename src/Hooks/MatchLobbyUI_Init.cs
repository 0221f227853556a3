/*
 * Logs the bots listed in the last match-found message when a matchmade lobby opens, and sets the
 * banner text in Settings to the bot count. GetRank turns a bot's rank number into a league name
 * and division for the log line.
 */
using BetaDwarf.Network.Messaging;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MinionMastersPlusPlus.Hooks {

    public static class MatchLobbyUI_Init {

        /// <summary>
        /// Indexed by the tier from GetRank, best first; index 0 is reached only by rank 0.
        /// </summary>
        private static List<string> RankNames = new List<string>( new string[] {"GrandMaster", "Master", "Diamond", "Platinum", "Gold", "Silver", "Bronze", "Stone", "Wood" } );

        private static String GetRank( int rank ) {
            if ( rank < 0 || rank > 40 ) {
                return String.Format( "Unknown [{0}]", rank );
            }
            // Example: rank 7 gives tier ceil(1.4) = 2, which is 'Diamond', and division ((7-1) %
            // 5) + 1 = 2, so the result is 'Diamond 2 [7]'. Ranks 36 to 40 give tier 8, 'Wood'.
            int tier = (int) Math.Ceiling( rank / 5.0f );
            if ( tier < 0 || tier >= RankNames.Count ) {
                return String.Format( "Unknown [{0}]", rank );
            }
            // Rank 0 gives (-1 % 5) + 1 = 0 in C#, so it prints as 'GrandMaster 0 [0]'.
            int division = ( (rank - 1) % 5 ) + 1;
            return String.Format( "{0} {1} [{2}]", RankNames[ tier ], division, rank );
        }

        [HookAttribute.HookAttribute( "MatchLobbyUI.Init", false )]
        public static bool Init( MatchLobbyUI instMatchLobbyUI ) {
            // Lobbies that are not matchmade are left alone.
            if ( !GameController.IsMatchmadeGame( MatchLobbyUI.NextMatchmadeType ) ) {
                return false;
            }

            MatchFoundMessage lastMatchFoundMessage = MatchmakingSearchGUI.LastMatchFoundMessage;
            if ( lastMatchFoundMessage != null && lastMatchFoundMessage.Bots.Count > 0 ) {
                for ( int i = 0; i < lastMatchFoundMessage.Bots.Count; i++ ) {
                    BotMember botMember = lastMatchFoundMessage.Bots[ i ];
                    if ( botMember != null ) {
                        Debug.Log( String.Format( "Bot {0} Info\nPlayer Id: {1}\nName: {2}\nTeam: {3}\nRank: {4}\nDifficulty Multiplier: {5}",
                            i, botMember.PlayerId, botMember.Name, botMember.TeamIndex, GetRank( botMember.BotRank ), botMember.DifficultyMultiplier ) );
                    }
                }
                
                if ( lastMatchFoundMessage.Bots.Count == 1 ) {
                    Settings.SetBannerText( String.Format( "{0} Bot Detected", lastMatchFoundMessage.Bots.Count ) );
                } else {
                    Settings.SetBannerText( String.Format( "{0} Bots Detected", lastMatchFoundMessage.Bots.Count ) );
                }
            }            
            // Returns false on every path.
            return false;
        }
    }
}
