/*
 * Scrolls a background strip left at the player's speed and loops it. IntBack shows one randomly
 * chosen child and takes the matching reset position from DistanceResetPointArray, so both arrays
 * must line up. Each fixed step moves the strip left by HeroMove.PlayerX × 0.01 and snaps it back
 * to its start position once x drops below resetPoint.
 */
using System;
using UnityEngine;

public class moveBackRode : MonoBehaviour
{
    public bool move_BackGround = true;
    float backMoveSpeed;
    float tempNow_Speed;
    public GameObject[] childBackArray;
    private int tempintStage;
    float tempX;
    Vector2 origenPoint;
    public int[] DistanceResetPointArray;
    public int resetPoint;
    public void Start()
    {
        origenPoint = transform.localPosition;
        IntBack();
    }

    public void IntBack()
    {
        int arrayLength = childBackArray.Length;
        for (int i = 0; i < arrayLength; i++)
        {
            childBackArray[i].SetActive(false);
        }
        tempintStage = UnityEngine.Random.Range(0, arrayLength);
        resetPoint = DistanceResetPointArray[tempintStage];
        childBackArray[tempintStage].SetActive(true);
        transform.localPosition = origenPoint;
    }

    private void FixedUpdate()
    {
        backMoveSpeed = HeroMove.PlayerX;
        // A Lerp factor of 1 returns the target, so this equals PlayerX.
        tempNow_Speed = Mathf.Lerp(tempNow_Speed, backMoveSpeed, 1.0f);
        // Zero or negative speeds leave the strip still.
        if (tempNow_Speed > 0)
        {
            transform.Translate((Vector2.left * tempNow_Speed) * 0.01f);
        }

        tempX = transform.localPosition.x;
        if (tempX < resetPoint)
        {
            transform.localPosition = origenPoint;
        }
    }
}
