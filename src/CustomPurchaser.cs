using UnityEngine;

/// <summary>
/// Hands shop purchases to the store's billing and credits what was paid for.
/// </summary>
public class CustomPurchaser : MonoBehaviour
{
	public static CustomPurchaser Instance;

	private ManagerShop shop;

	void Awake ()
	{
		Instance = this;
	}

	public void SetManagerShop (ManagerShop shop)
	{
		this.shop = shop;
	}

	public void BuyOneLife ()
	{
		Buy ("life_1", "boughtLifes", 1);
	}

	public void BuyFiveLifes ()
	{
		Buy ("lifes_5", "boughtLifes", 5);
	}

	public void BuyOneMine ()
	{
		Buy ("mine_1", "boughtMines", 1);
	}

	public void BuyFiveMines ()
	{
		Buy ("mines_5", "boughtMines", 5);
	}

	/// <summary>
	/// Paid: adds amount to the PlayerPrefs key that the next new game or retry spends.
	/// </summary>
	private void Buy (string productId, string key, int amount)
	{
		if (StoreBilling.Purchase (productId))
		{
			PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + amount);
			shop.Success ();
		}
		else
			shop.Fail ();
	}
}
