using UnityEngine;

/// <summary>
/// Base of the store pay components: buyItem keeps the item and starts the store purchase in the
/// subclass; the subclass ends every purchase with success() or faild(), which tell the screen.
/// </summary>
public class PayComponent : MonoBehaviour
{
	public delegate void paySuccessed(string productid, string saleid);
	public delegate void payFaild();

	public event paySuccessed PaySuccess;
	public event payFaild PayFaild;

	protected ShopItemData shopitem;

	public virtual void buyItem(ShopItemData temp)
	{
		shopitem = temp;
	}

	protected void success()
	{
		if (PaySuccess != null)
		{
			PaySuccess(shopitem.id, shopitem.saleid);
		}
	}

	protected void faild()
	{
		if (PayFaild != null)
		{
			PayFaild();
		}
	}
}
