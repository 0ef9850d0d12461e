/*
 * Runs the in-game shop screen: it builds a scrolling list of items for one category, a detail
 * view for a single item, and carries out purchases either by spending player coins on vehicle
 * parts or by buying store products through BFStore. Category lists are built by CreateMenu, then
 * CategorySetup, then PopulateItems; the detail view is built by DisplayItem; FinishMenu tears
 * either one down before the next is built. Each frame, Update polls store connectivity to lock or
 * unlock product buttons, and it advances a small timed state machine (SetState/UpdateState) that
 * delays purchase results and menu rebuilds. Store events arrive through handlers subscribed in
 * OnEnable and change the screen only while IsOpened is set. The focus fields decide whether
 * backing out leaves the shop or returns to the item the shop was opened on.
 */
using UnityEngine;

public class SCR_shop : MonoBehaviour
{
    private const string CONST_COINS_KEYWORD = "coins";

    private const string CONST_ROCKETS_KEYWORD = "rockets";

    private const string CONST_DOUBLER_KEYWORD = "doubler";

    /// <summary>
    /// Must match the StoreFailed method name exactly, because the coroutine is started by string;
    /// renaming either one silently stops the failure path.
    /// </summary>
    private const string CONST_ROUTINE_STORE_FAILED = "StoreFailed";

    /// <summary>
    /// Cached product for the detail view, refreshed by ItemBeingDisplayed when the category/item
    /// key changes.
    /// </summary>
    private PurchasableItem _ItemBeingDisplayed;

    /// <summary>
    /// Cache key in the form itemCategory * 20 + itemCurrent. It starts at 0, so the first lookup
    /// for category 0, item 0 takes the "same key" branch, which still resolves the product because
    /// the cache is null.
    /// </summary>
    private int lastItemIndexDisplayed;

    private string[] categoryTitleKeys;

    /// <summary>
    /// Horizontal scale per word texture, indexed by the entry taken from wordOrder, not by spawn
    /// order.
    /// </summary>
    private float[] wordScaleX = new float[]
    {
        2f,
        4f,
        4f,
        4f,
        8f,
        8f
    };

    /// <summary>
    /// Sequence in which word textures are spawned by UpdateWords; it wraps after six entries.
    /// </summary>
    private int[] wordOrder = new int[]
    {
        0,
        3,
        5,
        1,
        4,
        2
    };

    private Vector2[] wordSpeed = new Vector2[0];

    /// <summary>
    /// Spawn spots cycled by UpdateWords; x becomes world x and y becomes world z, with a fixed
    /// world y of -16.
    /// </summary>
    private Vector2[] wordPos = new Vector2[]
    {
        new Vector2(7f, 6f),
        new Vector2(-7f, 2f),
        new Vector2(7f, -2f),
        new Vector2(-7f, -6f)
    };

    /// <summary>
    /// Category numbers index categoryTitleKeys, PartsOwned, partCost and the 20-slot icon/cache
    /// blocks. CATEGORY_KART has no initializer, so it is 0.
    /// </summary>
    public static int CATEGORY_KART;
    public static int CATEGORY_TIRES = 1;
    public static int CATEGORY_ACCESSORY = 2;
    public static int CATEGORY_CHARACTER = 3;
    public static int CATEGORY_COIN = 4;
    public static int CATEGORY_ROCKET = 5;

    /// <summary>
    /// Item the shop was opened to show; -1 means none. ItemCancelled and BackButtonPressed compare
    /// against it to decide between leaving the shop and rebuilding a list.
    /// </summary>
    [HideInInspector]
    public int itemCurrentFocus = -1;

    /// <summary>
    /// Category paired with itemCurrentFocus; BuyCoins sets it to CATEGORY_COIN so that backing out
    /// of the coin list exits the shop.
    /// </summary>
    [HideInInspector]
    public int itemCategoryFocus = -1;

    private SCR_icon loadIcon;

    private SCR_text loadText;

    private SCR_icon dimmer;

    private SCR_icon cancelButton;

    private SCR_icon backButton;

    private Camera loadCam;

    /// <summary>
    /// Guards the loading overlay so it is created once and killed once, even though
    /// ShowStoreLoadDisplay can be called twice in a row on the purchase path.
    /// </summary>
    private bool loadingOn;

    private SCR_text priceText;

    public GameObject skyObj;

    public GameObject dogeFaceObj;

    public GameObject shineObj;

    private GameObject shine;

    public GameObject dogeWordObj;

    public Texture[] dogeWordTex;

    /// <summary>
    /// Screen currently built: -1 for none, a category number (0 to 5) for a list, or 1000 for the
    /// detail view. UpdateConnectivity uses &lt; 10 and == 1000 to tell lists from the detail view.
    /// </summary>
    public int menuType;

    private bool storeOnline;

    /// <summary>
    /// Timed step: 0 is idle; 20, 25, 26 and 27 are advanced by UpdateState once stateCounter
    /// passes their delay.
    /// </summary>
    private int state;

    private float stateCounter;

    private float wordCounter;

    private int wordCurrent;

    private int wordPosCurrent;

    /// <summary>
    /// Names and prices of coin-priced parts, filled by CategorySetup(0); used only when priceType
    /// is 0.
    /// </summary>
    private string[] itemName = new string[0];

    private int[] price = new int[0];

    private SCR_icon[] option;

    private SCR_icon[] icon;

    [HideInInspector]
    public int itemCurrent;

    [HideInInspector]
    public int itemCategory;

    /// <summary>
    /// 0 means the current category sells parts for in-game coins (itemName/price), 1 means it
    /// sells store products (itemList). It is set by CategorySetup(1).
    /// </summary>
    private int priceType;

    private int itemTotal;

    private int itemOffset;

    /// <summary>
    /// Number of rows visible at once; more items than this adds scroll arrows and bounds
    /// itemOffset.
    /// </summary>
    private int itemDisplayLimit = 4;

    private SCR_icon restorePurchaseButton;

    /// <summary>
    /// Store products for the current category, in display order, built by CategorySetup(0) from
    /// allItems.
    /// </summary>
    private System.Collections.Generic.List<PurchasableItem> itemList;

    /// <summary>
    ///     Gets a value indicating whether this instance is opened.
    /// </summary>
    /// <value><c>true</c> if this instance is opened; otherwise, <c>false</c>.</value>
    private bool IsOpened { get; set; }

    private bool IsRestoringTransactions { get; set; }

    /// <summary>
    /// Returns the store product for the current item, or null for coin-priced parts. The lookup is
    /// redone when the category/item key changes, and retried while the cached value is still null.
    /// </summary>
    private PurchasableItem ItemBeingDisplayed
    {
        get
        {
            // Example key: category 4, item 3 gives 4 * 20 + 3 = 83.
            if (lastItemIndexDisplayed == itemCategory * 20 + itemCurrent)
            {
                // Give things a chance, items cache in other scenes not in order
                if (_ItemBeingDisplayed == null)
                {
                    string itemId = null;
                    if (priceType == 1)
                    {
                        itemId = itemList[itemCurrent].Id;
                    }

                    if (itemId != null)
                    {
                        _ItemBeingDisplayed = BFStore.SharedInstance.ProductWithId(itemId);
                    }
                    else
                    {
                        _ItemBeingDisplayed = null;
                    }
                }
            }
            else
            {
                lastItemIndexDisplayed = itemCategory * 20 + itemCurrent;
                string itemId = null;
                if (priceType == 1)
                {
                    itemId = itemList[itemCurrent].Id;
                }

                if (itemId != null)
                {
                    _ItemBeingDisplayed = BFStore.SharedInstance.ProductWithId(itemId);
                }
                else
                {
                    _ItemBeingDisplayed = null;
                }
            }

            return _ItemBeingDisplayed;
        }
    }

    private BFStore Store
    {
        get { return BFStore.SharedInstance; }
    }

    private Award[] awardObj;

    private void Awake()
    {
        SCR_gui.CreateGuiTopCam();
        // Registers this shop with the input handler found on the object tagged "Main".
        GameObject.FindWithTag("Main").GetComponent<SCR_input>().shop = this;
        // Indexed by category number, e.g. CATEGORY_COIN (4) selects the more-coins title, so the
        // order must follow the CATEGORY_* values.
        categoryTitleKeys = new string[]
        {
            "STORE_LABEL_CATEGORY_BODIES", "STORE_LABEL_CATEGORY_TIRES",
            "STORE_LABEL_CATEGORY_ACCESSORIES", "STORE_LABEL_CATEGORY_CHARACTERS",
            "STORE_LABEL_CATEGORY_MORE_COINS", "STORE_LABEL_CATEGORY_ROCKET_BOOSTS"
        };
        name = "SHOP";
        menuType = -1;
    }

    private void Update()
    {
        // Product list is fetched once, the first frame the store reports online;
        // HandleOnStoreLoaded can also fill it.
        if (storeOnline && allItems == null)
        {
            allItems = BFStore.SharedInstance.Products();
        }

        if (state > 0)
        {
            UpdateState();
        }

        UpdateConnectivity();
    }

    /// <summary>
    /// Runs every frame and each time a menu is built. It only acts for store products on an idle
    /// screen, and it changes a button only when its lock state disagrees with connectivity, so
    /// prices are rewritten once per online/offline transition rather than every frame.
    /// </summary>
    private void UpdateConnectivity()
    {
        storeOnline = Store.IsOnline;

        if (priceType == 1)
        {
            // List screens: each active item row is unlocked and shown with its price when online,
            // or locked with level 2 and labelled offline otherwise.
            if (state == 0 && menuType < 10)
            {
                if (option != null)
                {
                    for (int i = 0; i < itemTotal; i++)
                    {
                        if (storeOnline)
                        {
                            if (option[i].locked > 0 && option[i].isActive)
                            {
                                option[i].SetLock(0);

                                ShowPriceText(i, option[i].GetComponent<SCR_iconSlider>().text[1], 0);
                            }
                        }
                        else
                        {
                            if (option[i].locked == 0 && option[i].isActive)
                            {
                                option[i].SetLock(2);

                                HidePriceText(option[i].GetComponent<SCR_iconSlider>().text[1], 0);
                            }
                        }
                    }
                }

                if (restorePurchaseButton != null)
                {
                    if (storeOnline)
                    {
                        if (restorePurchaseButton.locked > 0 && restorePurchaseButton.isActive)
                        {
                            restorePurchaseButton.SetLock(0);
                        }
                    }
                    else
                    {
                        if (restorePurchaseButton.locked == 0 && restorePurchaseButton.isActive)
                        {
                            restorePurchaseButton.SetLock(2);
                        }
                    }
                }
            }

            // Detail view: option[0] is the buy button and priceText the price under it.
            if (state == 0 && menuType == 1000)
            {
                if (storeOnline)
                {
                    if (option[0].locked > 0 && option[0].isActive)
                    {
                        option[0].SetLock(0);
                        ShowPriceText(itemCurrent, priceText, 1);
                    }
                }
                else
                {
                    if (option[0].locked == 0 && option[0].isActive)
                    {
                        option[0].SetLock(2);
                        HidePriceText(priceText, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the localized store price of item i into text. displayType 0 is a list row and 1 is
    /// the detail view; it selects style 20 or 21 for a price, or style 0 or 1 for "Owned".
    /// </summary>
    private void ShowPriceText(int i, SCR_text text, int displayType)
    {
        string priceString = ProductPrice(itemList[i].Id);
        int[] priceStringType = new int[]
        {
            20,
            21
        };
        int[] priceTextStyle = new int[]
        {
            0,
            1
        };
        int style = priceStringType[displayType];
        // A doubler counts as owned if the store reports it owned or the player already has the
        // flag. Its button is then re-locked and its price replaced with "Owned", so it cannot be
        // bought twice.
        if (IsItemCoinsDoubler(itemList[i]))
        {
            bool doublerOwned = Store.IsNonConsumableWithIdOwned(itemList[i].Id);

            if (MKSingleton<MKPlayer>.Instance.HasCoinsDoubler)
            {
                doublerOwned = true;
            }

            if (doublerOwned)
            {
                if (displayType == 0)
                {
                    // In a list the row button is option[i]; in the detail view the buy button is
                    // always option[0].
                    option[i].SetLock(2);
                }
                else
                {
                    option[0].SetLock(2);
                }

                priceString = "Owned";
                style = priceTextStyle[displayType];
            }
        }

        if (text)
        {
            text.SetStyle(style);
            text.AlterText(priceString);
        }
    }

    private void HidePriceText(SCR_text text, int displayType)
    {
        int[] priceTextStyle = new int[]
        {
            0,
            1
        };
        text.SetStyle(priceTextStyle[displayType]);
        text.AlterText("STORE_LABEL_PRODUCTOFFLINE");
    }

    /// <summary>
    /// Each check reads the current state, and SetState resets the counter, so at most one timed
    /// step fires per frame. Example: after a coin purchase, state 25 waits 0.2 s, then 26 waits
    /// 1.45 s before the result screen is dismissed.
    /// </summary>
    private void UpdateState()
    {
        stateCounter += Time.deltaTime;
        if (state == 20 && stateCounter >= 0.2f)
        {
            DisplayItem();
            SetState(0);
        }

        if (state == 25 && stateCounter >= 0.2f)
        {
            CoinItemWasPurchased();
            SetState(26);
        }

        // Dismisses the "purchased" message and either leaves the shop or rebuilds the list,
        // depending on focus.
        if (state == 26 && stateCounter >= 1.45f)
        {
            ItemCancelled(true);
            SetState(0);
        }

        // Entered after restoring transactions: rebuilds the same category so that ownership and
        // prices reflect the restored purchases.
        if (state == 27 && stateCounter >= 1.45f)
        {
            FinishMenu();
            CreateMenu(itemCategory);
            SetState(0);
        }
    }

    private enum CONS_ENUM_EXAMPLE : int
    {
        ENUM_CAR = 1,
        ENUM_BICYCLE = 2,
        ENUM_BUS = 25234,
    }

    /// <summary>
    /// Builds the list screen for category com. The option array is laid out as item rows, then two
    /// arrows when scrolling is needed, then Restore Purchases, then Back. Example: 6 items give
    /// length 10, with arrows at 6 and 7, restore at 8 and back at 9. With no arrows, 3 items give
    /// restore at 3 and back at 4.
    /// </summary>
    private void PopulateItems(int com)
    {
        menuType = com;
        itemOffset = 0;
        int i = 0;
        int backButtonAction = -1;
        Vector2 optionStart = new Vector2(0f, 0f);
        Vector2 optionAnchor = new Vector2(0.5f, 0.5f);
        Vector2 optionSpacing = SCR_gui.optionSpacing[0];
        backButtonAction = 58;
        // Fills itemName/price or itemList for the category; CreateMenu has already set priceType.
        CategorySetup(0);
        if (itemCategory == CATEGORY_COIN)
        {
            MKEvent.TrackEvent(MKEvent.Store.OpenedInCategory("Coins"));
        }

        itemTotal = 0;
        if (priceType == 0)
        {
            itemTotal = itemName.Length;
        }
        else
        {
            itemTotal = itemList.Count;
        }

        int arrowsTotal = 0;
        if (itemTotal > itemDisplayLimit)
        {
            arrowsTotal = 2;
        }

        optionStart = new Vector2(-0.45f, 0.24f);
        optionSpacing = new Vector2(0f, -0.16f);
        // The two extra slots are for Restore Purchases and Back. With zero items the length is 2,
        // slot 0 stays null, and only Back is created; FinishMenu skips the null slot.
        option = new SCR_icon[itemTotal + 2 + arrowsTotal];
        SCR_input.OptionGridSetup(0, 1, itemTotal + 2 + arrowsTotal);
        if (itemTotal > 0)
        {
            i = 0;
            while (i < itemTotal)
            {
                string name = string.Empty;
                string price = string.Empty;
                if (priceType == 0)
                {
                    name = itemName[i];
                    price = this.price[i].ToString();
                }
                else
                {
                    PurchasableItem item = itemList[i];
                    name = item.name;
                    price = item.localizedPriceString;
                }

                // Example: row 2 sits at (-0.45, 0.24 + 2 * -0.16) = (-0.45, -0.08) before the
                // slider applies itemOffset.
                Vector2 position = optionStart + (optionSpacing * i);
                // Encodes category and row into one action, e.g. category 4, row 2 gives 10402.
                int action = itemCategory * 100 + i + 10000;
                option[i] = SCR_input.CreateOption(null, 4, 1, position, optionAnchor, action, 0, 0, i);
                option[i].AddIcon(16);
                option[i].icon.renderer.material.mainTexture = GetIconTex(i);
                option[i].SetScaleMult(0.72f);
                option[i].gameObject.AddComponent<SCR_iconSlider>();
                option[i].GetComponent<SCR_iconSlider>().StartUp(i, optionStart, optionSpacing, itemDisplayLimit);
                SCR_text[] text = new SCR_text[2];
                Vector2[] textPos = new Vector2[2];
                textPos[0] = new Vector2(2.5f, 0f);
                SCR_icon[] rowIcons = new SCR_icon[1];
                Vector2[] iconPos = new Vector2[1];
                rowIcons[0] = SCR_gui.CreateIcon(10, new Vector2(0f, optionStart.y + optionSpacing.y * i),
                    optionAnchor);
                iconPos[0] = new Vector2(0.45f, 0f);
                text[0] = SCR_gui.CreateText(name, position + new Vector2(0.125f, 0f), optionAnchor, "yellow", "left", 0,
                    90);
                text[0].SetTarget();
                string priceColour = "orange";
                if (priceType == 0)
                {
                    textPos[1] = new Vector2(17.5f, 0f);
                    // Part prices are shown in red when the player cannot afford them.
                    if (MKSingleton<MKPlayer>.Instance.Coins < this.price[i])
                    {
                        priceColour = "red";
                    }
                }
                else
                {
                    priceColour = "white";
                    textPos[1] = new Vector2(19.400002f, 0f);
                    // Product rows start locked with a placeholder price; the UpdateConnectivity
                    // call at the end unlocks them and writes the real price if the store is
                    // online.
                    option[i].SetLock(2);
                }

                text[1] = SCR_gui.CreateText(price, position + new Vector2(0.875f, 0f), optionAnchor, priceColour, "right",
                    10, 90);
                text[1].SetTarget();
                option[i].GetComponent<SCR_iconSlider>().AddText(text, textPos);
                option[i].GetComponent<SCR_iconSlider>().AddIcon(rowIcons, iconPos);
                option[i].GetComponent<SCR_iconSlider>().SetPos(0);
                i++;
            }

            int restorePurchase = option.Length - 2;
            option[restorePurchase] = SCR_input.CreateOption("GENERAL_BUTTON_RESTOREPURCHASES", 0, 1,
                new Vector2(-(0.25f + 0.125f), -0.41f), new Vector2(0.5f, 0.5f), 2500, 0, 0, restorePurchase);
            option[restorePurchase].text.SetScaleMult(0.825f);
            restorePurchaseButton = option[restorePurchase];
            if (arrowsTotal > 0)
            {
                int optionArrowsStartIndex = itemTotal;
                Vector2[] arrowPos = new Vector2[]
                {
                    new Vector2(0f, 0.34f),
                    new Vector2(0f, -0.34f)
                };
                int[] arrowScaleDirection = new int[]
                {
                    1,
                    -1
                };
                i = 0;
                while (i < 2)
                {
                    int optionArrowIndex = optionArrowsStartIndex + i;
                    option[optionArrowIndex] = SCR_input.CreateOption(null, 7, 0, arrowPos[i], new Vector2(0.5f, 0.5f),
                        2000 + i, 0, 0, optionArrowIndex);
                    option[optionArrowIndex].scaleBase[0] = 38f;
                    // The second factor mirrors the lower arrow: 0.55 for the up arrow and -0.55
                    // for the down arrow.
                    option[optionArrowIndex].scaleBase[1] *= arrowScaleDirection[i]*0.55f;
                    option[optionArrowIndex].SetFlashLimit(1);
                    option[optionArrowIndex].isArrow = true;
                    i++;
                }

                // Enables ShiftItems; it is only set when there are more items than fit.
                SCR_input.swipeListOn = true;
            }
        }
        else
        {
            SCR_gui.CreateText("STORE_LABEL_NOTHING_AVAILABLE", new Vector2(0f, 0f), new Vector2(0.5f, 0.75f), "orange",
                "middle", 10, 90);
        }

        SCR_gui.CreateText(categoryTitleKeys[com], SCR_menu.titlePos, SCR_menu.titleAnchor, "yellow", "middle",
            1, 90);
        if (backButtonAction >= 0)
        {
            int optionBackIndex = option.Length - 1;
            option[optionBackIndex] = SCR_input.CreateOption(null, 2, 3, SCR_menu.backButtonPos,
                SCR_menu.backButtonAnchor, backButtonAction, 0, 0, optionBackIndex);
            option[optionBackIndex].AddIcon(0);
            option[optionBackIndex].isBackButton = true;
        }

        SCR_input.OptionGridInitiate(0, true);
        // Applies the current online/offline state to the new rows immediately instead of waiting
        // for the next frame.
        UpdateConnectivity();
    }

    /// <summary>
    /// Entry point for a category list. It sets priceType first, then builds the list when the data
    /// is ready. For store products with no product list yet, it either starts a connection behind
    /// the loading overlay, whose load handler calls CreateMenu again, or shows an offline or empty
    /// message.
    /// </summary>
    public void CreateMenu(int com)
    {
        itemCategory = com;
        CategorySetup(1);
        // Parts need no store data; products need allItems to have been fetched.
        if (priceType == 0 || (priceType == 1 && allItems != null))
        {
            PopulateItems(com);
        }
        else if (allItems == null)
        {
            // A single connection attempt per store is allowed; after that the offline message and
            // a lone Back button are shown instead.
            if (!Store.IsOnline)
            {
                if (!Store.AlreadyTriedToConnect)
                {
                    BFDebug.Log("Store is offline, trying to connect");
                    Initialize();
                    ShowStoreLoadDisplay();
                }
                else
                {
                    SCR_gui.CreateText("STORE_LABEL_OFFLINE_MESSAGE", new Vector2(0f, 0f), new Vector2(0.5f, 0.75f),
                        "orange", "middle", 10, 90);
                    backButton = SCR_input.CreateOption(null, 2, 3, SCR_menu.backButtonPos, SCR_menu.backButtonAnchor,
                        58, 0, 0, 0);
                    backButton.AddIcon(0);
                    backButton.isBackButton = true;
                }
            }
            else
            {
                SCR_gui.CreateText("STORE_LABEL_NOTHING_AVAILABLE", new Vector2(0f, 0f), new Vector2(0.5f, 0.75f),
                    "orange", "middle", 10, 90);
            }
        }
    }

    /// <summary>
    /// Moves the visible window by dir rows, keeping itemOffset between -(itemTotal -
    /// itemDisplayLimit) and 0. Example: 7 items with 4 visible allow offsets from -3 to 0, so dir
    /// = 1 from 0 gives -1.
    /// </summary>
    public void ShiftItems(int dir)
    {
        if (SCR_input.swipeListOn)
        {
            itemOffset -= dir;
            if (itemOffset > 0)
            {
                itemOffset = 0;
            }

            if (itemOffset < -(itemTotal - itemDisplayLimit))
            {
                itemOffset = -(itemTotal - itemDisplayLimit);
            }

            UpdateItems();
        }
    }

    public void UpdateItems()
    {
        for (int i = 0; i < itemTotal; i++)
        {
            option[i].GetComponent<SCR_iconSlider>().SetPos(itemOffset);
        }
    }

    /// <summary>
    /// Two modes: com 1 only selects priceType for the category, and com 0 loads that category's
    /// item data. Callers run mode 1 before mode 0.
    /// </summary>
    public void CategorySetup(int com)
    {
        int i = 0;
        if (itemCategory == CATEGORY_KART || itemCategory == CATEGORY_TIRES || itemCategory == CATEGORY_ACCESSORY ||
            itemCategory == CATEGORY_CHARACTER)
        {
            if (com == 0)
            {
                int categoryItemsTotal = MKTaggedSingleton<MKGameData>.Instance.PartsOwned[itemCategory].Length;
                itemName = new string[categoryItemsTotal];
                // Shares the part-cost array for the category rather than copying it.
                price = SCR_partData.partCost[itemCategory];
                i = 0;
                while (i < categoryItemsTotal)
                {
                    itemName[i] = SCR_partData.GetPartName(0, itemCategory, i);
                    i++;
                }
            }
            else
            {
                priceType = 0;
            }
        }
        else
        {
            if (com == 0)
            {
                itemList = new System.Collections.Generic.List<PurchasableItem>();
                // Coins use two passes so the doubler is listed first and the coin packs follow
                // it; rocket bundles need one pass. A second rocket pass would add each bundle
                // twice.
                int passTotal = 1;
                if (itemCategory == CATEGORY_COIN)
                {
                    // A second pass adds the coin packs after the doubler.
                    passTotal = 2;
                }

                for (int pass = 0; pass < passTotal; pass++)
                {
                    // Reads allItems, so store categories require the product list to be loaded
                    // before mode 0 runs.
                    for (i = 0; i < allItems.Length; i++)
                    {
                        if (itemCategory == CATEGORY_COIN)
                        {
                            if (pass == 0)
                            {
                                if (IsItemCoinsDoubler(allItems[i]))
                                {
                                    itemList.Add(allItems[i]);
                                }
                            }
                            else
                            {
                                if (IsItemCoin(allItems[i]))
                                {
                                    itemList.Add(allItems[i]);
                                }
                            }
                        }

                        if (itemCategory == CATEGORY_ROCKET && IsItemRocketBundle(allItems[i]))
                        {
                            itemList.Add(allItems[i]);
                        }
                    }
                }

                if (itemCategory == CATEGORY_ROCKET)
                {
                    // The rocket screen shows the nitro counter locked with level 1; every other
                    // store screen removes it through CreateNitroButton(false).
                    SCR_icon nitroButton = SCR_menu.CreateNitroButton(true);
                    nitroButton.SetLock(1);
                }
            }
            else
            {
                priceType = 1;
            }

            if (com == 0 && itemCategory != CATEGORY_ROCKET)
            {
                SCR_menu.CreateNitroButton(false);
            }
        }
    }

    /// <summary>
    /// Textures are stored in 20-slot blocks per category, e.g. category 1, item 3 reads slot 23.
    /// The holder prefab is instantiated only to read its texture array, then destroyed.
    /// </summary>
    private Texture GetIconTex(int com)
    {
        GameObject iconHolderObj = Instantiate(SCR_gui.itemIconHolderObj, Vector3.zero, Quaternion.identity) as GameObject;
        Texture icon = iconHolderObj.GetComponent<SCR_itemIconHolder>().itemIconTex[itemCategory * 20 + com];
        Destroy(iconHolderObj);
        return icon;
    }

    /// <summary>
    /// Builds the detail view for itemCurrent in itemCategory. Option 0 is Buy (action 56, or 55
    /// "more coins" when the player cannot afford a part) and option 1 is Cancel (action 57). For
    /// products the Buy button starts locked until UpdateConnectivity sees the store online and
    /// fills priceText.
    /// </summary>
    public void DisplayItem()
    {
        menuType = 1000;
        SCR_gui.CreateDimmer(true);
        // Both modes are needed because the detail view can be reached without a list having been
        // built, e.g. from BackButtonPressed.
        CategorySetup(1);
        CategorySetup(0);
        string name = string.Empty;
        string price = string.Empty;
        string description = string.Empty;
        PurchasableItem purchasableItem = ItemBeingDisplayed;
        // Only store products resolve here; parts fall back to the local name, coin price and
        // description.
        if (purchasableItem != null)
        {
            name = purchasableItem.name;
            description = purchasableItem.localizedDescription;
        }
        else
        {
            name = itemName[itemCurrent];
            price = this.price[itemCurrent] + " " + SCR_gui.GetLocalizationText("STORE_LABEL_COINS");
            description = SCR_partData.GetPartName(1, itemCategory, itemCurrent);
        }

        SCR_text nameText = SCR_gui.CreateText(name, new Vector2(-(0.5f + 0.08f), SCR_menu.titlePos.y + 0.065f),
            new Vector2(0.5f, 1f), "yellow", "upper left", 2, 90);
        nameText.SetCharacterLimit(15);
        SCR_text descriptionText = SCR_gui.CreateText(description, new Vector2(0f, 0.3f), new Vector2(0.5f, 0.5f),
            "white", "upper left", 0, 90);
        descriptionText.SetCharacterLimit(16);
        float buttonOffsetY = -0.05f;
        SCR_gui.CreateText("STORE_LABEL_PURCHASEFOR", new Vector2(0f, buttonOffsetY), new Vector2(0.5f, 0.5f),
            "yellow", "left", 1, 90);
        priceText = SCR_gui.CreateText(price, new Vector2(0f, buttonOffsetY - 0.075f), new Vector2(0.5f, 0.5f),
            "yellow", "left", 1, 90);
        SCR_input.OptionGridSetup(0, 2, 2);
        option = new SCR_icon[2];
        float labelOffset = 0.16f;
        option[0] = SCR_input.CreateOption(string.Empty, 3, 2, new Vector2(0.22f + labelOffset, -0.305f),
            new Vector2(0.5f, 0.5f), 56, 0, 0, 0);
        if (priceType == 0)
        {
            if (MKSingleton<MKPlayer>.Instance.Coins < this.price[itemCurrent])
            {
                option[0].text.AlterText("GENERAL_BUTTON_MORECOINS");
                option[0].action = 55;
                option[0].AddIcon(19);
            }
            else
            {
                option[0].AddIcon(14);
            }
        }
        else
        {
            option[0].AddIcon(14);
        }

        option[1] = SCR_input.CreateOption(null, 3, 3, new Vector2(0.22f - labelOffset, -0.305f), new Vector2(0.5f, 0.5f),
            57, 0, 1, 0);
        option[1].AddIcon(15);
        icon = new SCR_icon[1];
        icon[0] = SCR_gui.CreateIcon(17, new Vector2(-(0.18f + 0.135f), 0f), new Vector2(0.5f, 0.5f));
        icon[0].renderer.material.mainTexture = GetIconTex(itemCurrent);
        SCR_input.OptionGridInitiate(0, true);
        SCR_menu.CreateNitroButton(false);
        if (priceType == 1)
        {
            option[0].SetLock(2);
        }

        UpdateConnectivity();
    }

    /// <summary>
    /// Leaves the shop when the item just closed is the one the shop was opened for; otherwise it
    /// returns to that category's list.
    /// </summary>
    public void ItemCancelled(bool purchaseSuccess)
    {
        FinishMenu();
        if (itemCurrent == itemCurrentFocus && itemCategory == itemCategoryFocus)
        {
            ExitShop(purchaseSuccess);
        }
        else
        {
            CreateMenu(itemCategory);
        }
    }

    private void SetState(int com)
    {
        state = com;
        stateCounter = 0f;
    }

    /// <summary>
    /// Switches to the coin list while keeping the focus fields, so Back later returns to the
    /// focused item.
    /// </summary>
    public void MoreCoins()
    {
        FinishMenu();
        CreateMenu(CATEGORY_COIN);
    }

    /// <summary>
    /// Hands control back to whichever scene opened the shop, selected by SCR_main.gotoScene, then
    /// clears the shop state and closes it so that store events stop updating the screen.
    /// </summary>
    private void ExitShop(bool purchaseSuccess)
    {
        SCR_menu.CreateNitroButton(false);
        if (SCR_main.gotoScene == "menu")
        {
            GameObject.FindWithTag("GameController").GetComponent<SCR_menu>().ReturnFromShop();
        }

        if (SCR_main.gotoScene == "custom vehicle")
        {
            GameObject.FindWithTag("GameController").GetComponent<SCR_customVehicle>().ReturnFromShop(purchaseSuccess);
        }

        ResetShop();
        Close();
    }

    private void ResetShop()
    {
        SetState(0);
        itemTotal = 0;
        itemCurrent = 0;
        itemCategory = 0;
        itemCurrentFocus = -1;
        itemCategoryFocus = -1;
        menuType = -1;
    }

    /// <summary>
    /// When the player wandered into another category, e.g. coins via MoreCoins, Back reopens the
    /// focused item's detail view; from the focused category itself it leaves the shop.
    /// </summary>
    public void BackButtonPressed()
    {
        FinishMenu();
        if (itemCategory != itemCategoryFocus)
        {
            itemCategory = itemCategoryFocus;
            itemCurrent = itemCurrentFocus;
            DisplayItem();
        }
        else
        {
            if (null != backButton)
            {
                backButton.Kill();
            }

            ExitShop(false);
        }
    }

    /// <summary>
    /// Every 1.5 s it spawns the next word texture at the next spawn spot. The two indices wrap
    /// independently (6 words, 4 spots), so the same word/spot pairing repeats every 12 spawns.
    /// </summary>
    private void UpdateWords()
    {
        wordCounter += Time.deltaTime;
        if (wordCounter >= 1.5f)
        {
            wordCounter = 0f;
            int dogeWordSelect = wordOrder[wordCurrent];
            GameObject dogeWordClone =
                Instantiate(dogeWordObj, new Vector3(wordPos[wordPosCurrent].x, -16f, wordPos[wordPosCurrent].y),
                    Quaternion.identity) as GameObject;
            dogeWordClone.GetComponent<SCR_dogeWord>()
                .StartUp(dogeWordTex[dogeWordSelect], wordScaleX[dogeWordSelect], wordSpeed[wordPosCurrent]);
            wordCurrent++;
            if (wordCurrent == wordOrder.Length)
            {
                wordCurrent = 0;
            }

            wordPosCurrent++;
            if (wordPosCurrent == wordPos.Length)
            {
                wordPosCurrent = 0;
            }
        }
    }

    /// <summary>
    /// Coin-priced parts are bought locally after a 0.2 s delay (state 25). Store products go to
    /// the store behind the loading overlay, and the outcome arrives through the store event
    /// handlers. When offline, the failure coroutine runs instead.
    /// </summary>
    public void AttemptToPurchase()
    {
        FinishMenu();
        if (priceType == 0)
        {
            SetState(25);
        }
        else
        {
            SetState(0);
            if (Store.IsOnline)
            {
                ShowStoreLoadDisplay();
                PurchaseProduct(itemList[itemCurrent].Id);
            }
            else
            {
                ShowStoreLoadDisplay();
                StartCoroutine(CONST_ROUTINE_STORE_FAILED);
                SetStoreLoadDisplayText("STORE_LABEL_OFFLINE_MESSAGE");
            }
        }
    }

    #region purchasing

    /// <summary>
    /// Reads the amount from the last dot-separated segment of the product id, e.g. "a.coins.500"
    /// gives 500. An unparsable segment asserts and yields 0.
    /// </summary>
    private int QuantityInItem(PurchasableItem obj)
    {
        char[] delimiter = {'.'};
        string[] idParts = obj.Id.Split(delimiter);
        string quantityText = idParts[idParts.Length - 1];
        int quantity = 0;
        bool parsed = int.TryParse(quantityText, out quantity);
        BFDebug.Assert(parsed);
        return quantity;
    }

    private bool IsItemCoin(PurchasableItem obj)
    {
        // Excludes the doubler, whose id also contains "coins", so ItemWasPurchased reaches the
        // doubler branch for it.
        return obj.Id.Contains(CONST_COINS_KEYWORD) && !obj.Id.Contains(CONST_DOUBLER_KEYWORD);
    }

    private bool IsItemCoinsDoubler(PurchasableItem obj)
    {
        return obj.Id.Contains("coins.doubler");
    }

    private bool IsItemRocketBundle(PurchasableItem obj)
    {
        return obj.Id.Contains(CONST_ROCKETS_KEYWORD);
    }

    /// <summary>
    /// Grants the purchased goods and saves. The store-complete handler calls it before checking
    /// IsOpened, so a purchase is granted even when the shop screen is closed. Branch order
    /// matters: an id containing both "coins" and "rockets" is treated as coins.
    /// </summary>
    private void ItemWasPurchased(PurchasableItem obj)
    {
        if (IsItemCoin(obj))
        {
            var coinsQuantity = QuantityInItem(obj);
            BFDebug.Log("Adding coins: " + coinsQuantity);
            MKSingleton<MKPlayer>.Instance.AddCoins(coinsQuantity);
            SCR_gui.UpdateCoins();
            MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
        }
        else if (IsItemRocketBundle(obj))
        {
            var nitroQuantity = QuantityInItem(obj);
            BFDebug.Log("Adding nitro: " + nitroQuantity);
            MKSingleton<MKPlayer>.Instance.AddNitros(nitroQuantity);
            SCR_menu.UpdateNitroText();
            MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
        }
        else if (IsItemCoinsDoubler(obj))
        {
            MKSingleton<MKPlayer>.Instance.ActivateCoinsMultiplier(2);
            MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
        }

        GetComponent<SCR_sound>().Play(0);
    }

    #endregion

    /// <summary>
    /// Completes a coin-priced part purchase: marks the part owned, deducts its price, saves, and
    /// refreshes the custom-vehicle preview for karts, tires and accessories.
    /// </summary>
    private void CoinItemWasPurchased()
    {
        MKEvent.TrackEvent(MKEvent.Store.CoinsPurchase(itemName[itemCurrent]));
        SCR_gui.CreateText(itemName[itemCurrent], new Vector2(0f, 0.1f), new Vector2(0.5f, 0.5f), "yellow", "middle", 2,
            90);
        SCR_gui.CreateText("STORE_LABEL_PURCHASED", new Vector2(0f, -0.06f), new Vector2(0.5f, 0.5f), "orange", "middle",
            11, 90);
        GetComponent<SCR_sound>().Play(0);
        // Ownership is written before coins are spent; both are persisted by the single Save at
        // the end.
        MKTaggedSingleton<MKGameData>.Instance.PartsOwned[itemCategory][itemCurrent] = 1;
        int coinCost = price[itemCurrent];
        MKSingleton<MKPlayer>.Instance.UseCoins(coinCost);
        SCR_gui.UpdateCoins();
        if (itemCategory == SCR_partData.CATEGORY_KART || itemCategory == SCR_partData.CATEGORY_TIRE ||
            itemCategory == SCR_partData.CATEGORY_ACCESSORY)
        {
            // This path expects a GameController object that carries SCR_customVehicle.
            SCR_customVehicle customVehicle = GameObject.FindWithTag("GameController").GetComponent<SCR_customVehicle>();
            if (itemCategory == SCR_partData.CATEGORY_KART)
            {
                customVehicle.ChangeVehicle(0);
            }

            if (itemCategory == SCR_partData.CATEGORY_TIRE)
            {
                customVehicle.ChangeTire(0);
            }

            if (itemCategory == SCR_partData.CATEGORY_ACCESSORY)
            {
                customVehicle.ChangeAccessory(0);
            }
        }

        MKTaggedSingleton<MKGameDataSaver>.Instance.Save();
    }

    /// <summary>
    /// Tears down the current list or detail view: texts created with 90 as their last argument,
    /// the dimmer, icons and options. Null and already-destroyed slots are skipped, so it is
    /// harmless to call twice.
    /// </summary>
    public void FinishMenu()
    {
        int i = 0;
        SCR_gui.RemoveText(90);
        SCR_gui.CreateDimmer(false);
        if (icon != null)
        {
            i = 0;
            while (i < icon.Length)
            {
                if (icon[i])
                {
                    icon[i].Kill();
                }

                i++;
            }
        }

        if (option != null)
        {
            i = 0;
            while (i < option.Length)
            {
                if (option[i])
                {
                    option[i].Kill();
                }

                i++;
            }
        }
    }

    public void NewMenu(int com)
    {
        FinishMenu();
        menuType = com;
        SetState(15);
    }

    /// <summary>
    /// Marks a store operation as pending and shows the spinner, the "connecting" text, Cancel
    /// (action 2501) and a dimmer on layer 16. The widgets are created only once, so a repeated
    /// call just keeps storeWaiting set.
    /// </summary>
    private void ShowStoreLoadDisplay()
    {
        storeWaiting = true;
        if (!loadingOn)
        {
            loadingOn = true;
            loadIcon = SCR_gui.CreateIcon(18, new Vector2(0f, 0.1f), new Vector2(0.5f, 0.5f));
            loadIcon.StartLoadSpin();
            loadIcon.gameObject.layer = 16;
            loadText = SCR_gui.CreateText("STORE_LABEL_CONNECTING", new Vector2(0f, -0.05f), new Vector2(0.5f, 0.5f),
                "yellow", "middle", 10, 125);
            loadText.SetScaleMult(0.7f);
            loadText.SetGlower();
            loadText.gameObject.layer = 16;
            cancelButton = SCR_input.CreateOption("GENERAL_BUTTON_CANCEL", 0, 0, new Vector2(0f, -0.175f),
                new Vector2(0.5f, 0.5f), 2501, 0, 0, 0);
            cancelButton.gameObject.layer = 16;
            cancelButton.zDefault = 5f;
            cancelButton.UpdatePos();
            dimmer = SCR_gui.CreateIcon(14, new Vector2(0f, 0f), new Vector2(0.5f, 0.5f));
            dimmer.zDefault = 4.5f;
            dimmer.SetScale();
            dimmer.gameObject.layer = 16;
        }
    }

    public void CancelConnecting()
    {
        HideStoreLoadDisplay();
        ExitShop(false);
    }

    /// <summary>
    /// IsOpened gates every store event handler, so events that arrive while the shop is closed
    /// leave the screen untouched.
    /// </summary>
    public void PrepareToOpen()
    {
        if (!IsOpened)
        {
            BFDebug.Log("Opening shop");
            IsOpened = true;
        }
    }

    public void Close()
    {
        if (IsOpened)
        {
            BFDebug.Log("Closing shop");
            IsOpened = false;
        }
    }

    /// <summary>
    /// Clears the pending flag even when no overlay is showing; the widgets are killed only when
    /// they exist.
    /// </summary>
    private void HideStoreLoadDisplay()
    {
        storeWaiting = false;
        if (loadingOn)
        {
            loadingOn = false;
            loadText.Kill();
            loadIcon.Kill();
            dimmer.Kill();
            cancelButton.Kill();
        }
    }

    /// <summary>
    /// No-op unless the loading overlay is showing; the text key is localized before display.
    /// </summary>
    public void SetStoreLoadDisplayText(string text)
    {
        if (loadingOn)
        {
            loadText.AlterText(Language.Get(text));
        }
    }

    /// <summary>
    /// Leaves the shop or returns to the list, then forces the idle state so no timed step fires
    /// afterwards.
    /// </summary>
    public void PurchaseFail()
    {
        ItemCancelled(false);
        SetState(0);
    }

    /// <summary>
    /// Opens the coin list as the shop's own focus, so Back and Cancel from it exit the shop. It is
    /// ignored while a timed step is running or when the coin list is already up; an existing menu
    /// is torn down first.
    /// </summary>
    public void BuyCoins()
    {
        if (state == 0 && menuType != CATEGORY_COIN)
        {
            if (menuType >= 0)
            {
                FinishMenu();
            }

            itemCategoryFocus = CATEGORY_COIN;
            itemCurrentFocus = -1;
            CreateMenu(CATEGORY_COIN);
        }
    }

    /// <summary>
    /// The restoring flag suppresses the per-item "purchased" text while restored items come back
    /// through the purchase-complete handler.
    /// </summary>
    public void AttemptToRestorePurchases()
    {
        BFDebug.Assert(!IsRestoringTransactions);
        IsRestoringTransactions = true;
        FinishMenu();
        ShowStoreLoadDisplay();
        BFStore.SharedInstance.RestoreTransactions();
    }

    /// <summary>
    /// True while a store operation shown by the loading overlay has not finished; the load and
    /// failure handlers use it to decide whether to rebuild the menu or leave the shop.
    /// </summary>
    private bool storeWaiting;

    private PurchasableItem[] allItems;

    /// <summary>
    /// Mirrors OnEnable so that a disabled shop receives no store events; the handlers are removed
    /// only when a store instance exists.
    /// </summary>
    private void OnDisable()
    {
        BFDebug.Assert(Store);
        if (BFStore.HasInstance)
        {
            Store.OnStoreDidConnect -= HandleOnStoreLoaded;
            Store.OnStoreDidFailToConnect -= HandleOnStoreFailedToLoad;
            Store.OnStoreDidFailPurchase -= HandleOnStoreDidFailPurchase;
            Store.OnStoreDidCompletePurchase -= HandleOnStoreDidCompletePurchase;
            Store.OnStoreDidCancelPurchase -= HandleOnStoreDidCancelPurchase;
            Store.OnStoreDidRestoreTransactions -= HandleOnStoreDidRestoreTransactions;
            Store.OnStoreDidNotRestoreTransactions -= HandleOnStoreDidNotRestoreTransactions;
        }
    }

    private void OnEnable()
    {
        Store.OnStoreDidConnect += HandleOnStoreLoaded;
        Store.OnStoreDidFailToConnect += HandleOnStoreFailedToLoad;
        Store.OnStoreDidFailPurchase += HandleOnStoreDidFailPurchase;
        Store.OnStoreDidCompletePurchase += HandleOnStoreDidCompletePurchase;
        Store.OnStoreDidCancelPurchase += HandleOnStoreDidCancelPurchase;
        Store.OnStoreDidRestoreTransactions += HandleOnStoreDidRestoreTransactions;
        Store.OnStoreDidNotRestoreTransactions += HandleOnStoreDidNotRestoreTransactions;
    }

    public void Initialize()
    {
        Debug.LogWarning("Initializing shop");
        BFDebug.Assert(Store);
        if (!Store.IsOnline)
        {
            Store.Connect();
        }
    }

    /// <summary>
    /// Returns an empty string while the store is offline.
    /// </summary>
    private string ProductPrice(string productStr)
    {
        BFDebug.Assert(Store);
        string price = string.Empty;
        if (Store.IsOnline)
        {
            price = Store.ProductWithId(productStr).localizedPriceString;
        }

        return price;
    }

    /// <summary>
    /// Calls ShowStoreLoadDisplay again for callers that have not shown the overlay; the loadingOn
    /// guard makes the repeat harmless.
    /// </summary>
    private void PurchaseProduct(string productStr)
    {
        ShowStoreLoadDisplay();
        if (Store.IsOnline)
        {
            Store.BuyProduct(productStr);
        }
        else
        {
            StartCoroutine(CONST_ROUTINE_STORE_FAILED);
            SetStoreLoadDisplayText("STORE_LABEL_OFFLINE_MESSAGE");
        }
    }

    private void HandleOnStoreDidFailPurchase(PurchasableItem obj)
    {
        if (IsOpened)
        {
            BFDebug.Log("Store purchase failed " + obj.Id);
            MKEvent.TrackEvent(MKEvent.Store.IAPFailed(obj.Id));
            SetStoreLoadDisplayText("STORE_LABEL_PURCHASE_FAILED_MESSAGE");
            StartCoroutine(CONST_ROUTINE_STORE_FAILED);
        }
    }

    /// <summary>
    /// Grants the goods first, then updates the screen only while open. State 26 dismisses the
    /// result after 1.45 s.
    /// </summary>
    private void HandleOnStoreDidCompletePurchase(PurchasableItem obj)
    {
        ItemWasPurchased(obj);
        if (IsOpened)
        {
            BFDebug.Log("Store purchase succeeded " + obj.Id);
            HideStoreLoadDisplay();
            if (!IsRestoringTransactions)
            {
                MKEvent.TrackEvent(MKEvent.Store.IAPCompleted(obj.Id));
                SCR_gui.CreateText(obj.name, new Vector2(0f, 0.1f), new Vector2(0.5f, 0.5f), "yellow", "middle", 2, 90);
                SCR_gui.CreateText("STORE_LABEL_PURCHASED", new Vector2(0f, -0.06f), new Vector2(0.5f, 0.5f), "orange",
                    "middle", 11, 90);
            }

            SetState(26);
        }
    }

    private void HandleOnStoreDidCancelPurchase(PurchasableItem obj)
    {
        if (IsOpened)
        {
            BFDebug.Log("Store purchase cancelled " + obj.Id);
            MKEvent.TrackEvent(MKEvent.Store.IAPCanceled(obj.Id));
            StartCoroutine(CONST_ROUTINE_STORE_FAILED);
            SetStoreLoadDisplayText("STORE_LABEL_PURCHASE_CANCELLED_MESSAGE");
        }
    }

    /// <summary>
    /// Logs the billing errors. If an operation was pending, the shop is closed entirely; if only
    /// the overlay was showing, it is hidden.
    /// </summary>
    private void HandleOnStoreFailedToLoad()
    {
        if (IsOpened)
        {
            BFDebug.Log("Store failed to load. Unibiller errors are: " + Unibiller.Errors);
            foreach (UnibillError error in Unibiller.Errors)
            {
                BFDebug.Log("Error " + error);
            }

            if (loadingOn && !storeWaiting)
            {
                HideStoreLoadDisplay();
            }

            if (storeWaiting)
            {
                HideStoreLoadDisplay();
                FinishMenu();
                ExitShop(false);
            }
        }
    }

    /// <summary>
    /// Caches the product list. If a menu was waiting on the connection, the same category is
    /// rebuilt now that allItems is set.
    /// </summary>
    private void HandleOnStoreLoaded()
    {
        if (IsOpened)
        {
            BFDebug.Log("Store did load");
            storeOnline = true;
            allItems = BFStore.SharedInstance.Products();
            if (storeWaiting)
            {
                HideStoreLoadDisplay();
                CreateMenu(itemCategory);
            }
        }
    }

    /// <summary>
    /// State 27 rebuilds the current category after 1.45 s, beneath the success message.
    /// </summary>
    private void HandleOnStoreDidRestoreTransactions()
    {
        if (IsOpened)
        {
            MKEvent.TrackEvent(MKEvent.Store.IAPsRestored);
            IsRestoringTransactions = false;
            SetState(27);
            HideStoreLoadDisplay();
            SCR_gui.CreateText("STORE_LABEL_RESTORE_SUCCESS", new Vector2(0f, 0f), new Vector2(0.5f, 0.5f), "orange",
                "middle", 10, 90);
        }
    }

    private void HandleOnStoreDidNotRestoreTransactions()
    {
        if (IsOpened)
        {
            IsRestoringTransactions = false;
            StartCoroutine(CONST_ROUTINE_STORE_FAILED);
            SetStoreLoadDisplayText("FAILED TO RESTORE PURCHASES");
        }
    }

    /// <summary>
    /// Started by name through CONST_ROUTINE_STORE_FAILED. It waits 1.6 s so the failure message
    /// can be read, then hides the overlay, resets input options and either leaves the shop or
    /// returns to the list through PurchaseFail.
    /// </summary>
    private System.Collections.IEnumerator StoreFailed()
    {
        yield return new WaitForSeconds(1.6f);
        if (IsOpened)
        {
            HideStoreLoadDisplay();
            SCR_input.ResetOptions(0);
            PurchaseFail();
        }
    }
}
