/*
 * Base-scene camera rig that orbits and zooms around a pivot, placing the child cam at minus the
 * zoom distance on local z. LookAtPlane sets a target position, rotation and zoom, and Update
 * eases toward them; input is ignored until zoom is within 0.3 of the target, and after that drag,
 * pinch and joystick steer the view. A zoom at or below switchZoom activates inside instead of
 * outside, and inside uses the tighter viewMin and zoomH limits. Target and view values are static
 * fields.
 */
using UnityEngine;
using System.Collections;

public class BaseCamera : MonoBehaviour {
	public static BaseCamera instance;

	private static Vector3 newPos;
	private static Quaternion newRot;
	private static float newZoom = 100f;
	private bool blockView = false;
	/// <summary>
	/// Nested lock count: while it is above zero, Update skips all user input, but the LookAtPlane
	/// zoom animation still runs.
	/// </summary>
	private int lockCameraCounter = 0;

	private static float viewV = 12f;
	private static float zoom = 100f;

	public static int zoomMax = 200;
	public static int zoomMin = 70;
    public static int zoomHMax = 15;
    public static int zoomHMin = 10;
	public float switchZoom = 17f;
	
	private static float viewMin = 6f;

	public bool screenshots;

	public Transform cam;
	public GameObject inside, outside;

    private int lastJoystickCameraZoomDir;

    /// <summary>
    /// Frames left during which Update reapplies the pitch and zoom clamps even without input, so
    /// that new limits from UpdateViewParams take effect.
    /// </summary>
    private static int changeView = 0;

	public static void IncreaseCameraLock()
	{
		if (instance)
			instance.lockCameraCounter++;
	}

	public static void DecreaseCameraLock()
	{
		if (instance) {
			if (instance.lockCameraCounter > 0)
				instance.lockCameraCounter--;
			else
				Debug.LogError("Invalid counter");
		}
	}

	public void Awake() {
		instance = this;
		newPos = transform.position;
		viewV = transform.localEulerAngles.x;
		PlaneCamera.t = cam;
	}

	/// <summary>
	/// Requires instance. The camera moves to t and zooms to z over the next frames, while LookDown
	/// turns it to t's rotation.
	/// </summary>
	public static void LookAtPlane(Transform t, float z) {
		newPos = t.position;
		newRot = t.rotation;
		newZoom = z;
		instance.LookDown();
	}

	public void LookDown() {
		StartCoroutine(LookDownC());
	}
	
	/// <summary>
	/// Eases the rotation toward newRot for 1.5 seconds and blocks drag and zoom meanwhile, then
	/// adopts the resulting pitch as viewV so that later drags continue from it.
	/// </summary>
	public IEnumerator LookDownC() {
		blockView = true;
		float t = 1.5f;
		while (t>0) {
			transform.rotation = Quaternion.Lerp(transform.rotation, newRot, Time.deltaTime*2f);
			t -= Time.deltaTime;
			yield return null;
		}
		viewV = transform.localEulerAngles.x;
		blockView = false;
	}

	/// <summary>
	/// Tunes only the inside view. A planeBody zoom above 20 gives a pitch floor of 45 and a zoom
	/// fixed at 15, because the minimum equals zoomHMax; above 15 it gives 25 and a zoom of 12–15;
	/// otherwise 6 and 10–15.
	/// </summary>
	public static void UpdateViewParams() {
		if (!instance.inside.activeSelf)
			return;

		if (PlayerPlanes.planeBody && PlayerPlanes.planeBody.zoom > 20) {
			viewMin = 45f;
            zoomHMin = 15;
        } else if (PlayerPlanes.planeBody && PlayerPlanes.planeBody.zoom > 15) {
			viewMin = 25f;
            zoomHMin = 12;
        } else {
			viewMin = 6f;
            zoomHMin = 10;
        }

        changeView = 30;
	}
	
	public void Update() {
		float t = Time.deltaTime*2;
		transform.position = Vector3.Lerp (transform.position, newPos, t);
		Vector3 v = Vector3.zero;

		if (newZoom > 0) {
			// Exponential approach with t = 2·deltaTime: at 50 fps t is 0.04, so a zoom of 100
			// heading for 150 becomes 102 in one frame.
			zoom = zoom*(1f-t) + newZoom*t;
			v = cam.localPosition;
			v.z = -zoom;
			cam.localPosition = v;
			
			if (Mathf.Abs(zoom - newZoom) < 0.3f)
				newZoom = -1f;
			
			inside.SetActive(zoom<=switchZoom);
			outside.SetActive(zoom>switchZoom);
		} else {
			if (lockCameraCounter > 0)
				return;

            if (blockView) {
                return;
            }
            
            if ((MUI_Input.drag && !MUI_Scroll.IsAnyScrollingInBoundary()) || changeView > 0) {
                transform.Rotate(0f, MUI_Input.vDrag.x/3f, 0f, Space.World);
                if (inside.activeSelf) {
                    viewV = Mathf.Clamp(viewV - MUI_Input.vDrag.y/3f, viewMin, 70f);
                } else {
                    viewV = Mathf.Clamp(viewV - MUI_Input.vDrag.y/3f, 0f, 25f);
                }
                Vector3 va = transform.localEulerAngles;
                va.x = viewV;
                transform.localEulerAngles = va;
            }
            
			if (MUI_Input.zoom || changeView > 0) {
				if (screenshots) {
					// Zoom steps are proportional to the current zoom: zoom 40 with zoomVal 0.5
					// becomes 36.
					zoom = Mathf.Clamp(zoom-0.2f*MUI_Input.zoomVal*zoom, 1f, 50f);
                } else if (inside.activeSelf) {
                    zoom = Mathf.Clamp(zoom-0.2f*MUI_Input.zoomVal*zoom, zoomHMin, zoomHMax);
                } else {
					zoom = Mathf.Clamp(zoom-0.2f*MUI_Input.zoomVal*zoom, zoomMin, zoomMax);
                }

                v = cam.localPosition;
				v.z = -zoom;
				cam.localPosition = v;

                changeView--;
			}

            if (ControllerInput.HaveUIInputFromJoystick()) {
                Vector2 moveDirWorld = ControllerInput.GetUIBaseCameraVector();
                if (moveDirWorld != Vector2.zero) {
                    // Joystick turning runs at 90 degrees per second on unscaled time, so it does
                    // not depend on Time.timeScale; a setting can reverse the Y axis.
                    transform.Rotate(0f, moveDirWorld.x * Time.unscaledDeltaTime * 90.0f, 0f, Space.World);
                    if (inside.activeSelf) {
                        viewV = Mathf.Clamp(viewV - moveDirWorld.y * Time.unscaledDeltaTime * 90.0f * (MUI_data.Get(eCheck.JoystickReverseYAxis) ? -1 : 1), viewMin, 70f);
                    } else {
                        viewV = Mathf.Clamp(viewV - moveDirWorld.y * Time.unscaledDeltaTime * 90.0f * (MUI_data.Get(eCheck.JoystickReverseYAxis) ? -1 : 1), 0f, 25f);
                    }
                    Vector3 vjoy = transform.localEulerAngles;
                    vjoy.x = viewV;
                    transform.localEulerAngles = vjoy;
                }

                if (ControllerInput.GetUIBaseCameraZoom()) {
                    float zoomMinR = inside.activeSelf ? zoomHMin : zoomMin;
                    float zoomMaxR = inside.activeSelf ? zoomHMax : zoomMax;
                    // The direction is fixed once per press and heads toward the farther bound.
                    // Outside at zoom 180, the gap of 110 to 70 exceeds the gap of 20 to 200, so
                    // dir becomes 1 and zoom shrinks toward 70 at 2×zoom per second until release
                    // resets dir.
                    if (lastJoystickCameraZoomDir == 0) {
                        if (Mathf.Abs(zoom - zoomMinR) > Mathf.Abs(zoom - zoomMaxR)) {
                            lastJoystickCameraZoomDir = 1;
                        } else {
                            lastJoystickCameraZoomDir = -1;
                        }
                    }

                    zoom = Mathf.Clamp(zoom - lastJoystickCameraZoomDir * Time.unscaledDeltaTime * 2.0f * zoom, zoomMinR, zoomMaxR);

                    v = cam.localPosition;
                    v.z = -zoom;
                    cam.localPosition = v;
                } else {
                    lastJoystickCameraZoomDir = 0;
                }
            }
        }
	}
}
