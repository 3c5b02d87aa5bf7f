/*
 * Shared holder of templates, parent containers, per-index experience gauges and effects, looked
 * up two parents above.
 */
using UnityEngine;

public class MagiObjectManager : MonoBehaviour {
    public GameObject MonsterObject;
    public GameObject MonsterButton;
    public GameObject MoPlace;
    public GameObject MbPlace;

    public GameObject[] ExpGage;

    public GameObject[] MonsterEF;
}
