// Stand-in for BFStore, the maker's wrapper round the Unibill billing plug-in. The catalogue is
// read from the data file Resources/Data/store.txt, one product a line:
//     id|consumable or nonconsumable|name|description|price
// (lines starting with # are comments). Events fire at once, inside the call that causes them.
// It answers unpaid: a purchase fails unless code has set PaysPurchases, and a restore finds
// nothing but what was paid for in this way.

using System;
using System.Collections.Generic;

public class BFStore
{
	private const string CataloguePath = "Data/store";

	private static BFStore sharedInstance;

	private PurchasableItem[] products = new PurchasableItem[0];
	private List<string> nonConsumableIds = new List<string>();
	private List<string> ownedIds = new List<string>();

	public static bool HasInstance
	{
		get { return sharedInstance != null; }
	}

	public static BFStore SharedInstance
	{
		get
		{
			if (sharedInstance == null)
			{
				sharedInstance = new BFStore();
			}

			return sharedInstance;
		}
	}

	public event Action OnStoreDidConnect;
	public event Action OnStoreDidFailToConnect;
	public event Action<PurchasableItem> OnStoreDidCompletePurchase;
	public event Action<PurchasableItem> OnStoreDidFailPurchase;
	// There is no purchase dialog to cancel here, so this never fires.
	public event Action<PurchasableItem> OnStoreDidCancelPurchase
	{
		add { }
		remove { }
	}

	public event Action OnStoreDidRestoreTransactions;
	public event Action OnStoreDidNotRestoreTransactions;

	// Connected, and the network still there.
	public bool IsOnline { get { return connected && NetworkAvailable; } }
	private bool connected;

	// The phone's network; a test's own code may take it away.
	public bool NetworkAvailable = true;

	public bool AlreadyTriedToConnect { get; private set; }

	// False: every purchase fails. Only a test's own code sets it, to have purchases paid.
	public bool PaysPurchases;

	public void Connect()
	{
		AlreadyTriedToConnect = true;
		connected = NetworkAvailable && ReadCatalogue();
		if (IsOnline)
		{
			Unibiller.Errors = new UnibillError[0];
			if (OnStoreDidConnect != null)
			{
				OnStoreDidConnect();
			}
		}
		else
		{
			if (OnStoreDidFailToConnect != null)
			{
				OnStoreDidFailToConnect();
			}
		}
	}

	public PurchasableItem[] Products()
	{
		return products;
	}

	// Null when the catalogue has no such product.
	public PurchasableItem ProductWithId(string id)
	{
		foreach (PurchasableItem product in products)
		{
			if (product.Id == id)
			{
				return product;
			}
		}

		return null;
	}

	public void BuyProduct(string id)
	{
		PurchasableItem product = ProductWithId(id);
		bool known = product != null;
		if (!known)
		{
			product = new PurchasableItem(id, id, string.Empty, string.Empty);
		}

		if (!PaysPurchases || !IsOnline || !known)
		{
			if (OnStoreDidFailPurchase != null)
			{
				OnStoreDidFailPurchase(product);
			}

			return;
		}

		if (nonConsumableIds.Contains(id) && !ownedIds.Contains(id))
		{
			ownedIds.Add(id);
		}

		if (OnStoreDidCompletePurchase != null)
		{
			OnStoreDidCompletePurchase(product);
		}
	}

	// Hands out again each non-consumable paid for, then reports the restore as done.
	public void RestoreTransactions()
	{
		if (!IsOnline)
		{
			if (OnStoreDidNotRestoreTransactions != null)
			{
				OnStoreDidNotRestoreTransactions();
			}

			return;
		}

		foreach (string id in ownedIds)
		{
			PurchasableItem product = ProductWithId(id);
			if (product != null && OnStoreDidCompletePurchase != null)
			{
				OnStoreDidCompletePurchase(product);
			}
		}

		if (OnStoreDidRestoreTransactions != null)
		{
			OnStoreDidRestoreTransactions();
		}
	}

	public bool IsNonConsumableWithIdOwned(string id)
	{
		return ownedIds.Contains(id);
	}

	private bool ReadCatalogue()
	{
		UnityEngine.TextAsset asset = UnityEngine.Resources.Load(CataloguePath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		if (asset == null)
		{
			Unibiller.Errors = new UnibillError[] { UnibillError.UNIBILLER_MISSING_CONFIG };
			return false;
		}

		List<PurchasableItem> items = new List<PurchasableItem>();
		List<string> nonConsumables = new List<string>();
		foreach (string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.Trim().TrimStart('\uFEFF');
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}

			string[] fields = line.Split('|');
			if (fields.Length != 5 || (fields[1].Trim() != "consumable" && fields[1].Trim() != "nonconsumable"))
			{
				UnityEngine.Debug.LogError("BFStore: bad catalogue line: " + line);
				Unibiller.Errors = new UnibillError[] { UnibillError.UNIBILLER_INVALID_CONFIG };
				return false;
			}

			string id = fields[0].Trim();
			items.Add(new PurchasableItem(id, fields[2].Trim(), fields[3].Trim(), fields[4].Trim()));
			if (fields[1].Trim() == "nonconsumable")
			{
				nonConsumables.Add(id);
			}
		}

		products = items.ToArray();
		nonConsumableIds = nonConsumables;
		return true;
	}
}
