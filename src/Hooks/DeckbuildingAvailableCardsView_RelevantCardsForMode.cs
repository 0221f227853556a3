/*
 * Puts the results of an enhanced text query into the deck builder's card list when that setting
 * is on. The view's private ordered index list is read by reflection. Each index is then tested
 * against an EnhancedSearch built from the search field text, and matches keep their original
 * order. An empty or missing search field returns the full ordered list unchanged. With settings
 * not loaded or the option off, the method returns false with a null result.
 */
using MinionMastersPlusPlus.CardSearchPlusPlus;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MinionMastersPlusPlus.Hooks
{
    public static class DeckbuildingAvailableCardsView_RelevantCardsForMode
    {
        [HookAttribute.Hook("DeckbuildingAvailableCardsView.get_RelevantCardsForMode")]
        public static bool get_RelevantCardsForMode(DeckbuildingAvailableCardsView instDeckbuildingAvailableCardsView, out List<int> result)
        {
            if (!Settings.IsLoaded())
            {
                result = null;
                return false;
            }
            if (!Settings.searchEnhancedSearch)
            {
                result = null;
                return false;
            }
            // SearchDelay is set on every call that gets past the checks above, including calls
            // with an empty search field.
            instDeckbuildingAvailableCardsView.SearchDelay = 1f;
            bool random = false;
            // The field is found by name string. If no such field exists, GetField returns null
            // and the GetValue call throws.
            List<int> list = (List<int>)typeof(DeckbuildingAvailableCardsView).GetField("_orderedCardIndecies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instDeckbuildingAvailableCardsView);
            if (instDeckbuildingAvailableCardsView.SearchField != null && !string.IsNullOrEmpty(instDeckbuildingAvailableCardsView.SearchField.text))
            {
                List<int> inList = new List<int>();
                EnhancedSearch instEnhancedSearch = new EnhancedSearch();
                // Setup gets the query text and the random flag by ref, so the flag it leaves
                // behind decides which branch runs below.
                instEnhancedSearch.Setup(instDeckbuildingAvailableCardsView.SearchField.text, ref random);
                for (int i = 0; i < list.Count; i++)
                {
                    if (instEnhancedSearch.IsCardIncluded(instDeckbuildingAvailableCardsView, list[i]))
                    {
                        inList.Add(list[i]);
                    }
                }
                // The query can turn on a random mode. That mode returns up to 10 matches picked
                // at random with no repeats, so the result changes on every call.
                if (random)
                {
                    List<int> outList = new List<int>();
                    Random rng = new Random();
                    for(int i = 0; i < 10 && inList.Count > 0; i++)
                    {
                        // Next's bound is the current count, so with 3 matches the loop stops
                        // after 3 picks as inList empties, and with 25 matches it stops at 10.
                        int idx = rng.Next(inList.Count);
                        outList.Add(inList[idx]);
                        inList.RemoveAt(idx);
                    }
                    result = outList;
                    return true;
                }
                result = inList;
                return true;
            }
            result = list;
            return true;
        }
    }
}
