/*
 * Starts a set of UpAndRightMove components when a Player-tagged collider enters this trigger. On
 * entry it can record their current positions, give each a new end limit from newPointArray and
 * enable them. PlayDie_ResetPoint polls HeroMove.Die each frame and writes the recorded positions
 * back while it is set. With isNeedDisableResetPoint on, disabling this component writes them back
 * too. activeTrueMoveObj also keeps the first mover's object hidden until a Player enters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpAndRightTrigger : MonoBehaviour
{
    public UpAndRightMove[] upAndRightMove;
   
    /// <summary>
    /// Cached in Awake. newPointArray and origen_Point_MoveObjArray are indexed up to this count,
    /// so each needs at least that many entries.
    /// </summary>
    int  upAndMoveScriptNum = 0;
    //normal 正常值 trigger碰撞时需要设置的值
    public float[] newPointArray;

   //setorigenpoint 开时有用，主要设置复位点，是否执行复位功能
    public bool boolSetOrigenPoint = false;
    /// <summary>
    /// Stored as Vector2, so restoring a position through localPosition sets that mover's z to 0.
    /// </summary>
    public Vector2[] origen_Point_MoveObjArray;

    public bool activeTrueMoveObj;//开关移动物体使用

    /// <summary>
    /// Set on the first Player entry and never cleared, so deaths before that entry restore no
    /// positions.
    /// </summary>
    bool isSetPointOrigen;
    void Awake()
    {
        upAndMoveScriptNum = upAndRightMove.Length;
    }
    private void OnEnable()
    {
        // Clearing before restarting keeps a re-enable from running two polling loops.
        StopAllCoroutines();
        if (boolSetOrigenPoint)//出现看不到怪物需要执行
        {
            StartCoroutine("PlayDie_ResetPoint");
        }
        if (activeTrueMoveObj)
        {
            upAndRightMove[0].gameObject.SetActive(false);

        }
    }
    private void OnDisable()
    {
        StopAllCoroutines();
        if (isNeedDisableResetPoint && origen_Point_MoveObjArray.Length!=0)
        {
            // The single-mover branch writes the same value the loop would, and also logs it.
            if (upAndMoveScriptNum == 1)
            {
                Debug.Log(origen_Point_MoveObjArray[0].x + "ssssssssssssssssssssssss");
                Debug.Log(upAndRightMove[0].name + "ssssssssssssssssssssssss");
                upAndRightMove[0].transform.localPosition = origen_Point_MoveObjArray[0];
            }
            else
            {
                for (int i = 0; i < upAndMoveScriptNum; i++)
                {
                    upAndRightMove[i].transform.localPosition = origen_Point_MoveObjArray[i];
                }
            }
        }
        
       
    }
    public bool isNeedDisableResetPoint = false;
    public void initFunction()
    {
        if (boolSetOrigenPoint)
        {
            if (upAndMoveScriptNum == 1)
            {
               
                upAndRightMove[0].transform.localPosition = origen_Point_MoveObjArray[0];
            }
            else
            {
                for (int i = 0; i < upAndMoveScriptNum; i++)
                {
                    upAndRightMove[i].transform.localPosition = origen_Point_MoveObjArray[i];
                }
            }
        }
    }
    IEnumerator PlayDie_ResetPoint()
    {
        
        while (true)
        {
           
            // Runs on every frame while HeroMove.Die stays true, so positions are restored and the
            // first mover hidden repeatedly, not once per death.
            if (HeroMove.Die)
            {
                if (isSetPointOrigen)
                {
                    initFunction();
                }
                if (activeTrueMoveObj)
                {
                    upAndRightMove[0].gameObject.SetActive(false);

                }
            }
            yield return null;
        }
    }

    //放在trigger中执行  
    //有开启和关闭使用的地方，azkaban的移动到底部就关闭，还有碰撞体碰到后调整固定值
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            isSetPointOrigen = true;
            if (boolSetOrigenPoint)
            {
                // Each Player entry takes a fresh snapshot, replacing the positions that later
                // deaths will restore.
                origen_Point_MoveObjArray = new Vector2[upAndMoveScriptNum];
                if (upAndMoveScriptNum == 1)
                {
                    origen_Point_MoveObjArray[0] = upAndRightMove[0].transform.localPosition;
                }
                else
                {
                    for (int i = 0; i < upAndMoveScriptNum; i++)
                    {
                        origen_Point_MoveObjArray[i]= upAndRightMove[i].transform.localPosition;
                    }
                }
               
            }
            if (upAndMoveScriptNum != 1)
            {
                for (int i = 0; i < upAndMoveScriptNum; i++)
                {
                    // The new limit takes effect on that mover's next end check.
                    if(newPointArray.Length!=0)
                    {
                        upAndRightMove[i].localPoint_Temp = newPointArray[i];
                    }
                   
                    // Enabling a mover that was off runs its OnEnable, which starts ObjMove unless
                    // it is in contact mode. Setting a mover that is already enabled does nothing.
                    upAndRightMove[i].enabled = true;
                }
            }
            else
            {
                if (newPointArray.Length != 0)
                {
                    upAndRightMove[0].localPoint_Temp = newPointArray[0];
                }
               
                upAndRightMove[0].enabled = true;
            }
        }
        if (activeTrueMoveObj && collision.gameObject.tag == "Player")
        {
            upAndRightMove[0].gameObject.SetActive(true);

        }
    }
}
