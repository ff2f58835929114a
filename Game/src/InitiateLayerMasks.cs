using UnityEngine;

//Init layer masks which doesnt work in AIPilot class initiation
public class InitiateLayerMasks : MonoBehaviour {
	public void Awake () {
		AIPilot.groundLayerMask = LayerMask.GetMask("Ground");
		AIPilot.hullLayerMask = LayerMask.GetMask("Hull");
		// The combined mask hits colliders on either the Hull or the Ground layer.
		AIPilot.hullGroundLayerMask = LayerMask.GetMask("Hull") | LayerMask.GetMask("Ground");
	}
}
