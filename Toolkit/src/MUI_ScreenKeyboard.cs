/*
 * An on-screen keyboard window that edits a MUI_InputText. Show hides another screen, remembers
 * the field and shows its text. Each key calls Type, which changes field.text, so the field's own
 * display is refreshed by its setter as well. Close brings the hidden screen back. Show must run
 * before Type, because Type reads field.
 */
using UnityEngine;

public class MUI_ScreenKeyboard : MonoBehaviour
{
    public TextMesh labelText;
    public TextMesh inputText;

    MUI_InputText field;
    GameObject hiddenScreen;

    public void Show(MUI_InputText _field, string label, GameObject hideScreen)
    {
        field = _field;
        hiddenScreen = hideScreen;
        if (hiddenScreen != null)
            hiddenScreen.SetActive(false);
        if (labelText != null)
            labelText.text = label;
        gameObject.SetActive(true);
        UpdateText();
    }

    // Receiver of the keys: a character to type, "\b" deletes the last one.
    public void Type(string s)
    {
        if (s == "\b")
        {
            if (field.text.Length > 0)
                field.text = field.text.Substring(0, field.text.Length - 1);
        }
        else
            field.text += s;
        UpdateText();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        if (hiddenScreen != null)
            hiddenScreen.SetActive(true);
    }

    void UpdateText()
    {
        if (inputText != null)
            inputText.text = field.passwordInput ? new string('*', field.text.Length) : field.text;
    }
}
