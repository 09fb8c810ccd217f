/*
 * Moves a platform back and forth between two local limits, up and down or, with IsChangeTORight,
 * along x, and carries the player while it stands on it. The TopAndDown coroutine starts on each
 * enable, reverses at Local_PointTop and Local_pointDown, and pauses at the low end. With
 * needChildBackFly it flips the sprite at each turn. If isNeedFlyOverSetActiveFalse is also set,
 * it switches itself off after a set number of trips, dropping the player first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveAndDown : MonoBehaviour
{
    public bool isNeedFlyOverSetActiveFalse=true;//是否需要自动关闭false选项
    public int flyCountTemp=2;//飞行结束次数
    public bool isNeedObjSpriteChange=true;//是否需要反向箭头时更改子物体的图片反向
    public float Local_PointTop = 6;
    public float Local_pointDown = 2;
    /// <summary>
    /// Signed speed for the current leg: negative moves down or left, positive moves up or right.
    /// </summary>
    float ObjDirect = 9;
    public float speed_ForwadToBack = 9;//回退速度
    public float speed_BackToForwad = 9;//前进速度
    public bool isNeedAwakeTrue=true;
    public bool needChildBackFly;//是否后飞子物体
    private Transform childTrans;
    private int flyCount;
    public float flyOver_WaitTime;
    public bool IsChangeTORight;
    float TempY;
    float TempX;
    private void Awake()
    {
        // GetComponentInChildren checks this GameObject first, so this is its own Transform, and
        // the scale flips below apply to the whole object.
        childTrans = gameObject.GetComponentInChildren<Transform>();
        // The platform starts moving down or left.
        ObjDirect = -(speed_ForwadToBack);
    }

    private void OnEnable()
    {
        StartCoroutine("TopAndDown");
    }

    // Disabling pauses the movement; OnEnable starts it again.
    private void OnDisable()
    {
        StopCoroutine("TopAndDown");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Parenting the player makes it follow the platform's moves; leaving the collision
            // unparents it again.
            collision.transform.SetParent(transform);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.transform.SetParent(null);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // A platform with isNeedAwakeTrue off stays still until the player enters its trigger.
            if (!isNeedAwakeTrue)
            {
                isNeedAwakeTrue = true;
            }
        }
    }

    IEnumerator TopAndDown()
    {
        while (true)
        {
            if (isNeedAwakeTrue)
            {
                TempY = transform.localPosition.y;
                TempX = transform.localPosition.x;
                if ((TempY > Local_PointTop && !IsChangeTORight) ||
                    (TempX > Local_PointTop && IsChangeTORight))
                {

                    if (needChildBackFly)
                    {
                        if (isNeedObjSpriteChange)
                        {
                            childTrans.localScale = new Vector3(1, 1, 1);
                        }
                        if (isNeedFlyOverSetActiveFalse)
                        {
                            flyCount++;
                            // The count rises at each top turn, so with flyCountTemp 2 the
                            // platform switches off on the third turn.
                            if (flyCount > flyCountTemp)
                            {
                                StopCoroutine("TopAndDown");
                                // A riding player is let go first, so it is not switched off too.
                                for (int i = transform.childCount - 1; i >= 0; i--)
                                {
                                    if (transform.GetChild(i).gameObject.tag == "Player")
                                    {
                                        transform.GetChild(i).SetParent(null);
                                    }
                                }
                                gameObject.SetActive(false);
                                // The count resets so the next enable gets the full number of
                                // trips.
                                flyCount = 0;
                                yield return null;
                            }
                        }
                    }
                    ObjDirect = -(speed_ForwadToBack);
                }
                else if ((TempY < Local_pointDown && !IsChangeTORight) ||
                     (TempX < Local_pointDown && IsChangeTORight))
                {
                    if (needChildBackFly && isNeedObjSpriteChange)
                    {
                        childTrans.localScale = new Vector3(-1, 1, 1);
                    }
                    ObjDirect = speed_BackToForwad;
                    // The pause runs before this frame's move, and that move already goes the new
                    // way.
                    yield return new WaitForSeconds(flyOver_WaitTime);
                }
                if (IsChangeTORight)
                {
                    transform.Translate(Vector3.right * ObjDirect * Time.deltaTime);
                }
                else
                {
                    transform.Translate(Vector3.up * ObjDirect * Time.deltaTime);
                }
               
            }
            yield return null;

        }
    }
}
