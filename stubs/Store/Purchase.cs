// Stand-in for the store billing plugin's purchase record (no billing service): the product id.
public class Purchase
{
	public string productId;

	public Purchase(string productId)
	{
		this.productId = productId;
	}

	public static implicit operator string(Purchase purchase)
	{
		return purchase.productId;
	}
}
