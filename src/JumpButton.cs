/*
 * Turns taps or clicks on the jump pad into calls on HeroMove. Update sends each touch's start and
 * end to Press and Release, or sends mouse button 0 when no finger is down. Both methods raycast
 * from TouchCamera and act only when the hit object is named "PlaneJumpMesh". The first press only
 * starts running and hides the tutorial image; later presses also jump.
 */
using UnityEngine;

public class JumpButton : MonoBehaviour
{
    GameObject lastGo;//  记录上次碰撞的物体
    public Camera TouchCamera;//  创建一个摄像机供选择
    public LayerMask IncludeThisLayer;//  创建一个层蒙版供监测
    public HeroMove hero_MoveJump;
    public GameObject teacherImageObj;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While HeroMove.IsOthertStick is set, all input is ignored, so neither a press nor a
        // release reaches the hero.
        if (!HeroMove.IsOthertStick)
        {
            if (Input.touchCount > 0)
            {
                // Every finger is handled, so a touch that begins and another that ends in the
                // same frame both count.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.phase == TouchPhase.Began)
                    {
                        Press(touch.position, i);
                    }
                    if (touch.phase == TouchPhase.Ended)
                    {
                        Release(touch.position, i);
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Press(Input.mousePosition, 0);
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    Release(Input.mousePosition, 0);
                }
            }
        }
    }
    void Press(Vector2 screenPos ,int TouchNumber)
    {
        lastGo = RaycastObject(screenPos, TouchNumber);
        if (lastGo != null && lastGo.name == "PlaneJumpMesh")
        {
            // The first press only calls Button_Right_press and clears jumpFirstInput, so jumping
            // starts from the second press.
            if (hero_MoveJump.jumpFirstInput)
            {
                hero_MoveJump.Button_Right_press();
                hero_MoveJump.jumpFirstInput = false;
                if (teacherImageObj.activeInHierarchy)
                {
                    teacherImageObj.SetActive(false);
                }
            }
            else
            {
                hero_MoveJump.Button_Jump_press();
                hero_MoveJump.Button_Right_press();
            }
        }
    }
    void Release(Vector2 screenPos,int TouchNumber)
    {
        
        // The jump is released only if the release point also hits the pad; lifting the finger
        // anywhere else calls nothing.
        lastGo = RaycastObject(screenPos, TouchNumber);
        if (lastGo != null)
        {
            if (lastGo.name == "PlaneJumpMesh")
            {
                hero_MoveJump.Button_Jump_release();
                lastGo = null;
            }
        }
    }
    /*
    /  这个方法的作用选择一个摄像机发射一条射线到屏幕dian
    / ScreenToRay是一个将屏幕上的一个点发射一条视线的方法//创建一个raycasthit变量来存放射线的数据,接收射线撞击数据 原版值200
    /
    / Physics.Raycast是一个发射射线的方法
    /
    /  一个可以忽略层级的射线发射方法
    */
    GameObject RaycastObject(Vector2 screenPos,int TouchNumber)
    {
      
        // The ray reaches 200 units and sees only colliders on IncludeThisLayer; with no hit the
        // result is null.
        if (Physics.Raycast(TouchCamera.ScreenPointToRay(screenPos), out RaycastHit hit, 200, IncludeThisLayer))
        {
            return hit.collider.gameObject;//  获取被射线碰撞的这个物体的游戏物体组件
        }
        return null;
    }
}
