// Stand-in for the game's cards, decks, profile, deck builder and hand: only what the mod uses,
// with the game's own plain behaviour. Not the mod.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

public enum CardType { Unit, Spell, Building }

public enum CardRarity { None = -1, Common, Rare, Epic, Legendary }

public class OwnableItem
{
    public int OwnedAmount;

    public bool IsOwnedByPlayer { get { return OwnedAmount > 0; } }
}

public class Card : OwnableItem
{
    public int Index;
    public CardType Type;
    public string TitleTranslated, DescriptionTranslated, FactionTranslated;
    public string[] additionalTags;
    public int Cost, FrameTier, StarPower, SummonAmount;
    public CardRarity Rarity;
    public bool ExcludeFromRandom, IsGuildCard;

    public int CardIndex { get { return Index; } }
}

public class Deck
{
    public string Name;
    public int? LinkedHeroIndex;
    public List<int> CardIDs;
}

public class PlayerProfile
{
    public static PlayerProfile Profile = new PlayerProfile();
    public static string Version = "1.0";

    public Deck[] _decks = new Deck[0];
    public Dictionary<string, int> SelectedSkins = new Dictionary<string, int>();

    public static string GetVersionString()
    {
        return Version;
    }
}

public static class CardManager
{
    public static Card[] cards = new Card[0];
    public static int SelectedDeckIndex;

    /// <summary>Raised when the deck view is told to update.</summary>
    public static event Action DeckUpdated;

    public static void CallUpdateDeck()
    {
        DeckUpdated?.Invoke();
    }
}

public static class HeroManager
{
    public static string[] Heroes = new string[0];
}

public static class CardInfoUIContainer
{
    public static string CardTypeToString(CardType type, Card card)
    {
        return type.ToString();
    }
}

public class DeckbuildingAvailableCardsView
{
    public class SeasonSearchTag
    {
        public string[] SearchTags;
        public List<int> CardIDs;
    }

    private static readonly HookResult<DeckbuildingAvailableCardsView, List<int>> relevantCardsForModeHook = Injected.Find<HookResult<DeckbuildingAvailableCardsView, List<int>>>("DeckbuildingAvailableCardsView.get_RelevantCardsForMode");

    /// <summary>The view lists every card the card manager knows, with the seasons it is given.</summary>
    public DeckbuildingAvailableCardsView(Dictionary<int, SeasonSearchTag> seasons)
    {
        _orderedCardIndecies = CardManager.cards.Where(card => card != null).Select(card => card.Index).ToList();
        _seasonSearchTag = seasons;
    }

    private List<int> _orderedCardIndecies;
    private Dictionary<int, SeasonSearchTag> _seasonSearchTag;
    public InputField SearchField = new InputField();
    public float SearchDelay;

    public List<int> RelevantCardsForMode
    {
        get
        {
            List<int> result;
            if (relevantCardsForModeHook != null && relevantCardsForModeHook(this, out result))
            {
                return result;
            }
            string text = SearchField.text.ToLower();
            return _orderedCardIndecies.Where(index => text.Length == 0 || DoesSearchTextIncludeCard(index, text)).ToList();
        }
    }

    public bool DoesSearchTextIncludeCard(int cardIndex, string searchText)
    {
        Card card = CardManager.cards[cardIndex];
        return card.TitleTranslated.ToLower().Contains(searchText) || card.DescriptionTranslated.ToLower().Contains(searchText);
    }
}

public class CardsInHandUI
{
    public List<Card> MyCards = new List<Card>();
}

public class CardPlayController
{
    private static readonly HookResult<CardPlayController, Card> getCurrentCardHook = Injected.Find<HookResult<CardPlayController, Card>>("CardPlayController.GetCurrentCard");

    public CardPlayController(CardsInHandUI hand)
    {
        _cardsInHandUi = hand;
    }

    private CardsInHandUI _cardsInHandUi;
    public int activeCard = -1;

    /// <summary>The type the last clicked card was played as.</summary>
    public CardType? PlayedAs;

    // Not inlined, so that the stack is as in the game: hook, GetCurrentCard, OnClick.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Card GetCurrentCard()
    {
        Card result;
        if (getCurrentCardHook != null && getCurrentCardHook(this, out result))
        {
            return result;
        }
        return activeCard < 0 ? null : _cardsInHandUi.MyCards[activeCard];
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnClick()
    {
        Card card = GetCurrentCard();
        PlayedAs = card == null ? (CardType?)null : card.Type;
    }
}
