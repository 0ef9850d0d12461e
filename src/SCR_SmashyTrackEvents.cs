/*
 * Builds colon-separated event strings for tutorial, store and settings events on top of MKEvent.
 * Each property or method appends its member name, found by reflection, plus any argument, then
 * returns the same object so calls can be chained. Reading a property changes the object, so every
 * read appends again. CoinsPurchase also counts coin purchases and saves the game data.
 */
#pragma warning disable 219
public class SMTutorialEvent : MKEvent
{
    public SMTutorialEvent(string name) : base(name) { }

    public SMTutorialEvent FirstItem
    {
        get
        {
            // Inside a property getter the current method is the accessor, so the name here is
            // "get_FirstItem". StripGetterPrefix receives it in that form, and the other getters
            // below follow the same pattern.
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstCoin
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstFall
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstObstacle
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstPlayFirstControl
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstPlaySecondControl
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent FirstRocketBoost
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent SecondRocketBoost
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent MenuPart1
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

    public SMTutorialEvent MenuPart2
    {
        get
        {
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }

}

public class SMStoreEvent : MKEvent
{
    private const string CONST_COINS_FIRST_PURCHASE = "FirstPurchase";

    public SMStoreEvent(string name) : base(name) { }

    public SMStoreEvent OpenedInCategory(string category)
    {
        // For an ordinary method the name is the plain method name, "OpenedInCategory", with no
        // accessor prefix. The category then follows after another colon.
        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + StripGetterPrefix(name) + ":" + category;
        return this;
    }

    public SMStoreEvent IAPCompleted(string iap)
    {
        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + StripGetterPrefix(name)  + ":" + iap;
        return this;
    }

    public SMStoreEvent IAPCanceled(string iap)
    {
        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + StripGetterPrefix(name) + ":" + iap;
        return this;
    }

    public SMStoreEvent IAPFailed(string iap)
    {
        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + StripGetterPrefix(name) + ":" + iap;
        return this;
    }

    public SMStoreEvent IAPsRestored
    {
        get 
        { 
            string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
            EventString = EventString + ":" + StripGetterPrefix(name);
            return this;
        }
    }
    /// <summary>
    /// The counter is incremented before the string is built, so the first purchase is 1. Example:
    /// the third purchase of product P appends ":CoinsPurchase:FirstPurchase3:P", and the sixth or
    /// any later one appends ":CoinsPurchase:P". The method name is appended without
    /// StripGetterPrefix. Calling this twice for one purchase counts it twice.
    /// </summary>
    public SMStoreEvent CoinsPurchase(string productName)
    {
        MKTaggedSingleton<MKGameData>.Instance.CoinPurchasesCount++;
        int coinPurchasesCount = MKTaggedSingleton<MKGameData>.Instance.CoinPurchasesCount;

        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + name + ":";
        if (coinPurchasesCount <= 5)
        {            
            EventString = EventString + CONST_COINS_FIRST_PURCHASE + coinPurchasesCount + ":";
        }

        EventString += productName;
        BFDebug.Log("Coins purchase event to report: " + EventString);

        // Saves at once so the new purchase count persists. Save's bool result is ignored here;
        // failures go out only through the saver's error event.
        MKTaggedSingleton<MKGameDataSaver>.Instance.Save();

        return this;
    }
}

public class SMSettingsEvent : MKEvent
{
    public SMSettingsEvent(string name) : base(name) { }
    /// <summary>
    /// Follows the same append-and-return pattern, with the control type after a final colon.
    /// </summary>
    public SMSettingsEvent ChangedControlType(string controlType)
    {
        string name = System.Reflection.MethodInfo.GetCurrentMethod().Name;
        EventString = EventString + ":" + StripGetterPrefix(name) + ":" + controlType;
        return this;
    }
}
