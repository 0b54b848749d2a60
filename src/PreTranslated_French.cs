/*
 * Holds the string list used as TranslatedText when AvailableLanguages[3] matches.
 */
using UnityEngine;

public class PreTranslated_French : MonoBehaviour
{
    public string[] ListTextData;
}
