/*
 * Moves an object along one axis at a fixed speed until its local position passes a limit. It then
 * waits, can reset the object to a start point, and either stops or starts another pass. Awake
 * picks the direction and the end-check method once. The ObjMove coroutine checks that limit and
 * translates the object each frame. On crossing, SetActiveOrEnable halts motion while OverWait
 * runs the end wait and chooses between repeating and disabling the component. Movement starts
 * when the component is enabled or, in contact mode, when a Player-tagged body collides, which can
 * also parent the player so it rides along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UpAndRightMove : MonoBehaviour
{
    //脚本要挂在带碰撞体的子对象的父物体中
    public bool needCollider;//脚本挂在有碰撞体的物体上需要勾上，执行该条件语句
    public bool needSetParent;//当有碰撞到物体的才可以

   
    public bool needObjEnableFalse;//执行开删物体的话勾上，这个比较使用
    private BoxCollider2D tempBoxCollider;
    public bool needObjActiveFalse;//不能勾上这，这样删除的话在场景看不到 

  
    private GameObject colliderObj;
   
   
  //路线物体是单向，就这两个可以用了
    private void Awake()
    {
        // A nonzero needRestPointCount replaces only the x of the reset point, keeps the current y
        // and forces z to 0; e.g. a value of 4 with a start at (1, 2, 0) resets to (4, 2, 0).
        if (needRestPointCount != 0)
        {
            beginPoint = new Vector3(needRestPointCount, transform.localPosition.y, 0);//这个是复位点
        }
        else
        {
            beginPoint = transform.localPosition;//这个是复位点
        }
     
       
        // Direction, speed and end check are fixed here from the inspector values, so changing
        // isUpToDownMove, isLeftOrUpStart or speed_Temp later does not change the motion.
        DirectMove(speed_Temp);
        tempBoxCollider = gameObject.GetComponent<BoxCollider2D>();
        // A component that neither waits for contact nor is set to start on its own is switched
        // off here, so it stays still until something enables it, such as UpAndRightTrigger.
        if (needCollider || needStartEnableTrue)
        {
            enabled = true;
        }
        else
        {
            enabled = false;
        }
    }
    private void OnEnable()
    {
        // In contact mode, motion waits for the collision handler instead. StopAllCoroutines first
        // keeps a re-enable from running two ObjMove loops.
        if (!needCollider)
        {
            StopAllCoroutines();
           
                StartCoroutine("ObjMove");
            
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (needCollider && collision.gameObject.tag == "Player")
        {
            if (needSetParent)
            {
                // The rider is remembered so that OnDisable can unparent it if this component is
                // switched off while the rider is still attached.
                colliderObj = collision.gameObject;
                collision.transform.SetParent(transform); 

            }
            // In contact mode, movement starts only on a Player collision. Any earlier loop is
            // stopped, so a second landing never leaves two ObjMove loops translating at once.
            StopCoroutine("ObjMove");
            StartCoroutine("ObjMove");
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (needCollider &&  collision.gameObject.tag == "Player")
        {
            if (needSetParent)
            {
                // Unparenting on exit means the player moves with this object only while touching
                // it.
                collision.transform.SetParent(null);
            }
        }
    }
    private void OnDisable()
    {
        // Without repetition only ObjMove is stopped, so an OverWait that is itself turning this
        // component off can still finish. With repetition every running coroutine is stopped,
        // including a pending end wait.
        if (!needRepetitionFire)
        {
            
                if (needSetParent && colliderObj!=null)
                {
                    colliderObj.transform.SetParent(null);

                }
            StopCoroutine("ObjMove");
        }
        else
        {
            StopAllCoroutines();
            
        }
       

    }
    /// <summary>
    /// Cleared during the end wait; it gates both the end check and the translation in ObjMove.
    /// </summary>
    bool Move_Obj = true;
    public bool isUpToDownMove = true;//true 是上到下与y轴无关，fale是右到左和y轴无关
    public bool isLeftOrUpStart = true;//true 是靠左，fale是靠右    forward方法用

  
    delegate void MoveLinePoint();
    MoveLinePoint moveLinePoint = null;
    Vector3 beginPoint = new Vector3();
    /// <summary>
    /// Read on every end check, so changing it during a pass, as UpAndRightTrigger does, moves the
    /// limit at once.
    /// </summary>
    public float localPoint_Temp;//作用是到达某个位置移除该物体
    public float speed_Temp;
    private float speed_x = 0;
    private float speed_y = 0;
    public float start_WaitTime;//开始等待时间
    public float over_WaitTime;//结束等待时间
    public bool needRepetitionFire;//勾上要等待结束时间，一般要删除，不要删除的打开脚本重复开
    /// <summary>
    /// Counts finished passes in repeat mode, and ObjMove compares it with intervalTemp. With the
    /// default intervalTemp of -1 they never match, because interval starts at 0 and only grows.
    /// </summary>
    private int interval;//间隔时间用，记录的
    public int intervalTemp = -1;//总次数可以通过此函数改减掉，一般用于让消失后不再执行不再显示
    public float intervalTime = 0.5f;//间隔时间
    public bool needChildFalse;//外层关闭周围的脚本
    /// <summary>
    /// speed_y is applied through Vector3.down, so a positive speed moves down when isUpToDownMove
    /// and isLeftOrUpStart are set. The end check matches each case: downward ends below
    /// localPoint_Temp, upward above it, rightward beyond it in x, and leftward below it.
    /// </summary>
    void DirectMove(float speed)
    {
        if (isUpToDownMove)
        {
            if (isLeftOrUpStart)
            {
                speed_y = speed;
            }
            else
            {
                speed_y = -speed;
            }
            speed_x = 0;
        }
        else
        {
            if (isLeftOrUpStart)
            {
                speed_x = speed;
            }
            else
            {
                speed_x = -speed;
            }
            speed_y = 0;
        }

        if (isUpToDownMove)
        {//上下移动
            if (isLeftOrUpStart)
            {
                moveLinePoint =  UpToDownPoint;

            }
            else
            {
                moveLinePoint =  DownToUpPoint;
            }
        }
        else
        {//左右移动
            if (isLeftOrUpStart)
            {
                moveLinePoint = LeftToRightPoint;
            }
            else
            {
                moveLinePoint = RightToLeftPoint;
            }
        }
    }
    //移动到一定位置后删除
    void UpToDownPoint()
    {
        // The check fires only after the limit has been crossed, so the object stops up to one
        // frame's step past localPoint_Temp.
        if (transform.localPosition.y < localPoint_Temp)
        {
            SetActiveOrEnable();
            StartCoroutine("OverWait");
        }
    }
    void DownToUpPoint()
    {
        if (transform.localPosition.y > localPoint_Temp)
        {
            SetActiveOrEnable();
            
            StartCoroutine("OverWait");
        }
    }
    void LeftToRightPoint()
    {
       
            if (transform.localPosition.x > localPoint_Temp)
            {
                SetActiveOrEnable();

            StartCoroutine("OverWait");
            }
        
    }
    void RightToLeftPoint()
    {
      
            if (transform.localPosition.x < localPoint_Temp)
            {
                SetActiveOrEnable();
                StartCoroutine("OverWait");
            }
        
    }
    /// <summary>
    /// Ends a pass. Deactivating the whole object takes priority, so needObjEnableFalse has no
    /// effect while needObjActiveFalse is set.
    /// </summary>
    void SetActiveOrEnable()
    {
        Move_Obj = false;
        if (!needRepetitionFire)
        {
            StopCoroutine("ObjMove");
        }

        if (needObjActiveFalse)
        {
            // Deactivation is delayed by the same over_WaitTime used by OverWait.
            Invoke("SetActiveFalse", over_WaitTime);
        }
        else
        {
            if (needObjEnableFalse)
            {
                tempBoxCollider.enabled = false;
            }
        }
    }
    /// <summary>
    /// Runs once per crossed limit. After over_WaitTime it re-arms movement and can snap back to
    /// beginPoint. It then either counts the pass and re-enables the collider, or turns this
    /// component off, which runs OnDisable.
    /// </summary>
    IEnumerator OverWait()
    {
     
            yield return new WaitForSeconds(over_WaitTime);
           
                Move_Obj = true;
            if (needRestPoint)
            {
                transform.localPosition = beginPoint;
            }
          
            if (needRepetitionFire)
            {
                interval++;
                // The next pass collides again.
                if (needObjEnableFalse)
                {
                    tempBoxCollider.enabled = true;
                }
            }
            else
            {
                enabled = false;
            }
     
        yield return null;
    }
    void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }
    public bool needRestPoint = true;//一般勾上不需要设置
    public float needRestPointCount;//纠正起点匿名用的
    public bool needStartEnableTrue;//一直自己动无碰撞体打开，目前是陷阱用的
    public bool isNeedPlayDie_ResetPoint;
    IEnumerator ObjMove()
    {
        // Resetting before the start wait makes a restarted run begin from the reset point rather
        // than wherever the last pass stopped.
        if (isNeedPlayDie_ResetPoint)
        {
            transform.localPosition = beginPoint;//复位到原始点
        }
        yield return new WaitForSeconds(start_WaitTime);
        if (needChildFalse)
        {
            // GetComponentsInChildren skips inactive children and also returns this object's own
            // component, which is left on so that this object keeps moving.
            UpAndRightMove[] childScript = gameObject.GetComponentsInChildren<UpAndRightMove>(); //获取子物体上的所有脚本

            foreach (UpAndRightMove script in childScript)
            {
                if (script != this)
                    script.enabled = false;
            }
        }
        while (true)
        {
           
                // The end is checked before moving each frame, so the frame that crosses the limit
                // is caught on the next frame. It is not checked during the end wait, so the wait
                // starts once.
                if (Move_Obj)
                    moveLinePoint();//左右到左右的操作
            
            yield return null;
            if (Move_Obj)
            {
                // Translate works in the object's own space and is scaled by deltaTime * 50; e.g.
                // speed_Temp 0.1 at 0.02 s per frame moves 0.1 * 0.02 * 50 = 0.1 units per frame,
                // about 5 units per second.
                transform.Translate( (speed_y * Vector3.down + Vector3.right * speed_x) * Time.deltaTime * 50);
            }
            // After intervalTemp passes the loop pauses for intervalTime seconds and restarts the
            // count; e.g. intervalTemp 2 pauses after every second pass.
            if (interval == intervalTemp)
            {
               
                yield return new WaitForSeconds(intervalTime);
                interval = 0;
            }
        }
    }
   


}
