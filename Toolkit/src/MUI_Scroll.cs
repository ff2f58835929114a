/*
 * Scrolls its own object inside a rectangular window in its parent's local space. Update follows
 * MUI_Input drag movement once a drag starts inside the boundary. AutoCalculateSize measures the
 * child renderers to find how far the content reaches right and down, which sets the scroll
 * limits. Every move goes through ScrollTo, which keeps the position between startPos and those
 * limits. The static list lets other code ask whether any enabled scroll is being dragged.
 */
using System.Collections.Generic;
using UnityEngine;

public class MUI_Scroll : MonoBehaviour
{
    // Visible area in the parent's local units; dragging inside it scrolls.
    public Vector2 boundaryMin = new Vector2(-5, -5);
    public Vector2 boundaryMax = new Vector2(5, 5);

    /// <summary>
    /// Holds only the enabled scrolls; they join in OnEnable and leave in OnDisable.
    /// </summary>
    static List<MUI_Scroll> scrolls = new List<MUI_Scroll>();
    Vector3 startPos;
    // How far the content reaches past the boundary: right (x) and down (y).
    Vector2 maxScroll;
    bool scrolling;
    Vector3 lastHit;

    void Awake()
    {
        // startPos is the rest position, and all scroll offsets are measured from it.
        startPos = transform.localPosition;
    }

    void OnEnable()
    {
        scrolls.Add(this);
    }

    void OnDisable()
    {
        scrolls.Remove(this);
        // Clears the drag state, so a scroll that was disabled in the middle of a drag does not
        // report scrolling.
        scrolling = false;
    }

    public static bool IsAnyScrollingInBoundary()
    {
        foreach (MUI_Scroll s in scrolls)
            if (s.scrolling)
                return true;
        return false;
    }

    // Visible width and height at the plane z = 0.
    public static Vector2 GetFrustrumSizeAt(Camera camera)
    {
        // For a perspective camera, the plane's distance is the camera's |z|: with a field of view
        // of 60 and z = -10, h = 20·tan 30° ≈ 11.55, and the width is h times the aspect ratio.
        float h = camera.orthographic
            ? 2 * camera.orthographicSize
            : 2 * Mathf.Abs(camera.transform.position.z) * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        return new Vector2(h * camera.aspect, h);
    }

    Vector3 Local(Vector3 world)
    {
        // With no parent, world coordinates are used as they are.
        return transform.parent ? transform.parent.InverseTransformPoint(world) : world;
    }

    public void AutoCalculateSize()
    {
        // The current scroll offset is taken away, so bounds are measured as if the content were
        // at rest.
        Vector3 offset = transform.localPosition - startPos;
        float maxX = boundaryMax.x;
        float minY = boundaryMin.y;
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            maxX = Mathf.Max(maxX, Local(r.bounds.max).x - offset.x);
            minY = Mathf.Min(minY, Local(r.bounds.min).y - offset.y);
        }
        // Example: with boundaryMax.x 5 and content reaching x = 12, maxScroll.x is 7; with
        // boundaryMin.y -5 and content down to -9, maxScroll.y is 4; content inside the boundary
        // gives 0.
        maxScroll = new Vector2(maxX - boundaryMax.x, boundaryMin.y - minY);
        // The current position is applied again, clamped to the new limits.
        ScrollTo(startPos.x - transform.localPosition.x, startPos.y - transform.localPosition.y);
    }

    public bool IsScrolledToBottom()
    {
        return transform.localPosition.y - startPos.y >= maxScroll.y - 0.01f;
    }

    // x from 0 to the right end, y from 0 down to minus the bottom end.
    public void ScrollTo(float x, float y)
    {
        Vector3 pos = startPos;
        // A larger x moves the content left, up to maxScroll.x.
        pos.x -= Mathf.Clamp(x, 0, maxScroll.x);
        // y is clamped to the range from -maxScroll.y to 0, so the content rises by at most
        // maxScroll.y above startPos.
        pos.y -= Mathf.Clamp(y, -maxScroll.y, 0);
        transform.localPosition = pos;
    }

    void Update()
    {
        Vector3 hit = Local(MUI_Input.hitPointMUI);
        // drag is false on any frame the held pointer does not move, which also ends scrolling.
        if (!MUI_Input.drag)
            scrolling = false;
        else if (scrolling || (hit.x >= boundaryMin.x && hit.x <= boundaryMax.x && hit.y >= boundaryMin.y && hit.y <= boundaryMax.y))
        {
            // The content follows the pointer.
            scrolling = true;
            // The content moves by the pointer's local movement since the last frame; ScrollTo
            // turns the result back into clamped offsets.
            Vector3 pos = transform.localPosition + hit - lastHit;
            ScrollTo(startPos.x - pos.x, startPos.y - pos.y);
        }
        // lastHit is updated every frame, dragging or not, so the first drag frame measures from
        // the previous frame's point.
        lastHit = hit;
    }
}
