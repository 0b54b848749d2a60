/*
 * Holds the string list used as TranslatedText when AvailableLanguages[0] matches.
 */
using UnityEngine;

public class PreTranslated_English : MonoBehaviour
{
    public string[] ListTextData;
}
