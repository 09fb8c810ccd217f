/*
 * Tracks the player's lives, deaths per stage and start stage in static fields that the UI and
 * other scripts read. Awake resets the static stage table and death counts. Each enable, and each
 * game over, reruns PlayerTransInitialize. Update watches HeroMove.Die and
 * HeroMove.isTimeSocalIs0: each death costs one life and is added to the current big stage's
 * count. Losing the last life gives one revive before the game ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlayerTrans : MonoBehaviour
{
    public static Transform playerTrans;
    BoxCollider2D playBox;
    //3信息用于给UI界面通信
    public static int DieNum = 0;//角色死亡总数（UI界面SideMenu使用）
    public static int stage_Count = 0;

    public static int temp_BigStage2Num_01 = 8;
    public static int temp_BigStage3Num_01 = 15;
    public static int temp_BigStage4Num_01 = 22;
    public static int temp_BigStage5Num_01 = 29;
    public static int temp_BigStage6Num_01 = 34;

    /// <summary>
    /// Latch so that one death is counted only once while isTimeSocalIs0 stays set.
    /// </summary>
    public bool DieCountOver;
    public static int[] totalDieNum;
    public static int PlayInStageCount = 1;
    public int resurgenceNum;
    public static int achieveNumPlayer = 0;
    public int Game_Time;
    public static int PlayerLifeInTrans = 3;
    public int stageTemp;
    public static bool[] IsStage_Open;
    bool Die_Bool;
    HeroMove heroMove_InTrans;
    public GameObject EasyTouchJump;
    public static int UI0_StartNum = 0;//设定开始界面的中星数
    public bool TempCloseInitialize;
    public bool achieve1IsGet;
    public bool achieve2IsGet;
    public bool achieve3IsGet;
    private void OnEnable()
    {
        PlayerTransInitialize();
    }
    void Awake()
    {
        // The statics are rebuilt here, so counts from any earlier instance are lost.
        IsStage_Open = new bool[] { true, false, false, false, false };//第一关开启，其他关卡关闭
        totalDieNum = new int[5];
        heroMove_InTrans = gameObject.GetComponent<HeroMove>();
        playerTrans = gameObject.GetComponent<Transform>();
        playBox = gameObject.GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        Die_Bool = true;
    }

    // Update is called once per frame
    void Update()
    {
        stageTemp = stage_Count;
        if (HeroMove.Die)
        {
            playBox.enabled = false;
        }
        else
        {
            playBox.enabled = true;
            // Clearing the flag while alive also re-opens the latch below.
            HeroMove.isTimeSocalIs0 = false;
        }
        if (HeroMove.isTimeSocalIs0)
        {
            if (!DieCountOver)
            {
                PlayerLifeInTrans--;
                // With 3 lives, the third death goes to the revive path and is not added to
                // totalDieNum.
                if (PlayerLifeInTrans < 1)
                {
                    StartCoroutine("PlayAdsOrRevive");
                }
                else
                {
                    // PlayInStageCount 1 to 5 maps to indexes 0 to 4; any other value counts
                    // nothing.
                    switch (PlayInStageCount)
                    {
                        case 1:
                            totalDieNum[0]++;
                            break;
                        case 2:
                            totalDieNum[1]++;
                            break;
                        case 3:
                            totalDieNum[2]++;
                            break;
                        case 4:
                            totalDieNum[3]++;
                            break;
                        case 5:
                            totalDieNum[4]++;
                            break;
                    }
                }
                DieCountOver = true;
            }
        }
        else
        {
            DieCountOver = false;
        }
    }
    private void PlayerTransInitialize()
    {
        achieveNumPlayer = 0;
        achieve1IsGet = false;
        achieve2IsGet = false;
        achieve3IsGet = false;
        StopAllCoroutines();
        // Each big stage starts at its first stage number: 0, 8, 15, 22 or 29.
        if (PlayInStageCount == 1)
        {
            stage_Count = 0;
        }
        else if (PlayInStageCount == 2)
        {
            stage_Count = temp_BigStage2Num_01;
        }
        else if (PlayInStageCount == 3)
        {
            stage_Count = temp_BigStage3Num_01;
        }
        else if (PlayInStageCount == 4)
        {
            stage_Count = temp_BigStage4Num_01;
        }
        else if (PlayInStageCount == 5)
        {
            stage_Count = temp_BigStage5Num_01;
        }
        resurgenceNum = 0;
        // Die_Bool is set only in Start, and the first OnEnable runs before Start, so lives are
        // topped up only from the second initialisation on.
        if (Die_Bool &&
            PlayerLifeInTrans < 3)
        {
            PlayerLifeInTrans = 3;
        }
        Game_Time = 0;
    }

    void SupportResurgence()
    {
        heroMove_InTrans.isFirstDown = true;
        // While stage_Count is 2 or less, losing all lives ends the game at once. Later, the first
        // loss revives with 3 lives and sets resurgenceNum, so the next loss ends the game.
        if (stage_Count <= 2)
        {
            GameIsOver();
            PlayerLifeInTrans = 3;
        }
        else
        {
            HeroMove.IsOthertStick = true;
            PlayerLifeInTrans = 3;
            resurgenceNum = 1;
        }
    }

    void NotResurgence ()
    {
        heroMove_InTrans.isFirstDown = true;
        GameIsOver();
    }
    void GameIsOver()
     {
        HeroMove.IsOthertStick = true;
        PlayerTransInitialize();
    }
    IEnumerator PlayAdsOrRevive()
    {
        // The revive or reset happens one frame after the death is counted.
        yield return null;
        if (resurgenceNum < 1)
        {
            SupportResurgence();
        }
        else
        {
            NotResurgence();
        }
    }

    public void StarRiseSetNum()
    {
        UI0_StartNum++;
    }
}
