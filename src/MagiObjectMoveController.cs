/*
 * Moves the object toward a target set by Move, each frame covering MoveSpeed (capped at 1) of the
 * remaining 2D distance so it eases out, and snaps into place once within 0.1.
 */
using UnityEngine;

public class MagiObjectMoveController : MonoBehaviour {
    Vector3 MoveTarget;
    public bool MoveFlg = false;
    public float MoveSpeed;
	// Update is called once per frame
	void Update () {
        if (MoveFlg)
        {
            Moving();
        }
	}
    public void Move(Vector3 targetPosition)
    {
        MoveTarget = targetPosition;
        MoveFlg = true;
    }
    void Moving()
    {
        Vector3 ThisPosition = transform.position;
        float distance = Mathf.Sqrt( Mathf.Pow((MoveTarget.x - ThisPosition.x),2)
                        + Mathf.Pow((MoveTarget.y - ThisPosition.y),2));

        // Atan2 with x first gives a bearing from +y; sin and cos rebuild the unit direction and z
        // is left unchanged.
        float angle = Mathf.Atan2(MoveTarget.x - ThisPosition.x,
                                MoveTarget.y - ThisPosition.y);
        Vector2 Unitv = new Vector2(Mathf.Sin(angle),Mathf.Cos(angle));

        if (Mathf.Abs(distance) > 0.1)
        {
            if (MoveSpeed > 1)
            {
                MoveSpeed = 1;
            }
            // Example: distance 2 and speed 0.5 move 1 unit, then 0.5, then 0.25, until under 0.1.
            transform.position += new Vector3(Unitv.x * distance * MoveSpeed,
                                                Unitv.y * distance *  MoveSpeed, 0);
        }
        else
        {
            transform.position = MoveTarget;
            MoveFlg = false;
            // Arriving also clears the area checker's last hit result.
            this.GetComponent<MagiObjectAreaChecker>().CheckStatus = false;
        }
    }
}
