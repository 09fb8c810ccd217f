/*
 * Drives a character carousel: each frame a physics ray from this object's position along +z picks
 * the character under it. When that object changes, the old one shrinks, the new one grows and
 * plays its animation, and the unlock buttons are set for its index. While a touch or mouse button
 * is held nothing snaps; once input has been released for over 0.1 seconds, charactorParent eases
 * toward the x stored for the selected index. buyStatsArray is static, so unlock flags are shared
 * by every instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//obj射线碰撞区  人物点连续选择切换
public class RaySocal : MonoBehaviour
{

    public LayerMask RayUI_Layer;
    public GameObject oldRayObj, newRayObj;

    RaycastHit outHitCharactor;
    private bool fireRayHit,boolHitRay;

    private bool isFirstOpen = true;//用来类似于鼠标移动的指针
    private int Charator_Num;
    //是否需要解锁  按键区域
    public GameObject selectButton,vidoeButton,starBuyButton,starBuyButtonView;

    public UiControl UiControl_InCharactorRay;//将获取的数传给后台存储

    public GameObject charactorParent;//需要移动的父物体
    //需要移动的数轴坐标
    public float[] charatorX_Array;
    /// <summary>
    /// Five entries, one per character index 0 to 4; index 0 is forced true in Awake.
    /// </summary>
    public static bool[] buyStatsArray = new bool[5];//将已解锁的人物全部变为true

    private float charactorParentY;

    private void Awake()
    {
        // The y kept for charactorParent is taken from this object's own local y, not the
        // parent's.
        charactorParentY = transform.localPosition.y;

        buyStatsArray[0] = true;//第一个永远是解锁的
    }

    void OnEnable()
    {
        // fireRayHit follows the enabled state, so the ray and snapping stop while this component
        // is off.
        fireRayHit = true;
    }

    void OnDisable()
    {
        fireRayHit = false;
    }

    private bool allowMove;//是否允许移动  通过触摸
    float tempParetX;
    float timeCount = 0;
    void Update()
    {
     
        if (fireRayHit)
        {
            // Casts up to 500 units and hits only colliders on RayUI_Layer.
            boolHitRay = Physics.Raycast(transform.position, Vector3.forward, out outHitCharactor, 500, RayUI_Layer);//获取射线碰撞值  
            if (boolHitRay && outHitCharactor.collider.gameObject != newRayObj)//碰撞区改变
            {
                if (newRayObj != null)
                {
                    // Stops every running grow or shrink before starting new ones, so only the
                    // latest pair animates.
                    StopAllCoroutines();//截留之前的切换状态 方便变大变小切换
                    oldRayObj = newRayObj;
                    StartCoroutine(ChangeSocalLittle(oldRayObj));
                }
                newRayObj = outHitCharactor.collider.gameObject;
                // Hit objects must be named by their index, e.g. an object named 2 selects
                // charatorX_Array[2] and case 2 of ShowButtonStatus; a non-numeric name makes
                // int.Parse throw.
                Charator_Num = int.Parse(newRayObj.name);//这是名字编号
                //需要显示 是否加载的按键区域
                ShowButtonStatus(Charator_Num);

                newRayObj.GetComponent<RayAni>().aniChange = true;//新变大的播放动画

                StartCoroutine(ChangeSocalBig(newRayObj));
            }

            if (Input.touchCount == 1 || Input.GetMouseButton(0) )
            {
                allowMove = true;
                // Holding input keeps the idle timer at zero, so the snap waits until 0.1 seconds
                // after release.
                if (timeCount != 0)
                {
                    timeCount = 0;
                }
            }
            else
            {
                timeCount += Time.deltaTime;
                if (timeCount > 0.1f)
                {
                    // On the first idle frame after a touch, the ease starts from where dragging
                    // left the parent.
                    if (allowMove)//第一次和人物对象的X轴相同
                    {
                        allowMove = false;
                         tempParetX = charactorParent.transform.localPosition.x;
                    }
                    //第一次  设置774  为了适应切换的Bug  在入口的时候会控制速度 并没有立刻到达
                    if (isFirstOpen)
                    {
                       isFirstOpen = false;
                        // Only on the very first idle pass does the ease start from x 774 instead
                        // of the current position.
                        tempParetX = 774;
                    }
                    // Moves 10% of the remaining gap each frame, e.g. from 774 toward 0: 696.6,
                    // then 626.94, so the speed depends on frame rate.
                    tempParetX = Mathf.Lerp(tempParetX, charatorX_Array[Charator_Num], 0.1f);
                    charactorParent.transform.localPosition = new Vector2(tempParetX, charactorParentY);
                }
            }
        }
    }

    //直接播放动画
    public void ChangeAni_Charator()
    {
        // Needs newRayObj to have been set by an earlier ray hit.
        newRayObj.GetComponent<RayAni>().aniChange = true;
    }

    IEnumerator ChangeSocalBig(GameObject changeObj)
    {
        float targetSocal = 1.5f;
        float tempSocal = 1;//原始
        while (true)//本身并不要有监听 直接改变大小就可以了  避免bug
        {
            //移动之后大小改变
            tempSocal = Mathf.Lerp(tempSocal, targetSocal, 0.1f);
            changeObj.transform.localScale = new Vector3(-tempSocal, tempSocal, tempSocal);
            if (tempSocal >= targetSocal)
            {
                break;
            }

            yield return null;
        }
    }
    //使用这个的时候物体和父物体没分离  所以本身还有一个移动 之后修改坐标控制动画
    IEnumerator ChangeSocalLittle(GameObject changeObj)
    {
        float targetSocal = 1.0f;//之前的数值
        float tempSocal = 1.5f;//原始
        while (true)//本身并不要有监听 直接改变大小就可以了  避免bug
        {
            //移动之后大小改变
            tempSocal = Mathf.Lerp(tempSocal, targetSocal, 0.5f);
            changeObj.transform.localScale = new Vector3(-tempSocal, tempSocal, tempSocal);
            if (tempSocal <= targetSocal)
            {
                break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sets the four buttons for a character index: 0 always shows Select, 2 shows the video button
    /// until unlocked, and 1, 3 and 4 show Select once unlocked or else a star purchase costing
    /// 3000, 5000 or 4500. Other indices leave the buttons unchanged.
    /// </summary>
    public void ShowButtonStatus(int Num_temp)
    {
        // Star count read once from the static UI value to compare with each price.
        int int_status_star_temp = UiControl.star_Num_UI;//用来判断星星够不够

        switch (Num_temp)
        {
            case 0:
                selectButton.SetActive(true);
                vidoeButton.SetActive(false);
                starBuyButton.SetActive(false);
                starBuyButtonView.SetActive(false);
                break;
            case 1:
                if (buyStatsArray[1])
                {
                    selectButton.SetActive(true);
                    vidoeButton.SetActive(false);
                    starBuyButton.SetActive(false);
                    starBuyButtonView.SetActive(false);
                }
                else
                {
                    selectButton.SetActive(false);
                    vidoeButton.SetActive(false);
                    // With enough stars the buy button is shown and UiControl gets this price and
                    // index; otherwise the price is shown on starBuyButtonView instead.
                    if (int_status_star_temp >= 3000)
                    {
                        starBuyButton.SetActive(true);
                        starBuyButtonView.SetActive(false);
                        UiControl_InCharactorRay.textUI6MoneyGet.text = "3000";
                        UiControl_InCharactorRay.charactor_unlockStarNum = 3000;//将数传给后台存储
                        UiControl_InCharactorRay.charactor_unlockNum = 1;
                    }
                    else
                    {
                        starBuyButtonView.SetActive(true);
                        UiControl_InCharactorRay.textUI6MoneyGetView.text = "3000";
                    }
                }
                break;
            case 2:
                if (buyStatsArray[2])
                {
                    selectButton.SetActive(true);
                    vidoeButton.SetActive(false);
                    starBuyButton.SetActive(false);
                    starBuyButtonView.SetActive(false);
                }
                else
                {
                    selectButton.SetActive(false);
                    vidoeButton.SetActive(true);
                    starBuyButton.SetActive(false);
                    starBuyButtonView.SetActive(false);
                }
                break;
            case 3:
                if (buyStatsArray[3])
                {
                    selectButton.SetActive(true);
                    vidoeButton.SetActive(false);
                    starBuyButton.SetActive(false);
                    starBuyButtonView.SetActive(false);
                }
                else
                {
                    selectButton.SetActive(false);
                    vidoeButton.SetActive(false);
                    if (int_status_star_temp >= 5000)
                    {
                        starBuyButton.SetActive(true);
                        starBuyButtonView.SetActive(false);
                        UiControl_InCharactorRay.textUI6MoneyGet.text = "5000";
                        UiControl_InCharactorRay.charactor_unlockStarNum = 5000;//将数传给后台存储
                        UiControl_InCharactorRay.charactor_unlockNum = 3;
                    }
                    else
                    {
                        starBuyButtonView.SetActive(true);
                        UiControl_InCharactorRay.textUI6MoneyGetView.text = "5000";
                    }
                }
                break;
            case 4:
                if (buyStatsArray[4])
                {
                    selectButton.SetActive(true);
                    vidoeButton.SetActive(false);
                    starBuyButton.SetActive(false);
                    starBuyButtonView.SetActive(false);
                }
                else
                {
                    selectButton.SetActive(false);
                    vidoeButton.SetActive(false);
                    if (int_status_star_temp >= 4500)
                    {
                        starBuyButton.SetActive(true);
                        starBuyButtonView.SetActive(false);
                        UiControl_InCharactorRay.textUI6MoneyGet.text = "4500";
                        UiControl_InCharactorRay.charactor_unlockStarNum = 4500;//将数传给后台存储
                        UiControl_InCharactorRay.charactor_unlockNum = 4;
                    }
                    else
                    {
                        starBuyButtonView.SetActive(true);
                        UiControl_InCharactorRay.textUI6MoneyGetView.text = "4500";
                    }
                }
                break;
            default:
                break;
        }
    }
}
