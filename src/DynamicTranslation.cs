/*
 * Looks up translated strings by index through the TranslationElementsList on the main camera, and
 * caches that camera in a static field after the first call.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicTranslation : MonoBehaviour
{
    static Camera MainCam;
    public static string TranslateTextOnIndex(int Index)
    {
        if(MainCam)
        {
            return MainCam.GetComponent<TranslationElementsList>().TM.TranslatedText[Index];
        }
        else
        {
            MainCam = Camera.main;
            return MainCam.GetComponent<TranslationElementsList>().TM.TranslatedText[Index];
        }
    }
}
