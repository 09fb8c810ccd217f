/*
 * Bobs a UI element up and down between the local heights UIDownPoint and UItopPoint, starting
 * downward, whenever it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMoveDown : MonoBehaviour
{
    private Transform MoveObj;
    public float UItopPoint = 160;
    public float UIDownPoint = 120;
    float UIspeed = -1f;
    public float speed_MoveUI = 0.05f;
    private void OnEnable()
    {
        if (MoveObj == null)
        {
            MoveObj = gameObject.GetComponent<Transform>();
        }
        StartCoroutine("UIMove");
    }

    private void OnDisable()
    {
        StopCoroutine("UIMove");
    }

    IEnumerator UIMove()
    {
        UIspeed = -speed_MoveUI;
        while (true)
        {
            // Past either bound the direction flips; in between it keeps the last direction.
            if (MoveObj.localPosition.y > UItopPoint)
            {
                UIspeed = -speed_MoveUI;
            }
            else if (MoveObj.localPosition.y < UIDownPoint)
            {
                UIspeed = speed_MoveUI;
            }
            // The step is per frame, not per second: the default 0.05 moves 0.005 units a frame.
            transform.Translate(Vector3.up * UIspeed * 0.1f);
            yield return null;
        }
    }
}
