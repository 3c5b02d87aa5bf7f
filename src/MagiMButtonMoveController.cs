/*
 * Keeps the parent of this button on top of its monster object and swaps the effect child beneath
 * it between the monster's own effect and the manager's injection effect, MonsterEF[5]. Update
 * rebuilds the effect whenever more than one child exists, while EFCheck and InjectionEF switch it
 * on demand. Injection_Flg records which of the two is currently shown.
 */
using UnityEngine;

public class MagiMButtonMoveController : MonoBehaviour {
    public GameObject MonsterObject;
    public GameObject MonsterEF;
    public bool Injection_Flg = false;
	// Update is called once per frame
	void Update () {
        transform.parent.position = MonsterObject.transform.position;
        // More than one child means a stale effect is present, so all children are destroyed and
        // the one matching Injection_Flg is recreated.
        if (transform.childCount > 1)
        {
            for(int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }

            if (Injection_Flg)
            {
                Instantiate(MonsterObject.transform.parent.parent.GetComponent<MagiObjectManager>().MonsterEF[5], transform.position, Quaternion.identity, transform);
            }
            else
            {
                Instantiate(MonsterEF, transform.position, Quaternion.identity, transform);
            }
        }
	}
    public void EFCheck()
    {
        if (transform.GetChild(0).gameObject != MonsterEF)
        {
            Destroy(transform.GetChild(0).gameObject);
            Instantiate(MonsterEF, transform.position, Quaternion.identity, transform);
        }
        Injection_Flg = false;
    }
    public void InjectionEF()
    {
        // Toggles between the two effects; each branch replaces child 0 and flips Injection_Flg.
        if (!Injection_Flg)
        {
            Injection_Flg = true;
            Destroy(transform.GetChild(0).gameObject);
            Instantiate(MonsterObject.transform.parent.parent.GetComponent<MagiObjectManager>().MonsterEF[5], transform.position, Quaternion.identity, transform);
        }
        else
        {
            Injection_Flg = false;
            Destroy(transform.GetChild(0).gameObject);
            Instantiate(MonsterEF, transform.position, Quaternion.identity, transform);
        }
    }
    public void UnionFlgOff()
    {
        this.GetComponent<Animator>().SetBool("UnionFlg", false);
    }
}
