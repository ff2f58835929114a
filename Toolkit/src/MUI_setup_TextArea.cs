/*
 * Fits a text renderer into a W by H box, sized by its ancestors' combined scale. It can only
 * shrink the original local scale, never enlarge it. Start and TextChanged restart a frame
 * countdown that delays the fit. A selection gizmo draws the box placed by the TextMesh anchor.
 */
using UnityEngine;

public class MUI_setup_TextArea : MonoBehaviour
{
    private Vector3 scaleOrg;
    protected Renderer r;
    public float W = 0.9f;
    public float H = 1.0f;
    private int delay = 2;

    void Awake()
    {
        r = GetComponent<Renderer>();
        scaleOrg = transform.localScale;
    }

    void Start()
    {
        delay = 2;
    }

    void Update()
    {
        // After a reset to 2, Calculate runs on the third Update. The counter then keeps going
        // negative, so the fit runs once per reset.
        if (delay == 0)
        {
            Calculate();
            delay--;
        }
        else
        {
            delay--;
        }
    }

    public void TextChanged()
    {
        delay = 2;
    }

    public void SetWidth(float w)
    {
        W = w;
    }

    private Vector2 Scale()
    {
        // Multiplies the x and y local scales of every ancestor, excluding this object's own.
        Vector2 parent_scale = new Vector2(1, 1);

        Transform t = transform.parent;

        while (t)
        {
            parent_scale.x = parent_scale.x * t.localScale.x;
            parent_scale.y = parent_scale.y * t.localScale.y;

            t = t.parent;
        }

        return parent_scale;
    }

    public void Calculate()
    {
        // Restoring the original scale first makes the bounds measure the unscaled text.
        transform.localScale = scaleOrg;
        Vector2 scale = Scale();
        float w = W * scale.x;
        float h = H * scale.y;
        Vector3 size = r.bounds.size;
        float new_scale = 1.0f;

        // The tighter axis wins: with w 1.8 and a width of 3.6 the factor is 0.5, and a height
        // already inside h leaves it at 0.5.
        if (size.x > w)
            new_scale = w / size.x;

        if (size.y > h)
            if (h / size.y < new_scale)
                new_scale = h / size.y;

        transform.localScale = scaleOrg * new_scale;
    }

    void OnDrawGizmosSelected()
    {
        Vector2 scale = Scale();
        Vector3 position = Vector3.zero;
        TextMesh t = GetComponent<TextMesh>();

        float w = W * scale.x;
        float h = H * scale.y;

        Gizmos.color = new Color(1, 1, 0, 1);

        // Shifting the centre by half the box puts a left anchor on the box's left edge, and
        // likewise for right, lower and upper; centre anchors keep offset 0.
        if (t.anchor == TextAnchor.LowerLeft || t.anchor == TextAnchor.MiddleLeft || t.anchor == TextAnchor.UpperLeft)
            position.x = w / 2;
        else if (t.anchor == TextAnchor.LowerRight || t.anchor == TextAnchor.MiddleRight || t.anchor == TextAnchor.UpperRight)
            position.x = -w / 2;

        if (t.anchor == TextAnchor.LowerCenter || t.anchor == TextAnchor.LowerLeft || t.anchor == TextAnchor.LowerRight)
            position.y = -h / 2;

        if (t.anchor == TextAnchor.UpperCenter || t.anchor == TextAnchor.UpperLeft || t.anchor == TextAnchor.UpperRight)
            position.y = h / 2;

        Gizmos.DrawWireCube(transform.position + position, new Vector3(w, h, 0.1f));
    }
}
