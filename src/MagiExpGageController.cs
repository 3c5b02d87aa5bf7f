/*
 * Redraws an experience gauge every frame from its public fields. Meter and Mask are shifted in
 * opposite directions by an amount that grows with the unfilled share of ExpRate. Child texts show
 * the level, Molecule and Denominator. Level 100 pins the gauge full and shows "Lv.Max"; a Level
 * of 0 or below leaves everything unchanged.
 */
using UnityEngine;

public class MagiExpGageController : MonoBehaviour {

    GameObject Meter;
    GameObject Mask;

    [SerializeField]
    [Range(0, 1)]
    public float ExpRate;
    public int Level;
    public float Molecule;
    public float Denominator;

    private void Awake()
    {
        // Mask is the first child and Meter is Mask's first child. GageCtrl moves both.
        Meter = transform.GetChild(0).GetChild(0).gameObject;
        Mask = transform.GetChild(0).gameObject;
        GageCtrl();
    }

    private void Update()
    {
        GageCtrl();
    }

    private void GageCtrl()
    {
        // At Level 100 ExpRate is ignored, and the positions match ExpRate 1. Texts 2 to 4 are
        // cleared, so leaving this level does not restore text 2.
        if(Level == 100)
        {
            Meter.transform.localPosition = new Vector3(
                2.26f,
                2.16f,
                0f);
            Mask.transform.localPosition = new Vector3(
                -2.26f,
                0.34f,
                0f);
            transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text =
                "Lv.Max";
            transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        }
        else if (Level > 0)
        {
            // The shift is 215 × (1 - ExpRate). For example, ExpRate 0.25 gives 161.25, putting
            // Meter at x 163.51 and Mask at -163.51; ExpRate 1 gives no shift.
            Meter.transform.localPosition = new Vector3(
                2.26f + (215f - ExpRate * 215f),
                2.16f,
                0f);
            Mask.transform.localPosition = new Vector3(
                -2.26f - (215f - ExpRate * 215f),
                0.34f,
                0f);
            transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text =
                "Lv." + Level.ToString();
            transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text =
                Molecule.ToString();
            transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text =
                Denominator.ToString();
        }
    }
}
