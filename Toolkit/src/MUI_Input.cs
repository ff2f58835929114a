using UnityEngine;

public class MUI_Input : MonoBehaviour
{
    public Camera cam;

    // World point under the pointer, on the plane z = 0.
    public static Vector3 hitPointMUI;
    public static bool drag = false;
    // Pointer movement in pixels during this frame's drag.
    public static Vector2 vDrag;
    public static bool zoom = false;
    public static float zoomVal = 0;
    public static float lastMUIClickTimeUnscaled = 0;

    static MUI_Input instance;
    Vector3 lastMousePos;

    void Awake()
    {
        instance = this;
        if (cam == null)
            cam = GetComponent<Camera>();
    }

    public static Camera GetCamera()
    {
        if (instance != null && instance.cam != null)
            return instance.cam;
        return Camera.main;
    }

    void Update()
    {
        Vector3 mouse = Input.mousePosition;
        Camera c = GetCamera();
        if (c != null)
        {
            Vector3 p = mouse;
            p.z = -c.transform.position.z;
            hitPointMUI = c.ScreenToWorldPoint(p);
        }

        if (Input.GetMouseButtonDown(0))
            lastMUIClickTimeUnscaled = Time.unscaledTime;

        // A drag is a held button that moved since the last frame.
        vDrag = Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) ? (Vector2)(mouse - lastMousePos) : Vector2.zero;
        drag = vDrag != Vector2.zero;
        lastMousePos = mouse;

        zoomVal = Input.mouseScrollDelta.y;
        zoom = zoomVal != 0;
    }
}
