/*
 * Shows the premium bank balance and compares it with Premium.minimumBankValueToPurchaseWithdraw
 * to show either the withdraw purchase button or the not-enough-gold notice; the view is rebuilt
 * every time the window is enabled.
 */
using UnityEngine;

public class BankWindow : MonoBehaviour 
{
    public IAP_click_Purchase withdrawPurchase;
    public TextMesh premiumBankDescription;
    public GameObject infoNotEnoughGold;

    void Awake()
    {
        withdrawPurchase.priceTextFormat = "tIAPPriceFormat";
    }

	void OnEnable()
	{
        UpdateItems();
	}

    void UpdateItems()
    {
        premiumBankDescription.text = Trl.Get("tBank_D");
        if(Premium.GetBankValue() > 0)
            premiumBankDescription.text += "\n" + Trl.GetFormat("tBank_DepositsValue", Premium.GetBankValue().ToString());
        if(Premium.GetBankValue() < Premium.minimumBankValueToPurchaseWithdraw)
        {
            withdrawPurchase.gameObject.SetActive(false);
            infoNotEnoughGold.SetActive(true);
        }
        else
        {
            withdrawPurchase.gameObject.SetActive(true);
            infoNotEnoughGold.SetActive(false);
        }
        // Tells listeners on the text object that the text changed; if nothing handles the
        // message, it is ignored.
        premiumBankDescription.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }

    void OnPurchasedBankWithdraw(IAP_click_Purchase purchase)
    {
        UpdateItems();
        // The refreshed description is replaced by the withdraw message, and the notice is hidden
        // even when the new balance is below the minimum.
        premiumBankDescription.text = Trl.Get("tBank_withdraw");
        premiumBankDescription.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
        infoNotEnoughGold.SetActive(false);
    }
}
