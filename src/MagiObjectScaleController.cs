/*
 * Animates uniform scale to a multiple of the current x scale, adding a fixed step each frame and
 * clamping once the target is passed.
 */
using UnityEngine;

//サイズの変更
public class MagiObjectScaleController:MonoBehaviour {
    //サイズの目標値
    float ScaleTarget;
    float BeginScale;
    float ScaleRate;
    public bool ScaleFlg = false;
    public float ScaleSpeed;
    void Update()
    {
        if (ScaleFlg)
        {
            Scaling();
        }
    }
    public void Scale(float targetScale)
    {
        //拡大率を目標値にする
        ScaleTarget = transform.localScale.x * targetScale;
        BeginScale = transform.localScale.x;
        // Spreads the change over ScaleSpeed seconds, estimated from this frame's time; scale 1 to
        // 2 with deltaTime 0.02 and speed 0.5 gives 25 steps of 0.04.
        ScaleRate = (ScaleTarget - BeginScale) / ((1 / Time.deltaTime) * ScaleSpeed);
        ScaleFlg = true;
    }
    //サイズの変更
    void Scaling()
    {
        //元のサイズに+ScaleRate
        transform.localScale += new Vector3(ScaleRate, ScaleRate, ScaleRate);

        // The direction of change picks which overshoot test applies.
        if (BeginScale < ScaleTarget)
        {
            if (transform.localScale.x > ScaleTarget)
            {
                transform.localScale = new Vector3(ScaleTarget, ScaleTarget, ScaleTarget);
                ScaleFlg = false;
            }
        }
        else
        {
            if (transform.localScale.x < ScaleTarget)
            {
                transform.localScale = new Vector3(ScaleTarget, ScaleTarget, ScaleTarget);
                ScaleFlg = false;
            }
        }
    }
}
