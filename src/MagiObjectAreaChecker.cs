/*
 * Decides whether a tap position falls inside an elliptical area around this object, using the
 * radius from MagiObjectStatus stretched by the local scale on each axis. Awake also shifts an
 * active first child by -offSet. Check stores its result in CheckStatus, which
 * MagiObjectMoveController clears when a move ends.
 */
using UnityEngine;

public class MagiObjectAreaChecker: MonoBehaviour
{
    float radius;
    [HideInInspector] public bool CheckStatus;
    public Vector3 offSet;
    void Awake()
    {
        // Radius is read once here, so later changes to MagiObjectStatus.Radius are not seen.
        radius = this.GetComponent<MagiObjectStatus>().Radius;
        if (transform.childCount > 0)
        {
            if (transform.GetChild(0).gameObject.activeSelf)
            {
                transform.GetChild(0).position -= offSet;
            }
        }
    }
    //クリックした場所のチェック
    //チェック結果はboolで返す
    //1.タップ中心との位置と半径で円形タップ範囲生成
    //2.クリックした場所がタップ範囲外の時にはタップ範囲内であるかのチェックループに入る
    //3.クリックした位置と中心点のベクトルと中心から縦軸への単位ベクトルから角度とる
    //4.角度と半径から円形から楕円形一に変換
    //5.クリックした場所と円形との位置を比較し範囲内のものであるかを判定
    public bool Check(Vector3 HitPosition)
    {
        bool check = false;
        //クリックの中心との距離(2,3)
        Vector3 scale = transform.localScale;
        // Atan2 takes x first, so the angle is measured clockwise from +y: 0 up, 90 right, ±180
        // down, -90 left, with offsets divided by scale.
        float angle = Mathf.Atan2( (HitPosition.x - transform.position.x + offSet.x) * (1.0f /scale.x),
                                    (HitPosition.y - transform.position.y + offSet.y) * (1.0f/scale.y) );

        //画面の縦比と横比が違うため楕円形に補正いれる(4)
        float adjustX = Mathf.Sin(angle) * radius*scale.x;
        float adjustY = Mathf.Cos(angle) * radius*scale.y;

        //補正した半径で円形を角度ごとにチェック(5)
        if (angle * Mathf.Rad2Deg >=0 && angle * Mathf.Rad2Deg < 90)
        {
            if (HitPosition.x - transform.position.x + offSet.x <= adjustX)
            {
                if (HitPosition.y - transform.position.y + offSet.y < adjustY)
                {
                    check = true;
                }
            }
        }else if (angle * Mathf.Rad2Deg >= 90 && angle * Mathf.Rad2Deg < 180)
        {
            if (HitPosition.x - transform.position.x + offSet.x <= adjustX)
            {
                if (HitPosition.y - transform.position.y + offSet.y > adjustY)
                {
                    check = true;
                }
            }
        }
        else if (angle * Mathf.Rad2Deg >= -180 && angle * Mathf.Rad2Deg < -90)
        {
            if (HitPosition.x - transform.position.x + offSet.x >= adjustX)
            {
                if (HitPosition.y - transform.position.y + offSet.y > adjustY)
                {
                    check = true;
                }
            }
        }
        else
        {
            if (HitPosition.x - transform.position.x + offSet.x >= adjustX)
            {
                if (HitPosition.y - transform.position.y + offSet.y < adjustY)
                {
                    check = true;
                }
            }
        }
        CheckStatus = check;
        return check;
    }
}
