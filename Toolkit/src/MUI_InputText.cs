/*
 * A text field that types keyboard characters into its value. The static active field decides
 * which field listens: Click or SetKeyboardInputActive(true) takes the focus from any other field.
 * Each frame, only the active field reads Input.inputString. Backspace deletes, Enter or Return
 * gives up the focus, and any other character is appended. Setting text refreshes the TextMesh,
 * which shows asterisks for a password.
 */
using UnityEngine;

public class MUI_InputText : MonoBehaviour
{
    public TextMesh textMesh;
    public bool passwordInput = false;

    // The field that takes typed characters; one at a time.
    static MUI_InputText active;
    string val = string.Empty;

    public string text
    {
        get { return val; }
        set
        {
            val = value;
            UpdateText();
        }
    }

    void Awake()
    {
        if (textMesh == null)
            textMesh = GetComponentInChildren<TextMesh>(true);
    }

    void Click()
    {
        SetKeyboardInputActive(true);
    }

    /// <summary>
    /// Turning a field off clears active only when that field holds it, so it never takes the focus
    /// from another field.
    /// </summary>
    public void SetKeyboardInputActive(bool on)
    {
        if (on)
            active = this;
        else if (active == this)
            active = null;
    }

    public void UpdateText()
    {
        if (textMesh != null)
            textMesh.text = passwordInput ? new string('*', val.Length) : val;
    }

    void Update()
    {
        if (active != this)
            return;

        string typed = Input.inputString;
        if (string.IsNullOrEmpty(typed))
            return;

        foreach (char ch in typed)
        {
            if (ch == '\b')
            {
                // A backspace on an empty value does nothing.
                if (val.Length > 0)
                    val = val.Substring(0, val.Length - 1);
            }
            else if (ch == '\n' || ch == '\r')
                SetKeyboardInputActive(false);
            else
                val += ch;
        }
        // The display is refreshed once per frame, after all the characters typed in that frame.
        UpdateText();
    }
}
