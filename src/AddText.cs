/*
 * Sets the Text on enable to the translated string at TextID joined directly to ToAdd, with ToAdd
 * after it when Align is After and before it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddText : MonoBehaviour
{
    public enum Alignment { Before, After }
    public Text T;
    public int TextID;
    public string ToAdd;
    public Alignment Align;

    private void OnEnable()
    {
        if (Align == Alignment.After)
        {
            T.text = DynamicTranslation.TranslateTextOnIndex(TextID) + string.Empty + ToAdd;
        }
        else
        {
            T.text = ToAdd + string.Empty + DynamicTranslation.TranslateTextOnIndex(TextID);
        }
        
    }
}
