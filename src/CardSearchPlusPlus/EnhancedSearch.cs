/*
 * Parses a card search string and then tests cards against it, in two steps that must run in that
 * order. Setup reads the string and fills this instance's state, then IsCardIncluded is called
 * once per card index to decide whether that card stays in the list. A string starting with '!' is
 * handed unchanged to the deckbuilding view's own text search. Any other string is a
 * comma-separated list of key-operator-value terms, each stored under one CompareType, and a card
 * is kept only when every stored term accepts it. The per-field helpers read a term as a number, a
 * yes/no flag, a fuzzy text match or a season lookup, and share IntCompare and
 * LevenshteinDistance.
 */
using BetaDwarf.Localization;
using MinionMastersPlusPlus.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MinionMastersPlusPlus.CardSearchPlusPlus {
    public class EnhancedSearch {

        /// <summary>
        /// The field a search term filters on. Each key word in Setup maps to one of these. Default
        /// takes any unrecognised key, and RNG only sets Setup's random flag. IsCardIncluded has no
        /// case for either, so they never reject a card.
        /// </summary>
        private enum CompareType {
            Default,
            Title,
            Description,
            Faction,
            Tags,
            Mana,
            Tier,
            Star,
            Rarity,
            Type,
            Random,
            Guild,
            Owned,
            Amount,
            Minions,
            Index,
            Season,
            RNG
        }
        /// <summary>
        /// The operator of a term. The values are in the same order as CompareOperators because
        /// Setup casts the list index straight to this enum, so reordering only one of them changes
        /// what every operator means. The Reverse members stand for the '=&lt;' and '=&gt;'
        /// spellings and behave like their plain forms.
        /// </summary>
        private enum CompareOperatorsEnum {
            LessThanEqual,
            LessThanEqualReverse,
            GreaterThanEqual,
            GreaterThanEqualReverse,
            LessThan,
            GreaterThan,
            Equals
        }

        /// <summary>
        /// Parsed terms keyed by field, so there is at most one term per field. Each value pairs
        /// the operator with the trimmed, lowercased right-hand text.
        /// </summary>
        private Dictionary<CompareType, Pair<CompareOperatorsEnum, string>> searchTerms;        
        /// <summary>
        /// Setup tries these in this order. The two-character operators come before '&lt;', '&gt;'
        /// and '=', so 'mana&lt;=3' is read as less-or-equal and does not match '&lt;' with '=3'
        /// left as the value.
        /// </summary>
        private List<string> CompareOperators = new List<string>() {
            "<=", "=<",
            ">=", "=>",
            "<", ">", "="
        };
        /// <summary>
        /// True when the last string began with '!'. In that case IsCardIncluded uses
        /// defaultSearchString and ignores searchTerms.
        /// </summary>
        private bool defaultSearch;
        private string defaultSearchString;

        public EnhancedSearch() {

        }

        /// <summary>
        /// Parses Search into this instance's state. It returns true only for the '!' form, and
        /// false both for empty input and for any term list. The ref random flag is only ever set
        /// to true here, when an 'rng' term is present; otherwise the caller's value is left as it
        /// was.
        /// </summary>
        public bool Setup( string Search, ref bool random ) {            
            if ( Search.IsNullOrEmpty() ) {
                return false;
            }            

            // This is checked before trimming, so a leading space sends a '!' string down the
            // term-list path.
            defaultSearch = Search.First() == '!';
            if ( defaultSearch ) {                
                defaultSearchString = Search.Substring( 1 ).ToLower();
                return true;
            } else {
                Search = Search.Trim();
                // Example: 'mana<=3, faction=order' gives the segments 'mana<=3' and '
                // faction=order', and each is parsed on its own below.
                string[] split = Search.Split( new char[] { ',' } );
                searchTerms = new Dictionary<CompareType, Pair<CompareOperatorsEnum, string>>();

                for ( int i = 0; i < split.Length; i++ ) {
                    // The first operator in list order that the segment contains decides the term.
                    // Every path inside ends with break, so at most one term is taken from a
                    // segment.
                    for ( int j = 0; j < CompareOperators.Count; j++ ) {
                        if ( split[i].Contains( CompareOperators[j] ) ) {
                            // None of the operator characters is special in a regex, so this
                            // splits on the literal text. A segment containing the operator twice
                            // yields three parts, and only the first two are used.
                            string[] innerSplit = Regex.Split( split[i], CompareOperators[j] );
                            // A segment with nothing on one side, such as 'mana<=', is dropped
                            // without trying the remaining operators.
                            if ( innerSplit[0].Trim().IsNullOrEmpty() || innerSplit[1].Trim().IsNullOrEmpty() ) {
                                break;
                            }                            

                            for ( int k = 0; k < innerSplit.Length; k++ ) {
                                innerSplit[k] = innerSplit[k].Trim().ToLower();
                            }
                            
                            CompareType compareTerm;
                            // Key and value are now trimmed and lowercased, so 'Mana' and ' MANA '
                            // both match. Each key word and its aliases select one field.
                            switch ( innerSplit[0] ) {
                                case "name":
                                case "title":
                                    compareTerm = CompareType.Title;
                                    break;
                                case "desc":
                                case "descrip":
                                case "description":
                                    compareTerm = CompareType.Description;
                                    break;
                                case "fact":
                                case "faction":
                                case "fraction":
                                    compareTerm = CompareType.Faction;
                                    break;
                                case "tag":
                                case "tags":
                                    compareTerm = CompareType.Tags;
                                    break;
                                case "mana":
                                case "cost":
                                    compareTerm = CompareType.Mana;
                                    break;
                                case "tier":
                                case "frame":
                                case "border":
                                    compareTerm = CompareType.Tier;
                                    break;
                                case "star":
                                case "power":
                                case "glory":
                                    compareTerm = CompareType.Star;
                                    break;
                                case "rare":
                                case "rarity":
                                    compareTerm = CompareType.Rarity;
                                    break;
                                case "type":
                                    compareTerm = CompareType.Type;
                                    break;
                                case "rand":
                                case "random":
                                    compareTerm = CompareType.Random;
                                    break;
                                case "guild":
                                case "conquest":
                                    compareTerm = CompareType.Guild;
                                    break;
                                case "own":
                                case "owned":
                                    compareTerm = CompareType.Owned;
                                    break;
                                case "amt":
                                case "amount":
                                case "ammount":
                                case "copies":
                                    compareTerm = CompareType.Amount;
                                    break;
                                case "units":
                                case "minions":
                                    compareTerm = CompareType.Minions;
                                    break;
                                case "id":
                                case "index":
                                    compareTerm = CompareType.Index;
                                    break;
                                case "season":
                                    compareTerm = CompareType.Season;
                                    break;
                                case "rng":
                                    compareTerm = CompareType.RNG;
                                    break;
                                // Any other key is stored under Default, which filters nothing.
                                // Only the first such unknown key is kept.
                                default:
                                    compareTerm = CompareType.Default;
                                    break;
                            }                            

                            // Only the first term for a field counts. A later one, such as the
                            // second term in 'mana>2, mana<5', is dropped.
                            if ( searchTerms.ContainsKey( compareTerm ) ) {
                                break;
                            }

                            // The operator is the list index j cast to the enum. For 'mana<=3', j
                            // is 0, giving LessThanEqual with the value '3'; for ' faction=order',
                            // j is 6, giving Equals with 'order'.
                            searchTerms.Add( compareTerm, new Pair<CompareOperatorsEnum, string>( (CompareOperatorsEnum) j, innerSplit[1] ) );
                            
                            break;
                        }
                    }
                }
                
                // An 'rng' term stays in searchTerms but has no effect on filtering; its only use
                // is to raise the caller's flag.
                if ( searchTerms.ContainsKey( CompareType.RNG ) ) {
                    random = true;
                }
            }
            return false;
        }        

        /// <summary>
        /// Decides whether the card at CardIndex stays in the list, using the state from the last
        /// Setup. In '!' mode the view's own text search decides. Otherwise the card must pass
        /// every stored term, and the first failing term returns false.
        /// </summary>
        public bool IsCardIncluded( DeckbuildingAvailableCardsView instDeckbuildingAvailableCardsView, int CardIndex ) {
            if ( defaultSearch ) {
                return instDeckbuildingAvailableCardsView.DoesSearchTextIncludeCard( CardIndex, defaultSearchString );
            } else {
                // An index outside CardManager.cards keeps the card rather than filtering it out.
                if ( CardIndex < 0 || CardIndex >= CardManager.cards.Length ) {
                    return true;
                }

                Card card = CardManager.cards[CardIndex];
                // Terms are visited by position through ElementAt. Their order does not change the
                // result because all of them must pass. Default and RNG have no case here, so they
                // fall through and never reject.
                for ( int i = 0; i < searchTerms.Count; i++ ) {
                    KeyValuePair<CompareType, Pair<CompareOperatorsEnum, string>> pair = searchTerms.ElementAt( i );
                    switch ( pair.Key ) {
                        case CompareType.Title:
                            if (!TitleCompare( card.TitleTranslated.ToLower(), pair.Value.Second )) {
                                return false;
                            }
                            break;
                        case CompareType.Description:
                            if ( !DescriptionCompare( card.DescriptionTranslated.ToLower(), pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Faction:
                            if ( !FactionCompare( card.FactionTranslated.ToLower(), pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Tags:
                            if (!TagCompare( card.additionalTags, pair.Value.Second )) {
                                return false;
                            }
                            break;
                        case CompareType.Mana:
                            int compareMana;
                            // A value that is not a number leaves compareMana at 0, so 'mana<x'
                            // compares against 0. The same holds for the star, amount, minions and
                            // index cases below.
                            int.TryParse( pair.Value.Second, out compareMana );
                            if ( !ManaCompare( card.Cost, compareMana, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Tier:
                            // Tier and rarity pass the raw text so their helpers can accept either
                            // a digit or a letter.
                            if ( !TierCompare( card.FrameTier, pair.Value.Second, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Star:
                            int comparePower;
                            int.TryParse( pair.Value.Second, out comparePower );
                            if ( !StarCompare( card.StarPower, comparePower, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Rarity:
                            // Rarity is compared by its integer value.
                            if ( !RarityCompare( (int) card.Rarity, pair.Value.Second, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Type:
                            if ( !TypeCompare( card, pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Random:
                            if ( !RandomCompare( card.ExcludeFromRandom, pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Guild:
                            if ( !GuildCompare( card, pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Owned:
                            if ( !OwnedCheck( card, pair.Value.Second ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Amount:
                            int compareAmount;
                            int.TryParse( pair.Value.Second, out compareAmount );
                            if ( !AmountCompare( card.OwnedAmount, compareAmount, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Minions:
                            int compareMinions;
                            int.TryParse( pair.Value.Second, out compareMinions );
                            if ( !MinionsCompare( card.SummonAmount, compareMinions, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Index:
                            int compareIndex;
                            int.TryParse( pair.Value.Second, out compareIndex );
                            if ( !IndexCompare( card.Index, compareIndex, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                        case CompareType.Season:
                            // The season table is a private field of the view, read by reflection
                            // for every card and every season term. SeasonCompare rejects the card
                            // when that table is null or empty.
                            Dictionary<int, DeckbuildingAvailableCardsView.SeasonSearchTag> _seasonSearchTag = (Dictionary<int, DeckbuildingAvailableCardsView.SeasonSearchTag>) typeof( DeckbuildingAvailableCardsView ).GetField( "_seasonSearchTag", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( instDeckbuildingAvailableCardsView );
                            if ( !SeasonCompare( _seasonSearchTag, card.Index, pair.Value.Second, pair.Value.First ) ) {
                                return false;
                            }
                            break;
                    }
                }

                return true;
            }
        }
        
        /// <summary>
        /// Matches when the lowercased title is within Settings.searchTitleThreshold edits of the
        /// query or contains it. So a short query can still match a long title through containment
        /// even when the edit distance is large.
        /// </summary>
        private bool TitleCompare( string cardTitle, string compareTitle ) {
            return LevenshteinDistance( cardTitle, compareTitle ) <= Settings.searchTitleThreshold || cardTitle.Contains( compareTitle );
        }

        /// <summary>
        /// Substring test only, with no edit-distance check, unlike title and faction.
        /// </summary>
        private bool DescriptionCompare( string cardDescription, string compareText ) {
            if ( cardDescription.Contains( compareText ) ) {
                return true;
            }            
            return false;
        }

        /// <summary>
        /// Works like TitleCompare but with a fixed limit of 3 edits instead of a setting.
        /// </summary>
        private bool FactionCompare( string cardFaction, string compareFaction ) {            
            return LevenshteinDistance( cardFaction, compareFaction ) <= 3 || cardFaction.Contains( compareFaction );
        }

        /// <summary>
        /// Passes when any one tag matches. Each tag is a key that is localised and lowercased
        /// before comparing. A card whose tag array is null never matches.
        /// </summary>
        private bool TagCompare( string[] cardTags, string compareTags ) {
            if ( cardTags != null ) {
                for ( int i = 0; i < cardTags.Length; i++ ) {
                    string tag = LocalizationProxy.GetLocalizedText( cardTags[i] ).GetText().ToLower();
                    if ( LevenshteinDistance( tag, compareTags ) <= Settings.searchTagThreshold || tag.Contains( compareTags ) ) {
                        return true;
                    }
                }                
            }
            return false;
        }

        private bool ManaCompare( int cardMana, int compareMana, CompareOperatorsEnum compareType ) {
            return IntCompare(cardMana, compareMana, compareType);
        }
        /// <summary>
        /// Only the first character of the value counts: '0' or 'n' is tier 0, '1' or 'b' is 1, '2'
        /// or 's' is 2, '3' or 'g' is 3, and anything else rejects the card. Example: 'tier&gt;=s'
        /// keeps cards whose FrameTier is 2 or more.
        /// </summary>
        private bool TierCompare( int cardTier, string compareTier, CompareOperatorsEnum compareType ) {
            switch ( compareTier.First() ) {
                case '0':
                case 'n':
                    return IntCompare( cardTier, 0, compareType );
                case '1':
                case 'b':
                    return IntCompare( cardTier, 1, compareType );
                case '2':
                case 's':
                    return IntCompare( cardTier, 2, compareType );
                case '3':
                case 'g':
                    return IntCompare( cardTier, 3, compareType );
                default:
                    return false;
            }
        }
        private bool StarCompare( int cardPower, int comparePower, CompareOperatorsEnum compareType ) {
            return IntCompare(cardPower, comparePower, compareType);
        }
        /// <summary>
        /// Same scheme as TierCompare over -1 to 3: '-' or 'n' is -1, '0' or 'c' is 0, '1' or 'r'
        /// is 1, '2' or 's' is 2, '3' or 'l' is 3. So 'rarity=-1' and 'rarity=n' both mean -1, and
        /// 'rarity&gt;r' keeps cards whose Rarity value is above 1.
        /// </summary>
        private bool RarityCompare( int cardRarity, string compareRarity, CompareOperatorsEnum compareType ) {
            switch ( compareRarity.First() ) {
                case '-':
                case 'n':
                    return IntCompare( cardRarity, -1, compareType );
                case '0':
                case 'c':
                    return IntCompare( cardRarity, 0, compareType );
                case '1':
                case 'r':
                    return IntCompare( cardRarity, 1, compareType );
                case '2':
                case 's':
                    return IntCompare( cardRarity, 2, compareType );
                case '3':
                case 'l':
                    return IntCompare( cardRarity, 3, compareType );
                default:
                    return false;
            }
        }
        /// <summary>
        /// Compares the card's display type text by edit distance only, with a limit of 3. There is
        /// no containment test, so a short query can fail against a long type name.
        /// </summary>
        private bool TypeCompare( Card card, string cardType ) {
            string type = CardInfoUIContainer.CardTypeToString(card.Type, card).ToLower();
            return LevenshteinDistance( type, cardType ) <= 3;
        }
        
        /// <summary>
        /// Reads a yes/no from the first character and ignores the operator. '1' or 't' keeps cards
        /// not excluded from random, '0' or 'f' keeps the excluded ones, and any other value
        /// rejects every card.
        /// </summary>
        private bool RandomCompare( bool cardExclude, string compareExclude ) {
            switch ( compareExclude.First() ) {
                case '0':
                case 'f':
                    return cardExclude;
                case '1':
                case 't':
                    return !cardExclude;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The first character decides and the operator is ignored: '1', 't' or 'y' keeps guild
        /// cards, '0', 'f' or 'n' keeps the others, and any other character rejects all cards.
        /// </summary>
        private bool GuildCompare( Card card, string compareGuild ) {
            switch ( compareGuild.First() ) {
                case '1':
                case 't':
                case 'y':
                    return card.IsGuildCard;
                case '0':
                case 'f':
                case 'n':
                    return !card.IsGuildCard;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Same yes/no scheme as GuildCompare, applied to whether the player owns the card.
        /// </summary>
        private bool OwnedCheck( Card card, string check ) {
            switch ( check.First() ) {
                case '1':
                case 't':
                case 'y':
                    return ((OwnableItem) card).IsOwnedByPlayer;
                case '0':
                case 'f':
                case 'n':
                    return !((OwnableItem) card).IsOwnedByPlayer;
                default:
                    return false;
            }
        }

        private bool AmountCompare( int cardCopies, int compareCopies, CompareOperatorsEnum compareType ) {
            return IntCompare(cardCopies, compareCopies, compareType);
        }

        private bool MinionsCompare( int summonAmount, int compareMinions, CompareOperatorsEnum compareType ) {
            return IntCompare(summonAmount, compareMinions, compareType);
        }

        private bool IndexCompare( int cardIndex, int compareIndex, CompareOperatorsEnum compareType ) {
            return IntCompare(cardIndex, compareIndex, compareType);
        }

        /// <summary>
        /// The value is a season number N. The card matches when some season in the range picked by
        /// the operator lists the card's index in CardIDs and has a search tag containing 'season'
        /// followed by that season's number. A missing or empty table, or a value that is not a
        /// number, rejects the card.
        /// </summary>
        private bool SeasonCompare( Dictionary<int, DeckbuildingAvailableCardsView.SeasonSearchTag> _seasonSearchTag, int cardIndex, string compareSeason, CompareOperatorsEnum compareType ) {
            if ( _seasonSearchTag == null || _seasonSearchTag.Count < 1 ) {
                return false;
            }            
            
            int seasonNumber;
            if ( !int.TryParse( compareSeason, out seasonNumber ) ) {
                return false;
            }

            // From here seasonNumber is N-1, so the loops below run on a zero-based i and look up
            // key i + 1.
            seasonNumber--;
            
            string seasonSearchTag = string.Empty;

            DeckbuildingAvailableCardsView.SeasonSearchTag seasonSearch;
            switch ( compareType ) {
                case CompareOperatorsEnum.Equals:
                    // Equals looks up key N only, with tag text 'seasonN'.
                    seasonSearchTag = "season" + (seasonNumber+1);
                    if ( _seasonSearchTag.TryGetValue( seasonNumber + 1, out seasonSearch ) && seasonSearch != null && seasonSearch.SearchTags != null && seasonSearch.CardIDs != null && seasonSearch.CardIDs.Contains( cardIndex ) ) {
                        for ( int i = 0; i < seasonSearch.SearchTags.Length; i++ ) {
                            if ( seasonSearch.SearchTags[i].ToLower().Contains( seasonSearchTag ) ) {
                                return true;
                            }
                        }
                    }
                    return false;

                case CompareOperatorsEnum.LessThan:
                    // Tries keys 1 to N-1: for 'season<3' that is seasons 1 and 2, and 'season<1'
                    // checks none.
                    for ( int i = 0; i < seasonNumber; i++ ) {
                        seasonSearchTag = "season" + (i + 1);
                        if ( _seasonSearchTag.TryGetValue( i + 1, out seasonSearch ) && seasonSearch != null && seasonSearch.SearchTags != null && seasonSearch.CardIDs != null && seasonSearch.CardIDs.Contains( cardIndex ) ) {
                            for ( int j = 0; j < seasonSearch.SearchTags.Length; j++ ) {
                                if ( seasonSearch.SearchTags[j].ToLower().Contains( seasonSearchTag ) ) {                                    
                                    return true;
                                }
                            }
                        }
                    }
                    return false;

                case CompareOperatorsEnum.LessThanEqual:
                case CompareOperatorsEnum.LessThanEqualReverse:
                    // Tries keys 1 to N, so 'season<=3' checks seasons 1, 2 and 3.
                    for ( int i = 0; i <= seasonNumber; i++ ) {
                        seasonSearchTag = "season" + (i + 1);
                        if ( _seasonSearchTag.TryGetValue( i + 1, out seasonSearch ) && seasonSearch != null && seasonSearch.SearchTags != null && seasonSearch.CardIDs != null && seasonSearch.CardIDs.Contains( cardIndex ) ) {
                            for ( int j = 0; j < seasonSearch.SearchTags.Length; j++ ) {
                                if ( seasonSearch.SearchTags[j].ToLower().Contains( seasonSearchTag ) ) {                                    
                                    return true;
                                }
                            }
                        }
                    }
                    return false;

                case CompareOperatorsEnum.GreaterThan:
                    // Counts down from the table's Count: i runs from Count to N, so keys Count+1
                    // down to N+1 are tried. With 5 entries and 'season>3' that is keys 6, 5 and
                    // 4. TryGetValue simply skips a key that is not in the table.
                    for ( int i = _seasonSearchTag.Count; i > seasonNumber; i-- ) {
                        seasonSearchTag = "season" + (i + 1);
                        if ( _seasonSearchTag.TryGetValue( i + 1, out seasonSearch ) && seasonSearch != null && seasonSearch.SearchTags != null && seasonSearch.CardIDs != null && seasonSearch.CardIDs.Contains( cardIndex ) ) {
                            for ( int j = 0; j < seasonSearch.SearchTags.Length; j++ ) {
                                if ( seasonSearch.SearchTags[j].ToLower().Contains( seasonSearchTag ) ) {                                    
                                    return true;
                                }
                            }
                        }
                    }
                    return false;

                case CompareOperatorsEnum.GreaterThanEqual:
                case CompareOperatorsEnum.GreaterThanEqualReverse:
                    // Same as above, but i stops at N-1, which adds key N. With 5 entries and
                    // 'season>=3', keys 6, 5, 4 and 3 are tried.
                    for ( int i = _seasonSearchTag.Count; i >= seasonNumber; i-- ) {
                        seasonSearchTag = "season" + (i + 1);
                        if ( _seasonSearchTag.TryGetValue( i + 1, out seasonSearch ) && seasonSearch != null && seasonSearch.SearchTags != null && seasonSearch.CardIDs != null && seasonSearch.CardIDs.Contains( cardIndex ) ) {
                            for ( int j = 0; j < seasonSearch.SearchTags.Length; j++ ) {
                                if ( seasonSearch.SearchTags[j].ToLower().Contains( seasonSearchTag ) ) {                                    
                                    return true;
                                }
                            }
                        }
                    }
                    return false;

                default:
                    return false;
            }
        }        

        /// <summary>
        /// Shared numeric test for every operator-based field, with a taken from the card and b
        /// from the query, so 'mana&lt;=3' becomes cost &lt;= 3. The Reverse spellings act as their
        /// plain forms.
        /// </summary>
        private bool IntCompare( int a, int b, CompareOperatorsEnum compareType ) {
            switch ( compareType ) {
                case CompareOperatorsEnum.Equals:
                    return a == b;

                case CompareOperatorsEnum.LessThan:
                    return a < b;

                case CompareOperatorsEnum.LessThanEqual:
                case CompareOperatorsEnum.LessThanEqualReverse:
                    return a <= b;

                case CompareOperatorsEnum.GreaterThan:
                    return a > b;

                case CompareOperatorsEnum.GreaterThanEqual:
                case CompareOperatorsEnum.GreaterThanEqualReverse:
                    return a >= b;

                default:
                    return true;
            }
        }

        // http://en.wikibooks.org/wiki/Algorithm_Implementation/Strings/Levenshtein_distance#C.23
        private int LevenshteinDistance( string a, string b ) {
            // Returns -1 when either string is null or empty. Callers compare with <=, so -1
            // passes any limit of -1 or more.
            if ( a.IsNullOrEmpty() || b.IsNullOrEmpty() ) {
                return -1;
            }

            int lengthA = a.Length;
            int lengthB = b.Length;

            var distances = new int[lengthA + 1, lengthB + 1];
            // The first column and first row hold the cost of building a prefix from nothing: i
            // deletions or j insertions.
            for ( int i = 0; i <= lengthA; distances[i, 0] = i++ ) ;
            for ( int j = 1; j <= lengthB; distances[0, j] = j++ ) ;

            for ( int i = 1; i <= lengthA; i++ ) {
                for ( int j = 1; j <= lengthB; j++ ) {

                    // Each cell takes the cheapest of a deletion, an insertion, or a substitution,
                    // which costs nothing when the characters match. Example: 'cat' to 'cut' gives
                    // 1, one substitution.
                    int cost = ( b[j - 1] == a[i - 1] ) ? 0 : 1;
                    int min1 = distances[i - 1, j] + 1;
                    int min2 = distances[i, j - 1] + 1;
                    int min3 = distances[i - 1, j - 1] + cost;

                    distances[i, j] = Math.Min( Math.Min( min1, min2 ), min3 );
                }
            }
            // The bottom-right cell holds the edit count for the whole strings.
            return distances[lengthA, lengthB];
        }
    }
}
