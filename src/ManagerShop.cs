/*
 * Shop UI behaviour that registers itself with CustomPurchaser.Instance in Start, then forwards
 * each click to that singleton as a one-life, five-life, one-mine or five-mine purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerShop : MonoBehaviour 
{


	void Start ()
	{
		// CustomPurchaser.Instance must already exist when this Start runs.
		CustomPurchaser.Instance.SetManagerShop (this);
	}

	public void Initialize ()
	{
		


	}

	public void ClickOnOneLifeUp ()
	{
		CustomPurchaser.Instance.BuyOneLife ();
		
	}
	public void ClickOnFiveLifeUp()
	{
		CustomPurchaser.Instance.BuyFiveLifes ();
	}

	public void ClickOnOneMineUp ()
	{
		CustomPurchaser.Instance.BuyOneMine ();
		
	}
	public void ClickOnFiveMineUp()
	{
		CustomPurchaser.Instance.BuyFiveMines ();
	}

	public void ShowPanelBuying ()
	{

	}

	public void Success ()
	{

	}

	public void Fail ()
	{
		
	}

	public void ClosePanelBuying()
	{
		

	}

	public void ClosePanelShop()
	{


	}
}
