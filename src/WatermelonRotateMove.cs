/*
 * Carries the player on a moving object: this trigger sits on a child, and on player entry the
 * player is parented to it, HeroMove.isStopRun is set and the parent slides along its own x axis
 * until it passes moveOverPoint. Then isStopRun is cleared and the jump and right press methods
 * are called, and one second later the parent snaps back to where it was when the player entered.
 * Leaving the trigger unparents the player at any time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//人物进入触发区后跟随物体移动  移动结束后物体回到初始位置
public class WatermelonRotateMove : MonoBehaviour
{
    delegate void JudgeOverMove();//判断移动结束的代理
    public bool dir_IsRight = true;
    public bool shieldAnotherTrigger;
    public GameObject anotherTrigger;//屏蔽碰撞
    public float moveOverPoint;//需要移动到这个坐标位置
    private float temp_moveOverPoint;
    public float speedWatermelon;
    public float Temp_speedWatermelon;
    private GameObject parentWatermelonObj;//父物体
    private Quaternion zeroRotation;//恢复原始碰撞区状态的欧拉角
    private Vector3 oldRotate;//父物体回归原始位置的记录坐标
    HeroMove hemove_Fly;
    private Vector3 OldPositionFlyObj;//该类对象的初始坐标
    void Awake()
    {
        temp_moveOverPoint = moveOverPoint;
        // This object must have a parent; that parent is what moves.
        parentWatermelonObj = transform.parent.gameObject;//本身对象的父物体

        if (!dir_IsRight)
        {
            // The speed sign carries the direction; dir_IsRight also picks which side of
            // moveOverPoint ends the run.
            Temp_speedWatermelon = -speedWatermelon;
        }
        else
        {
            Temp_speedWatermelon = speedWatermelon;
        }
        zeroRotation = Quaternion.Euler(Vector3.zero);
        OldPositionFlyObj = parentWatermelonObj.transform.localPosition;//第一个位置
    }

    void OnEnable()
    {
        // Each enable puts the parent back at the last recorded start point.
        parentWatermelonObj.transform.localPosition = OldPositionFlyObj;
    }
    void OnTriggerEnter2D(Collider2D collision)//进入碰撞区改变角色状态  停止奔跑
    {
        if (collision.gameObject.tag == "Player")
        {
            // The return point is retaken on every entry, so entering again mid-slide makes that
            // mid-path spot the new return point.
            OldPositionFlyObj = parentWatermelonObj.transform.localPosition;//每次执行之前都要修改一次坐标
            //这个可以反复触发
            hemove_Fly = collision.gameObject.GetComponent<HeroMove>();

            HeroMove.isStopRun = true;
            // Restarting cancels any slide or pending return already in progress.
            StopAllCoroutines();
            collision.transform.rotation = zeroRotation;//恢复欧拉角

            if (shieldAnotherTrigger)
            {
                anotherTrigger.GetComponent<BoxCollider2D>().enabled = false;
            }

            collision.transform.SetParent(transform);
            StartCoroutine("MoveTheObj");//自己移动
        }
    }

    /// <summary>
    /// When the mover passes the end point in its direction, this frees the player and presses jump
    /// and then right.
    /// </summary>
    void DirRightMove()
    {
        if (dir_IsRight ? parentWatermelonObj.transform.localPosition.x > temp_moveOverPoint : parentWatermelonObj.transform.localPosition.x < temp_moveOverPoint)
        {
            HeroMove.isStopRun = false;
            hemove_Fly.Button_Jump_press();
            hemove_Fly.Button_Right_press();
        }
    }

    void DirLeftMove()
    {
        if (parentWatermelonObj.transform.localPosition.x < temp_moveOverPoint)//左边移动
        {
            StopCoroutine("MoveTheObj");

            if(dir_IsRight)
            {
                Debug.Log("a");
                Debug.Log(parentWatermelonObj.transform.localPosition.x+"++"+moveOverPoint);
            }
         
        }
    }
    //WatermelonObj对象移动
    IEnumerator MoveTheObj()//物体移动  到达结束位置后停止
    {
        yield return null;
        do
        {
            // Speed times deltaTime times 50 makes speedWatermelon a distance per 1/50 second,
            // e.g. 0.1 moves 5 units per second.
            parentWatermelonObj.transform.Translate(Vector2.right * Temp_speedWatermelon * Time.deltaTime*50, Space.Self);

            yield return null;

            // If this trigger's collider is switched off, the run is stopped before the player
            // release and the return.
            if(!gameObject.GetComponent<BoxCollider2D>().enabled)//被设置为False之后 直接Stop掉协程
            {
                StopAllCoroutines();
            }
           
        } while (!(dir_IsRight ? parentWatermelonObj.transform.localPosition.x > temp_moveOverPoint : parentWatermelonObj.transform.localPosition.x < temp_moveOverPoint));// past the end point in the direction of travel

        DirRightMove();//角色恢复奔跑
        // The one-second pause comes after the release, so the player jumps off before the parent
        // returns.
        yield return new WaitForSeconds(1);
        parentWatermelonObj.transform.localPosition = OldPositionFlyObj;//移动到原始位置
    }

    void OnTriggerExit2D(Collider2D collision)//恢复角色状态  复原状态
    {
        if (collision.gameObject.tag == "Player")
        {
            // Leaving early also clears the stop flag even if the slide continues.
            HeroMove.isStopRun = false;
            collision.transform.rotation = zeroRotation;
            collision.transform.SetParent(null);
        }
    }

}
