/*
 * Handles a fulfilled product ID by logging only. One hard-coded ID gets a success line, and every
 * other ID is logged as unrecognized.
 */
using UnityEngine;

namespace UnityEngine.Purchasing
{
    [AddComponentMenu("")] // Hide in inspector
    public class DemoInventory : MonoBehaviour
    {
        public void Fulfill(string productId)
        {
            switch(productId)
            {
				case "100.gold.coins":
					Debug.Log("You Got Money!");
                    break;
                default:
                    Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                    break;
            }
        }
    }
}
