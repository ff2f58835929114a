/*
 * A horizontal slider whose square marks one MUI_data float in 0..1, spread across the width minus
 * the margin. Pointer events drag the square and write the value back.
 */
using UnityEngine;

public class MUI_Slider : MonoBehaviour
{
    public Transform square;
    public eSlider val;
    public float margin = 0.2f;

    void OnEnable()
    {
        // Parenting the square here puts its localPosition in the slider's space, which both
        // position methods depend on.
        square.parent = transform;
        UpdateSquarePos();
    }

    public float GetVal()
    {
        return MUI_data.GetFloat(val);
    }

    public void SetVal(float v)
    {
        MUI_data.SetFloat(val, Mathf.Clamp(v, 0, 1));
        UpdateSquarePos();
    }

    void UpdateSquarePos()
    {
        Vector3 pos = square.localPosition;
        pos.x = -0.5f + margin / 2 + (MUI_data.GetFloat(val) * (1 - margin));
        pos.y = 0;
        pos.z = -0.01f;
        square.localPosition = pos;
    }

    void Down()
    {
        Process();
    }

    void Click()
    {
        Process();
    }

    void MoveSlider()
    {
        Process();
    }

    void Process()
    {
        square.position = MUI_Input.hitPointMUI;
        Vector3 pos = square.localPosition;
        pos.x = Mathf.Clamp(pos.x, -0.5f + margin / 2, 0.5f - margin / 2);
        // With margin 0.2, local x 0.4 gives (0.4+0.5-0.1)/0.8 = 1.
        MUI_data.SetFloat(val, Mathf.Clamp((pos.x + 0.5f - margin / 2) / (1 - margin), 0, 1));
        UpdateSquarePos();
    }
}
