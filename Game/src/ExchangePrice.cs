/*
 * On enable, writes the exchange rate for the selected currency into its TextMesh. Other eCash
 * values leave the text unchanged.
 */
using UnityEngine;

public class ExchangePrice : MonoBehaviour {
	public eCash type;

	public void OnEnable () {
		TextMesh tm = GetComponent<TextMesh>();
		if(type == eCash.gold){
			tm.text = "1:" + Player.GoldFuelPrice();
		}
		if(type == eCash.silver){
			tm.text = "1:" + Player.SilverPrice();
		}
		if(type == eCash.fuel){
			tm.text = "5:" + Player.FuelPrice();
		}
	}
}
