/*
 * On each enable, eases this object toward position_X while spinning. Near the end it lowers the
 * target, stops spinning, turns to 90 degrees and switches its BoxCollider2D off. OnDisable
 * restores collider, position and rotation, so the next enable starts over; a HeroMove.Die flag
 * disables the object at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateAndMove : MonoBehaviour
{
    public float speed_Move = 2f;//移动旋转的速度   速度单位一致
    public float position_X;//结束坐标
    public int speed_RotateAngle = 10;
    /// <summary>
    /// Set in Awake and lowered to y -0.18 during the run; OnDisable does not reset it, so later
    /// runs aim at the lowered point from the start.
    /// </summary>
    public Vector3 target_Position;
    public Vector2 origenPosition;
    private BoxCollider2D my_Boxcollider;

    void Awake()
    {
        origenPosition = transform.localPosition;
        target_Position = new Vector3(position_X, 0, -0.1f);
        my_Boxcollider = gameObject.GetComponent<BoxCollider2D>();
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine("Rotate_Move");
    }

    void OnDisable()
    {
        my_Boxcollider.enabled = true;
        transform.localPosition = origenPosition;
        transform.localRotation = Quaternion.Euler(Vector2.zero);
    }

    IEnumerator Rotate_Move()
    {
        bool Rotate = true;
        Quaternion targetEuler = Quaternion.Euler(new Vector3(0, 0, 90));
        do
        {
            yield return null;
            //进行坐标的移动 移动到一定距离的时候停下来旋转
            transform.localPosition = (Vector3.Lerp(transform.localPosition, target_Position, Time.deltaTime * speed_Move));
            var distance = Vector3.Distance(transform.localPosition, target_Position);
            if (distance < 0.1f)//差不多的时候设置为一致的
            {
                transform.localPosition = target_Position;
            }
            else if (distance < 1)//渐变或者等待这两个事件
            {
                target_Position = new Vector3(position_X, -0.18f, -0.1f);//靠近后修改结束位置

                Rotate = false;
            }

            if (Rotate)//true 一边移动一边旋转
            {
                // Spins a fixed speed_RotateAngle degrees per frame.
                transform.Rotate(Vector3.forward, speed_RotateAngle);
            }
            else//false 逐渐旋转到90度  然后关闭碰撞区
            {
                transform.localRotation = Quaternion.Slerp(transform.localRotation, targetEuler, 6 * Time.deltaTime * 0.3f);//旋转

                float Temp_RotateDegrees = Quaternion.Angle(transform.localRotation, targetEuler);
                if (Temp_RotateDegrees < 1)//碰撞关闭  到一定角度关闭
                {
                    transform.localRotation=targetEuler;
                    my_Boxcollider.enabled = false;//关闭碰撞区  不能进行碰撞
                    StopCoroutine("Rotate_Move");
                    break;
                }
            }
        //直接死亡 消失
        if (HeroMove.Die)//角色死亡 直接消失
        {
            // Deactivating triggers OnDisable, which resets position, rotation and collider.
            gameObject.SetActive(false);
            StopCoroutine("Rotate_Move");
        }

        } while (!HeroMove.Die);
    }
}
