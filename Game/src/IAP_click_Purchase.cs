using UnityEngine;

/// <summary>
/// Buy button of one store product: gold, the bank withdraw or days of the booster in
/// Tokens.booster. Once the store answers paid, the product is given and saved, and the window
/// above hears OnPurchasedBankWithdraw (bank) or OnPurchasedIAP.
/// </summary>
public class IAP_click_Purchase : MonoBehaviour
{
	public string productId;
	public string price;
	public int gold;
	public bool bankWithdraw;
	public int boosterDays;
	public TextMesh tmName;
	public TextMesh tmPrice;
	/// <summary>
	/// Translation keys (or plain formats) for the name ({0}: the gold) and the price.
	/// </summary>
	public string nameTextFormat = "{0}";
	public string priceTextFormat = "{0}";

	public void OnEnable()
	{
		if(tmName != null)
			tmName.text = Trl.GetFormat(nameTextFormat, bankWithdraw ? Premium.GetBankValue() : gold);
		if(tmPrice != null)
			tmPrice.text = Trl.GetFormat(priceTextFormat, price);
	}

	public void Click()
	{
		if(!IAPManager.Instance().Purchase(productId))
			return;

		if(bankWithdraw)
			Premium.WithdrawBank();
		else if(boosterDays > 0)
			Premium.AddBooster(Tokens.booster, boosterDays);
		else
			Player.AddGold(gold);
		Player.Save();

		gameObject.SendMessageUpwards(bankWithdraw ? "OnPurchasedBankWithdraw" : "OnPurchasedIAP", this, SendMessageOptions.DontRequireReceiver);
	}
}
