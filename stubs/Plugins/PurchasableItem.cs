// Stand-in for Unibill's PurchasableItem: one product of the store catalogue
// (Resources/Data/store.txt), as BFStore hands it out.

public class PurchasableItem
{
	public PurchasableItem(string id, string name, string localizedDescription, string localizedPriceString)
	{
		Id = id;
		this.name = name;
		this.localizedDescription = localizedDescription;
		this.localizedPriceString = localizedPriceString;
	}

	// The product id; its last dot-separated part is the quantity (SCR_shop.QuantityInItem).
	public string Id { get; private set; }

	public string name { get; private set; }

	public string localizedDescription { get; private set; }

	public string localizedPriceString { get; private set; }
}
