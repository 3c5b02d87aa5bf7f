/*
 * Holds per-object flags and values for tapping, dropping, level and experience, with two reset
 * routines that toggle the experience gauge at this object's index on the MagiObjectManager two
 * parents up.
 */
using UnityEngine;

//とにかく持ってる属性を割り振った私
public class MagiObjectStatus : MonoBehaviour
{
    [HideInInspector]public int index;
    [HideInInspector]public int Level;
    public bool Draggable;
    [HideInInspector]public bool TappingPossible;
    [HideInInspector]public bool Dropable;
    [HideInInspector] public bool isCrystal;
    [HideInInspector]public float Radius;
    public float TappingMargin;
    public int TapCount;
    public float EXP;
    public void isSetUp(bool Crystal)
    {
        // Called by MagiObjectGenerator after a monster is placed here; the crystal flag passed in
        // decides whether the gauge is shown.
        TappingPossible = false;
        Dropable = false;
        TapCount = 0;
        if (!Crystal)
        {
            transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[index].SetActive(true);
        }
        else
        {
            transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[index].SetActive(false);
        }
    }
    public void NotSetUp()
    {
        // Reopens the slot for tapping and dropping and hides its gauge with the rate zeroed.
        TappingPossible = true;
        Dropable = true;
        transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[index]
            .GetComponent<MagiExpGageController>().ExpRate = 0;
        transform.parent.parent.GetComponent<MagiObjectManager>().ExpGage[index].SetActive(false);
    }
}
