/*
 * Destroys the linked DestroyObj and then its own object, removing both together.
 */
using UnityEngine;

public class MagiObjectDestroyer : MonoBehaviour {
    public GameObject DestroyObj;
    public void Execution()
    {
        Destroy(DestroyObj);
        Destroy(this.gameObject);
    }
}
