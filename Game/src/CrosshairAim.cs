/*
 * Shows a marker between the camera and PlaneSteering.aimTarget and hides it when there is no
 * target. When the marker turns on for a target, it announces that target's short plane name.
 */
using UnityEngine;

public class CrosshairAim : MonoBehaviour {
	Renderer r;

	public void Start()
	{
		r = GetComponent<Renderer>();
		transform.localScale = new Vector3(5f, 3f, 3f) * 0.7f;
	}

	public void LateUpdate()
	{
		if(r.enabled && PlaneSteering.aimTarget == null){
			r.enabled = false;
			return;
		}
		
		if(PlaneSteering.aimTarget == null)
			return;
		
		if(!r.enabled){
			PlaneBody pb = PlaneSteering.aimTarget.GetComponent<PlaneBody>();
			if(pb != null)
				Message.Show(Trl.Get("tAimed")+"\n"+pb.GetPlaneNameShort(), 2f);
		}
			
		r.enabled = true;
		transform.position = PlaneCamera.t.position;
		transform.LookAt(PlaneSteering.aimTarget.transform);
		// The marker is moved 50 units from the camera toward the target, so it always sits at the
		// same distance.
		transform.position += transform.forward * 50;
	}
}
