/*
 * Writes "+" and the InjectionViewNumber for a level into the first child's UI Text; SelfDestroy
 * removes the whole object.
 */
using UnityEngine;

public class MagiInjectionNumber : MonoBehaviour {
    public void Show(int lv) {
        var messages = new System.Text.StringBuilder();
        messages.Append("+");
        messages.Append(MagiNumberSetting.InjectionViewNumber(lv));
        transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = messages.ToString();
    }
    public void SelfDestroy() {
        Destroy(this.gameObject);
    }
}
