/*
 * Intercepts CardPlayController.GetCurrentCard once settings are loaded, reading the hand's card
 * at the active index through the private _cardsInHandUi field and changing the Type of cards 207
 * and 208 before returning the card.
 */
using HookAttribute;
using System.Reflection;
using System.Diagnostics;

namespace MinionMastersPlusPlus.Hooks
{
public static class CardPlayController_GetCurrentCard
{
    [HookAttribute.HookAttribute("CardPlayController.GetCurrentCard", false)]
    public static bool GetCurrentCard(CardPlayController instCardPlayController, out Card result)
    {

        if (!MinionMastersPlusPlus.Settings.IsLoaded()) { result = null; return false; }


        FieldInfo field = typeof(CardPlayController).GetField("_cardsInHandUi", BindingFlags.NonPublic | BindingFlags.Instance);
        // A negative activeCard means no card is selected, so the hook returns true with a null
        // result.
        if (instCardPlayController.activeCard < 0)
        {
            result = null;
            return true;
        }
        Card card = ((CardsInHandUI) field.GetValue(instCardPlayController)).MyCards[instCardPlayController.activeCard];
        if (card.CardIndex == 207 || card.CardIndex == 208)
        {
            // GetFrame(2) looks two frames above this method, and only a caller named OnClick lets
            // playFixDionaTraps pick Spell; every other caller sets Unit.
            if(new StackTrace().GetFrame(2).GetMethod().Name == "OnClick")
                card.Type = MinionMastersPlusPlus.Settings.playFixDionaTraps ? CardType.Spell : CardType.Unit;
            else card.Type = CardType.Unit;
        }
        result = card;
        return true;
    }
}
}
