/*
 * A vertical slider whose square marks a 0..1 value kept in MUI_data under val or, after
 * SetCustomVal, in customVal. Pointer events drag the square along y and store the value. The new
 * value, with the previous one, goes to the callback, and objectToCall gets it by SendMessage.
 * With update set, Update follows values that other code writes.
 */
using UnityEngine;
using System;

public class MUI_SliderVertical : MonoBehaviour
{
    public Transform square;
    public eSlider val;
    public float margin = 0.2f;
    public GameObject objectToCall;
    public string functionToCall;

    public bool update = false;

    protected bool isCustom = false;
    protected float customVal = 0;
    private float newVal = 0;

    protected Action<MUI_SliderVertical, float, float> valChangedCallback;
    
    public void SetCustomVal(float v)
    {
        isCustom = true;
        customVal = v;
        UpdateSquarePos();
    }

    public void SetValChangedCallback(Action<MUI_SliderVertical, float, float> callback)
    {
        valChangedCallback = callback;
    }

    public float GetCustomVal()
    {
        return customVal;
    }

    void OnEnable()
    {
        square.parent = transform;
        UpdateSquarePos();
    }

    void Update()
    {
        // A value that other code stores in MUI_data moves the square; custom mode doesn't read it.
        if (update && !isCustom && MUI_data.GetFloat(val) != newVal)
        {
            newVal = MUI_data.GetFloat(val);
            UpdateSquarePos();
        }
    }

    public void UpdateSquarePos()
    {
        Vector3 pos = square.localPosition;
        // With margin 0.2, value 0 puts the square at -0.4 and value 1 at 0.4; x and z are kept.
        pos.y = -0.5f + margin / 2 + (!isCustom
            ? MUI_data.GetFloat(val)
            : customVal) * (1 - margin);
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
        float prevVal = !isCustom
            ? MUI_data.GetFloat(val)
            : customVal;

        // Only the world y follows the hit point, so the square stays on the slider's line.
        Vector3 pos = square.position;
        pos.y = MUI_Input.hitPointMUI.y;
        square.position = pos;
        pos = square.localPosition;
        pos.y = Mathf.Clamp(pos.y, -0.5f + margin / 2, 0.5f - margin / 2);

        // The clamp keeps this in 0..1: local y 0 with margin 0.2 gives (0+0.5-0.1)/0.8 = 0.5.
        // Storing it in newVal keeps Update from reacting again.
        newVal = (pos.y + 0.5f - margin / 2) / (1 - margin);

        if (isCustom)
            customVal = newVal;
        else
            MUI_data.SetFloat(val, newVal);

        UpdateSquarePos();

        if (valChangedCallback != null)
            valChangedCallback(this, prevVal, newVal);

        if (objectToCall)
            objectToCall.SendMessage(functionToCall, newVal);
    }
}
