/*
 * Returns a random praise word wrapped in bold rich-text tags: English when the language
 * preference is 0, and the SK list for any other value.
 */
using UnityEngine;

//Trieda na generovanie prijemnych textov
public class EgoController : MonoBehaviour
{
    public static EgoController Instance { get; set; }

    private string[] egoTextsENG = { "NICE!", "AWESOME!", "PERFECT!", "AMAZING!", "WONDERFUL!", "GREAT!", "FANTASTIC!", "BEAUTIFUL!", "VERY GOOD!" };
    private string[] egoTextsSK = { "PEKNE!", "SKVELÉ!", "PERFEKTNÉ!", "ÚŽASNÉ!", "NÁDHERA!", "VÝBORNE!", "FANTASTICKÉ!", "KRÁSA!", "VEĽMI DOBRE!" };

    //Instance
    void Awake()
    {
        
        Instance = this;
    }

    /// <summary>
    /// Both lists hold nine entries, and Random.Range with an exclusive upper bound can pick any of
    /// them.
    /// </summary>
    public string GetEgoText()
    {
        if (GamePreferences.Instance.Language == 0)
        {
            return "<b>" + egoTextsENG[Random.Range(0, egoTextsENG.Length)] + "</b>";
        }
        else
        {
            return "<b>" + egoTextsSK[Random.Range(0, egoTextsSK.Length)] + "</b>";
        }
        
    }

}
