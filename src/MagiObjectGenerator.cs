/*
 * Creates a monster object and its button from the templates on the MagiObjectManager two parents
 * up, places both at this object's position and links them. A level above 0 gives the button a
 * monster sprite and effect, while level 0 yields a non-draggable crystal. For non-crystals it
 * fills the experience gauge at this object's index, then resets this object's status through
 * isSetUp and returns the monster.
 */
using UnityEngine;

public class MagiObjectGenerator:MonoBehaviour
{
    public int TapMax;
    public GameObject Generate(int level)
    {
        // The monster goes under MoPlace and the button under MbPlace, separate hierarchies joined
        // only by the references set below.
        GameObject newMonster = Instantiate(transform.parent.parent.
                                GetComponent<MagiObjectManager>().MonsterObject,
                                transform.parent.parent.
                                GetComponent<MagiObjectManager>().MoPlace.transform);
        GameObject newButton = Instantiate(transform.parent.parent.
                                    GetComponent<MagiObjectManager>().MonsterButton,
                                    transform.parent.parent.
                                    GetComponent<MagiObjectManager>().MbPlace.transform);

        newMonster.transform.position = transform.position;
        newButton.transform.position = transform.position;


        if (this.GetComponent<MagiObjectStatus>().index == 0)
        {
            newButton.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            newMonster.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        //乗っけるレベルにより乗っけるスプライトを変える
        //0なら結晶
        if (level > 0)
        {
            newButton.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>()
                .sprite = Resources.Load<Sprite>(MagiNumberSetting.MonstersPath(level));
            // The effect must be assigned before EFCheck, which replaces the first child of the
            // button's controller object with it.
            newButton.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().MonsterEF
                = transform.parent.parent.GetComponent<MagiObjectManager>().MonsterEF[MagiNumberSetting.MonsterEF(level)];
            newButton.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().EFCheck();
        }
        else
        {
            newButton.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>()
                .sprite = Resources.Load<Sprite>(MagiNumberSetting.CrystalPath);
            newMonster.GetComponent<MagiObjectStatus>().isCrystal = true;
            newMonster.GetComponent<MagiObjectStatus>().Draggable = false;
        }
        // This link lets the button controller's Update follow the monster each frame.
        newButton.transform.GetChild(0).GetComponent<MagiMButtonMoveController>().MonsterObject = newMonster;

        newMonster.GetComponent<MagiObjectStatus>().Level = level;
        newMonster.GetComponent<MagiObjectStatus>().index = this.GetComponent<MagiObjectStatus>().index;
        // So MagiObjectDestroyer.Execution on the monster also removes its button.
        newMonster.GetComponent<MagiObjectDestroyer>().DestroyObj = newButton;

        if (!newMonster.GetComponent<MagiObjectStatus>().isCrystal)
        {
            // Level 100 sets only the gauge level; other levels take the threshold from
            // LevelUpEx[level - 1], e.g. level 3 reads LevelUpEx[2].
            if (level != 100)
            {
                transform.parent.parent.GetComponent<MagiObjectManager>().
                ExpGage[this.GetComponent<MagiObjectStatus>().index].
                GetComponent<MagiExpGageController>().Level = level;
                transform.parent.parent.GetComponent<MagiObjectManager>().
                ExpGage[this.GetComponent<MagiObjectStatus>().index].
                GetComponent<MagiExpGageController>().Molecule = newMonster.GetComponent<MagiObjectStatus>().EXP;
                transform.parent.parent.GetComponent<MagiObjectManager>().
                ExpGage[this.GetComponent<MagiObjectStatus>().index].
                GetComponent<MagiExpGageController>().Denominator = MagiNumberSetting.LevelUpEx[level - 1];
            }
            else
            {
                transform.parent.parent.GetComponent<MagiObjectManager>().
                ExpGage[this.GetComponent<MagiObjectStatus>().index].
                GetComponent<MagiExpGageController>().Level = level;
            }
        }
        this.GetComponent<MagiObjectStatus>().isSetUp(newMonster.GetComponent<MagiObjectStatus>().isCrystal);

        return newMonster;
    }
}
