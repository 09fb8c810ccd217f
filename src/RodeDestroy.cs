/*
 * Fades a group of sprites out while the player is in this trigger and back in afterwards.
 * Entering restarts the fade-out, which keeps lowering each child's alpha; once it is faded and
 * the player has left, it hands over to DisPlayer, which raises all alphas until the last child
 * passes 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RodeDestroy : MonoBehaviour
{
    public SpriteRenderer[] rodeGameObjectArray;//获取每个子物体的颜色引用值
    private Color[] NewRodeColorArray;
    private float NewColorCount = 0;
    public bool isPlayerStay = false;
    private int childTotalNum;//记录子物体的数量

    void Start()
    {
        // Replaces any array set in the Inspector and includes a SpriteRenderer on this object
        // itself; starting colors are copied so alpha can be stepped.
        rodeGameObjectArray = gameObject.GetComponentsInChildren<SpriteRenderer>();//记录子物体的透明度
        childTotalNum = rodeGameObjectArray.Length;
        NewRodeColorArray = new Color[childTotalNum];
        for (int i = 0; i < childTotalNum; i++)
        {
            NewRodeColorArray[i] = rodeGameObjectArray[i].color;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)//进入碰撞时
    {
        if (collision.gameObject.tag == "Player")
        {
            isPlayerStay = true;
            // Stopping both coroutines first means re-entering mid-fade continues from the current
            // alpha rather than running two fades.
            StopAllCoroutines();
            StartCoroutine("ChangeGameObject");//半透明
        }
    }

    public float a_Speed = 0.02f;//变回不透明的速度
    public float target_A_Num = -0.5f;//最终变为这样的透明度

    void OnTriggerExit2D(Collider2D collision)//离开碰撞
    {
        if (collision.gameObject.tag == "Player")
        {
                isPlayerStay = false;
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        // Only the player staying inside keeps the road faded.
        if (collision.gameObject.tag == "Player")
        {
            isPlayerStay = true;
        }
    }

    IEnumerator ChangeGameObject()//子物体慢慢变透明
    {
        while (true)
        {
            for (int i = 0; i < childTotalNum; i++)
            {
                if (NewRodeColorArray[i].a > target_A_Num)
                {
                    // Fixed 0.03 per frame: going from 1 down to the default -0.5 takes about 50
                    // frames.
                    NewRodeColorArray[i].a -= 0.03f;
                    rodeGameObjectArray[i].color = NewRodeColorArray[i];
                }
            }

            // Only the last child is checked, so all children are treated as finished when it is.
            if (NewRodeColorArray[childTotalNum - 1].a < target_A_Num + 0.05f && !isPlayerStay)//如果不能再变透明要变回去了
            {
                StartCoroutine("DisPlayer");
                break;
            }
            yield return null;
        }
    }

    IEnumerator DisPlayer()//变回1
    {
        while (true)
        {
            for (int i = 0; i < childTotalNum; i++)
            {
                NewRodeColorArray[i].a += a_Speed;
                rodeGameObjectArray[i].color = NewRodeColorArray[i];
            }

            if (NewRodeColorArray[childTotalNum - 1].a > 1f)
            {
                break;
            }
            yield return null;
        }
    }

}
