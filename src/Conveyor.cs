/*
 * Carries the player: a player that collides becomes this object's child, each physics step moves
 * it right by conveyorSpeed along this object's own axes, and it is unparented when contact ends
 * or this object's BoxCollider2D is switched off.
 */
using UnityEngine;

//传送带物体
public class Conveyor : MonoBehaviour
{
    Transform ChildTrans;
    public float conveyorSpeed;
    private BoxCollider2D box_Conveyor;
    void Start()
    {
            
    }

    void FixedUpdate()//移动人物和物体
    {
        if (ChildTrans != null && ChildTrans.parent != null)//判断子物体是否还在有父级
        {
       if (box_Conveyor.enabled)
            { 
                 // No deltaTime here, so conveyorSpeed is a distance per fixed step, e.g. 0.02 at
                 // 50 steps per second moves 1 unit per second.
                 ChildTrans.Translate(Vector3.right * conveyorSpeed);//物体移动
            }else
            {
            ChildTrans.transform.SetParent(null);
            ChildTrans = null;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)//记录子物体的位置
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.transform.SetParent(transform);//character设置为自己的子物体
            ChildTrans = collision.gameObject.GetComponent<Transform>();
            // The collider is only looked up on player contact, which is also when ChildTrans is
            // set.
            box_Conveyor = gameObject.GetComponent<BoxCollider2D>();
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {

            Debug.Log("离开");
            collision.transform.SetParent(null);
            ChildTrans = null;
        }
    }
}
