/*
 * Plays a death effect on a UI object each time it is enabled. DieEffect eases the uniform scale
 * from its current size toward 1.1. Then, unless the static IsStageOpen is set, it shows the
 * DieImage child, starts DieRotate if that child was hidden, and after about 40 frames asks
 * UiControl for the buy-life UI and either the continue prompt or the no-thanks path. It then
 * hides the child, eases the scale toward 12, restores OldSocal and deactivates the GameObject.
 * DieRotate wobbles the child and finally clears HeroMove.IsOthertStick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DIeEffectUI : MonoBehaviour
{
    private GameObject ChildIcon;
    public static bool IsStageOpen = false;
    private int TargetSocalNum;
    public UiControl ui_contril;
    public StageControlManage stageManage;
    /// <summary>
    /// DieEffect starts from whatever localScale is current, so this value, restored at the end,
    /// sets the starting size of the next run.
    /// </summary>
    public float OldSocal = 6f;
    private void Awake()
    {
        ChildIcon = this.transform.Find("DieImage").gameObject;
    }
    void OnEnable()
    {
        // Stops any coroutine still running from an earlier enable before starting a fresh
        // DieEffect.
        StopAllCoroutines();
        StartCoroutine("DieEffect");
    }
    IEnumerator DieEffect()
    {
        float temp_SocalInt = this.transform.localScale.x;
        float targetSocale = 1.1f;
        TargetSocalNum = 12;
        float tempTime = 0f;
        while (true)
        {
            // The 0.1 tolerance marks each phase change. Reaching about 1.1 starts the icon phase
            // and retargets 12, and reaching about 12 ends the effect.
            if (Mathf.Abs(targetSocale - temp_SocalInt) <0.1f)
            {
                if (targetSocale != TargetSocalNum)
                {
                    targetSocale = TargetSocalNum;
                    if (!IsStageOpen)
                    {
                        if (!ChildIcon.activeInHierarchy)
                        {
                            StartCoroutine("DieRotate");
                        }
                        ChildIcon.SetActive(true);
                        // This inner loop yields every frame while the outer Lerp is paused, so
                        // the scale holds near 1.1. tempTime grows by 0.02 per frame until it
                        // passes 0.8.
                        while (true)
                        {
                            tempTime += 0.02f;
                            if (tempTime > 0.8f)
                            {
                                ui_contril.UI8StarBuyLifeShow();
                                // The continue prompt appears only when stageRepeatingData is 5
                                // and stageNumControl is above 2. Otherwise the no-thanks path
                                // runs straight away.
                                if (stageManage.stageRepeatingData == 5 && StageControlManage.stageNumControl > 2)
                                {
                                    ui_contril.ui8_ContinueUIObj.SetActive(true);
                                    ui_contril.ui8_ui0_ContinueAniObj.SetActive(true);
                                    ui_contril.SetAniNum(2);
                                }
                                else
                                {
                                    ui_contril.UI8Continue_NothanksReal();
                                }
                                break;
                            }
                            yield return null;
                        }
                        ChildIcon.SetActive(false);
                    }
                }
                else
                {
                    // Restores the scale of OldSocal (6) so the next enable starts from the same size.
                    transform.localScale = Vector3.one * OldSocal;
                    gameObject.SetActive(false);
                    break;
                }
            }
            // Each frame closes 30% of the gap. Going from 6 toward 1.1, the scale runs 6, 4.53,
            // 3.50 and so on.
            temp_SocalInt = Mathf.Lerp(temp_SocalInt, targetSocale, 0.3f);
            transform.localScale = Vector3.one * temp_SocalInt;
            yield return null;
        }
    }
    /// <summary>
    /// Rotates the child 3 degrees per frame about z. It swings toward z 10, reverses within 2
    /// degrees of it, swings to -10, then back to 10, and after that third turn heads for the
    /// starting rotation. Within 1 degree of the start it snaps there and releases
    /// HeroMove.IsOthertStick.
    /// </summary>
    IEnumerator DieRotate()
    {
        int TempNum = 3;
        Quaternion OldRotation = ChildIcon.transform.localRotation;
        int NumTotal_Rotate = 0;
        int TargetNum = 10;
        Quaternion RotateToQuaternion = Quaternion.Euler(new Vector3(0f, 0f, TargetNum));
        Quaternion thisRotation = ChildIcon.transform.localRotation;
        float speedRotate = 3f;
        while (true)
        {
            ChildIcon.transform.Rotate(Vector3.forward, speedRotate);
            thisRotation = ChildIcon.transform.localRotation;
            if(NumTotal_Rotate < TempNum)
            {
                if (Quaternion.Angle(RotateToQuaternion, thisRotation) < 2f)
                {
                    TargetNum *= -1;
                    speedRotate *= -1f;
                    if (NumTotal_Rotate == TempNum - 1)
                    {
                        RotateToQuaternion = OldRotation;
                    }
                    else
                    {
                        RotateToQuaternion = Quaternion.Euler(new Vector3(0f, 0f, TargetNum));
                    }
                    if(Mathf.Abs(speedRotate) < 3f)
                    {
                        speedRotate *= 1.5f;
                    }
                    NumTotal_Rotate++;
                }
            }
            else if (Quaternion.Angle(RotateToQuaternion, thisRotation) < 1f)
            {
                ChildIcon.transform.localRotation = OldRotation;
                HeroMove.IsOthertStick = false;
                break;
            }
            yield return null;
        }
    }
}
