/*
 * Writes the Translation_Manager's current strings into a list of tagged Text elements. Awake
 * finds the manager, and Start then enables best-fit sizing and fills each text. The manager calls
 * TranslateAllTexts again after a language change.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslationElementsList : MonoBehaviour
{
    public Translation_ID[] ElementList;
    public Translation_Manager TM;

    private void Awake()
    {
        TM = FindObjectOfType<Translation_Manager>();
    }

    private void Start()
    {
        AlignTextProperties();
                TranslateAllTexts();
    }

    void AlignTextProperties()
    {
        foreach (Translation_ID Element in ElementList)
        {
            Text T = Element.GetComponent<Text>();
            T.resizeTextForBestFit = true;
            T.resizeTextMinSize = 8;
            // Best fit can shrink text from its current font size down to 8 but never grow it.
            T.resizeTextMaxSize = T.fontSize;
        }
    }

    public void TranslateAllTexts()
    {
        if (TM)
        {

            if (ElementList.Length > 0)
            {
                foreach (Translation_ID Element in ElementList)
                {
                    if (Element)
                    {
                        Element.GetComponent<Text>().text = TM.TranslatedText[Element.MyID];
                    }
                }
            }
            
        }
    }
}
