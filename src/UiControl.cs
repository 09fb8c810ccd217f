/*
 * Runs the menu screens of a side-scrolling jump game: title, options, character select, continue,
 * game over and stage clear. It does this by switching their GameObjects on and off. Almost every
 * button goes through WaitTimeCommon, which plays a short wobble animation on the pressed button
 * and only then calls the real handler; a shared flag lets just one handler be pending at a time.
 * Player state is split between statics (star count, music flag, ad reason) and the status object
 * of game_Save, and most changes are written back at once with Save_Game. Rewarded ads are started
 * after uiAdsStatusGetNum is set, and separate public methods apply each reward afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UiControl : MonoBehaviour
{
    public HeroMove heroMove;

    //角色 数值
    public GameObject uI1_dieEffect_Obj;
    public GameObject uI5_TitleObj;
    public GameObject uI4_OptionObj;
    public GameObject uI4_CloseSelectLanguage;
    public GameObject uI4_OpenSelectLanguage;
    public GameObject ui4_SoundObjOn;
    public GameObject ui4_SoundObjOff;
    public GameObject ui4_VibrateObjOn;
    public GameObject ui4_VibrateObjOff;
    public GameObject uI6SelectCharactorObj;
    public GameObject jump_ImputObj;
    public GameObject ui7_GameOverUIObj;
    public GameObject ui8_ContinueUIObj;
    public GameObject ui8_ui0_ContinueAniObj;
    public Animator UI8_ui0_ani;
    public StageControlManage stageManage;

    //声音 震动 数值
    public static bool gameMusicIsTrue_UiGame;
    public bool gameVibrateIsTrue_UiGame;

    public bool isAppStoreReview_UiGame;


    //游戏中的 背景音乐等等
    public int language_Nub_Status_UiGame = 0; //0是英文 ，1是中文 ，2是日语
    /// <summary>
    /// Price taken from star_Num_UI when UI6Select_StarBuyReal buys the character at index
    /// charactor_unlockNum.
    /// </summary>
    public int charactor_unlockStarNum = 10000;
    public int charactor_unlockNum;

    /// <summary>
    /// Static star balance shared by all screens; every change here is mirrored into
    /// textUI0gameStar as "x" followed by the number.
    /// </summary>
    public static int star_Num_UI;
    /// <summary>
    /// Static reference filled in Awake, so it is null until this component has woken.
    /// </summary>
    public static Text textUI0gameStar;

    // 设置界面 Text UI
    public Text textUI4Title;
    public Text textUI4Sound;
    public Text textUI4Vibrate;
    public Text textUI4Language;
    public Text textUI4LanguageShow;
    public Text textUI4PrivacyPolicy;
    public Text textUI4SoundOnText;
    public Text textUI4SoundOffText;
    public Text textUI4VibrateOnText;
    public Text textUI4VibrateOffText;
    public GameObject ObjUI4SoundOn;
    public GameObject ObjUI4SoundOff;
    public GameObject ObjUI4VibrateOn;
    public GameObject ObjUI4VibrateOff;


    // Title 首界面 ui5
    public AudioSource BackMusicAudioObj;
    public Image imageUI5Title;
    public Text textUI5Play;
    /// <summary>
    /// 1-9号角色
    /// </summary>
    public GameObject[] charactorArray;

    /// <summary>
    /// 角色bool 界面1
    /// </summary>
    public bool[] boolCharactPicture1_InUI = new bool[9];
    /// <summary>
    /// 角色bool 界面2
    /// </summary>
    public bool[] boolCharactPicture2_InUI = new bool[9];

    /// <summary>
    /// 每个角色 0未解锁，1解锁选中，2未选中
    /// </summary>
    public int[] pictureNowState_InUI = new int[9];

    /// <summary>
    /// 三页面角色 是否未被选中
    /// </summary>
    public int[] intSelectOnePecture_InUI = new int[9];

    // 角色界面
    public Text textUI6SelectButton;
    public Image imageUI6Actor;
    public Text textUI6Video;
    public Text textUI6MoneyGet;
    public Text textUI6MoneyGetView;


    //Gameover UI界面 7
    public Image imageUI7Title;


    //continue UI 界面 8
    public Image imageUI8Title;
    public Text textUI8NoThanks;
    public Text textUI8VidoeOfcouse;
    public GameObject gameObjUI8NoStarView;
    public GameObject gameObjUI8StarBuyLifeButton;

    public Game_JsonWrite game_Save;

    //UI0 角色正在行进的高度
    public Text textUI0DistanceNum;

    //UI9 Clear
    public GameObject UI9clear_Obj;
    /// <summary>
    /// UI0 stage Text
    /// </summary>
    public Text UI0stageNowNum;
    public Text UI9Clear_StageText;
    public Text UI9Clear_StageNameText;
    public Image UI9Clear_StageClearTitleImage;
    public GameObject clearStageParticle;
    public Text UI0InGameUI_StageName;
    public Text UI5stageTitleNum;
    public Text UI5stageTitleName;
    public BackMusic backGroundMusic;

    public Text UI9TextNext_Button;
    /// <summary>
    /// True when character select was opened from the stage-clear screen, so closing it returns
    /// there instead of to the title.
    /// </summary>
    bool isCleatIntoCharator = false;

    //视频物品
    public GameObject UI9VideoGiftObj;
    public GameObject UI9Particle_SystemObj;

    public GameObject UI9BackParticleMask;

    public Example example_Ads;

    /// <summary>
    /// 0 Continue 1 CharacterSelect  2 GetFreeStar
    /// </summary>
    public static int uiAdsStatusGetNum;

    public moveBackRode backGround_UI;

    public Text UI9Clear_RewardsName;
    public Text UI9Clear_GetRewards_Text;
    public Text UI9Clear_GetThreeRewards_Text;
    public Text UI0_Teacher_Text;

    /// <summary>
    /// Counts "No thanks" presses on the continue screen; every eighth one triggers a full-screen
    /// ad.
    /// </summary>
    int die8ShowAdsNum;
    public PictureControl picControl;
    /// <summary>
    /// Only written here, set to 0 when the player declines to continue.
    /// </summary>
    public static int clearStage_ShowInit_ADSNum;
    public AudioSource clickUI_AudioBtn;
    /// <summary>
    /// Set while a button animation in WaitTimeCommon is running; other presses during that time do
    /// not start their handler.
    /// </summary>
    bool isInput_Button;

    /// <summary>
    /// Finds the star counter by path from the parent of the character-select panel. The
    /// "GameUI_Star/Text" child must exist there, or GetComponent throws a null reference.
    /// </summary>
    void Awake()
    {
        textUI0gameStar = uI6SelectCharactorObj.transform.parent.Find("GameUI_Star/Text").GetComponent<Text>();


    }

    /// <summary>
    /// Copies the three saved stage values into stageManage and then refreshes its stage display;
    /// Save_LevelAndStage writes the same three fields back the other way.
    /// </summary>
    public void Load_LevelAndStage()
    {
        stageManage.levelNumber = game_Save.game_Status.level_Status;
        stageManage.stageRepeatingData = game_Save.game_Status.level_CountNum_Status;
        stageManage.textUI_GameStageNum = game_Save.game_Status.showStageNum_Status;
        stageManage.SetStageUINum();
    }
    public void Save_LevelAndStage()
    {
        game_Save.game_Status.level_Status = stageManage.levelNumber;
        game_Save.game_Status.level_CountNum_Status = stageManage.stageRepeatingData;
        game_Save.game_Status.showStageNum_Status = stageManage.textUI_GameStageNum;
        // Writes to storage so the stage progress survives a restart.
        game_Save.Save_Game();
    }
    public void Stop_RunAndAudio()
    {
        heroMove.Play_SoundStop();
        heroMove.Button_Right_release();
    }
    //UI9 获取三倍语音
    public void UI9Video_GetStart(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI9Video_GetStartReal, btnTrans));
    }
    /// <summary>
    /// Reason code 2 is set before the ad opens, so the reward for this ad can be told apart from
    /// the continue (0) and character (1) ads.
    /// </summary>
    void UI9Video_GetStartReal()
    {
        uiAdsStatusGetNum = 2;
        example_Ads.ShowRewardAd();
        UmengManager.Instance.TrebleStarClick();
    }
    /// <summary>
    /// Reward step for the treble-reward ad: counts one more watched video and starts the star
    /// particles with 150 stars, three times the plain 50.
    /// </summary>
    public void UI9AdsGetStarVideo()
    {
        game_Save.game_Status.video_Time_Status += 1;
        UI9Particle_SystemObj.SetActive(true);
        // The coroutine is started by its string name so that this StopCoroutine can cancel a
        // pending run before a new one starts.
        StopCoroutine("Particle_MoveTrue");
        StartCoroutine("Particle_MoveTrue", 150);
        UI9BackParticleMask.SetActive(true);
    }

    //UI9 不领取语音 而是固定领取50个星星
    public void UI9VideoNo_GetStar(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI9VideoNo_GetStarReal, btnTrans));
    }
    /// <summary>
    /// The no-ad path gives the fixed 50 stars through the same particle coroutine used for the
    /// treble reward.
    /// </summary>
    void UI9VideoNo_GetStarReal()
    {
        UI9Particle_SystemObj.SetActive(true);
        StopCoroutine("Particle_MoveTrue");
        StartCoroutine("Particle_MoveTrue", 50);
        UI9BackParticleMask.SetActive(true);
        UmengManager.Instance.CommonStarSucceed();
    }

    /// <summary>
    /// Waits half a second of scaled time and then enables the particlMove component on the
    /// particle object, handing it the star amount.
    /// </summary>
    IEnumerator Particle_MoveTrue(int AddStar_UI)
    {

        yield return new WaitForSeconds(0.5f);
        particlMove thisMove = UI9Particle_SystemObj.GetComponent<particlMove>();
        thisMove.enabled = true;
        thisMove.addStar = AddStar_UI;

    }
    /// <summary>
    /// Adds to the shared balance, saves both the star count and the whole status, then updates the
    /// counter, e.g. 30 + 150 shows "x180".
    /// </summary>
    public void AddStarNum(int StarNum)
    {
        star_Num_UI += StarNum;
        game_Save.SaveStartNum();
        game_Save.Save_Game();
        textUI0gameStar.text = "x" + star_Num_UI.ToString();
    }


    //UI8 Continue 中按钮
    public void UI8Continue_Vidoe(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI8Continue_VidoeReal, btnTrans));
    }
    /// <summary>
    /// Pauses the game with timeScale 0 while the ad plays; UI8ContinueVideoReward or
    /// UI8Continue_NothanksReal set it back to 1.
    /// </summary>
    void UI8Continue_VidoeReal()
    {
        UmengManager.Instance.ResurgenceButton();
        uiAdsStatusGetNum = 0;
        Time.timeScale = 0;
        example_Ads.ShowRewardAd();
    }
    /// <summary>
    /// Reward step for continuing: counts the video, saves, resumes time and returns jump input
    /// while hiding the continue screen.
    /// </summary>
    public void UI8ContinueVideoReward()
    {
        game_Save.game_Status.video_Time_Status += 1;
        game_Save.Save_Game();
        Time.timeScale = 1;
        jump_ImputObj.SetActive(true);
        ui8_ui0_ContinueAniObj.SetActive(false);
        ui8_ContinueUIObj.SetActive(false);
    }

    public void UI8Continue_Nothanks(Transform btnTrans)
    {
        Click_BtnMusic();
        StartCoroutine(WaitTimeCommon(UI8Continue_NothanksReal, btnTrans));
    }
    /// <summary>
    /// Declines the continue and moves to game over. It is also public, so it can be called
    /// directly without the button animation.
    /// </summary>
    public void UI8Continue_NothanksReal()
    {
        // Resets the stage-clear ad counter when the player gives up.
        clearStage_ShowInit_ADSNum = 0;

        // Resumes time in case an ad left the game paused.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        // Guards against showing game over twice if this runs again while that screen is already
        // up.
        if (!ui7_GameOverUIObj.activeInHierarchy)
        {
            ui8_ui0_ContinueAniObj.SetActive(false);
            SetAniNum(1);

            // After eight declines the counter goes back to 0 and a full-screen ad is requested,
            // e.g. presses 1 to 7 show nothing and the 8th shows the ad.
            die8ShowAdsNum++;
            if (die8ShowAdsNum >= 8)
            {
                die8ShowAdsNum = 0;
                ShowInintAds();
            }
            ui8_ContinueUIObj.SetActive(false);
            ui7_GameOverUIObj.SetActive(true);
        }
    }




    /// <summary>
    /// Places the animated object for a given animation type and sets the "AniType" integer on
    /// UI8_ui0_ani. Type 0 sits at x -225; types 1 and 2 sit at x -265.
    /// </summary>
    public void SetAniNum(int AniNumInt)
    {
        RectTransform aniRect = ui8_ui0_ContinueAniObj.GetComponent<RectTransform>();
        // Any value other than 0, 1 or 2 keeps the current position and scale but is still passed
        // to the Animator.
        if (AniNumInt == 0)
        {
            aniRect.localPosition = new Vector3(-225, -37, 0);
            aniRect.localScale = new Vector3(1, 1, 1);
        }
        else if (AniNumInt == 1 || AniNumInt == 2)
        {
            aniRect.localPosition = new Vector3(-265, -37, 0);
            aniRect.localScale = new Vector3(1, 1, 1);
        }
        // Activated here every time, so callers can turn the object off on one screen and let this
        // method bring it back.
        ui8_ui0_ContinueAniObj.SetActive(true);
        UI8_ui0_ani.SetInteger("AniType", AniNumInt);
    }
    public void UI8Continue_StarBuyLife(Transform btnTrans)
    {
        Click_BtnMusic();
        StartCoroutine(WaitTimeCommon(UI8Continue_StarBuyLifeReal, btnTrans));
    }
    /// <summary>
    /// Continuing with stars costs 100; with fewer than 100 nothing happens. UI8StarBuyLifeShow
    /// uses the same threshold to decide whether the button is shown.
    /// </summary>
    void UI8Continue_StarBuyLifeReal()
    {
        // Example: with 130 stars the continue goes through, the balance drops to 30 and the
        // counter shows "x30".
        if (star_Num_UI >= 100)
        {
            UI8ContinueVideoReward();
            // Bought with stars, so the video count that the continue added is taken back.
            game_Save.game_Status.video_Time_Status -= 1;
            star_Num_UI -= 100;
            // This Save_Game also stores the video count lowered just above.
            UI0_SaveStarNum();
            textUI0gameStar.text = "x" + star_Num_UI.ToString();
        }
    }
    /// <summary>
    /// 界面Continue 中星星购买界面内容
    /// </summary>
    public void UI8StarBuyLifeShow()
    {
        // Shows either the star-buy button or the not-enough-stars view, never both; 100 must
        // match UI8Continue_StarBuyLifeReal.
        if (star_Num_UI >= 100)
        {
            gameObjUI8StarBuyLifeButton.SetActive(true);
            gameObjUI8NoStarView.SetActive(false);
        }
        else
        {
            gameObjUI8StarBuyLifeButton.SetActive(false);
            gameObjUI8NoStarView.SetActive(true);
        }
    }


    //UI7 GameOver中按钮
    public void UI7GameOverUI_HomeButton(Transform btnTrans)
    {
        Click_BtnMusic();
        StartCoroutine(WaitTimeCommon(UI7GameOverUI_HomeButtonReal, btnTrans));
    }
    /// <summary>
    /// Returns to the title from game over and also closes the stage-clear screen and its particles
    /// if they were open.
    /// </summary>
    void UI7GameOverUI_HomeButtonReal()
    {
        ui8_ui0_ContinueAniObj.SetActive(false);
        ui7_GameOverUIObj.SetActive(false);
        uI5_TitleObj.SetActive(true);
        UI9clear_Obj.SetActive(false);
        if (clearStageParticle.activeInHierarchy)
        {
            clearStageParticle.SetActive(false);
        }

    }
    public void UI7GameOverUI_Restart(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI7GameOverUI_RestartReal, btnTrans));
    }
    /// <summary>
    /// Restart hides game over and reuses the same start routine as the Play button.
    /// </summary>
    void UI7GameOverUI_RestartReal()
    {
        ui8_ui0_ContinueAniObj.SetActive(false);
        ui7_GameOverUIObj.SetActive(false);
        UI5Title_Start_GameButtonReal();
    }
    public void UI7GameOverUI_Share(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI7GameOverUI_ShareReal, btnTrans));
    }
    /// <summary>
    /// Shares the current stage name and number as one string, e.g. "Stage 12".
    /// </summary>
    void UI7GameOverUI_ShareReal()
    {
        Umeng.Social.Share(UI0InGameUI_StageName.text + " " + UI0stageNowNum.text);
    }

    //角色显示 
    public void UI6SetStarView()
    {
        textUI0gameStar.text = "x" + star_Num_UI.ToString();

    }
    public void UI6Select_Close(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI6Select_CloseReal, btnTrans));
    }
    /// <summary>
    /// Chooses where to return based on where character select was opened from: game over if that
    /// panel is still active, the title when isCleatIntoCharator is false, otherwise the
    /// stage-clear screen with its animation type 0 and particles.
    /// </summary>
    void UI6Select_CloseReal()
    {
        if (ui7_GameOverUIObj.activeInHierarchy)
        {
            //15s时间结束(Continue) 退出角色选择界面后 不再显示 GameOverUI.
            ui8_ui0_ContinueAniObj.SetActive(true);
            SetAniNum(1);
        }
        else if (!isCleatIntoCharator)
        {
            uI5_TitleObj.SetActive(true);
        }
        else
        {
            UI9clear_Obj.SetActive(true);
            ui8_ui0_ContinueAniObj.SetActive(true);
            SetAniNum(0);
            clearStageParticle.SetActive(true);
        }
        uI6SelectCharactorObj.SetActive(false);
    }
    public void UI6Select_VideoGet(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI6Select_VideoGetReal, btnTrans));
    }
    /// <summary>
    /// Reason code 1 marks this ad as the character-select reward; the screen is left as it is.
    /// </summary>
    public void UI6Select_VideoGetReal()
    {
        uiAdsStatusGetNum = 1;
        example_Ads.ShowRewardAd();
    }
    /// <summary>
    /// Reward step for the character ad: marks index 2 as bought in RaySocal's static array and
    /// refreshes that button.
    /// </summary>
    public void UI6AdsCharatorKidGetVideo()
    {
        // Index 2 is fixed here, unlike the star purchase, which uses charactor_unlockNum.
        RaySocal.buyStatsArray[2] = true;
        uI6SelectCharactorObj.GetComponentInChildren<RaySocal>().ShowButtonStatus(2);
    }
    /// <summary>
    /// Records one watched video for a gift slot and marks the slot done when its count is reached.
    /// Slot 0 needs one video, slot 1 needs two, slot 2 needs three.
    /// </summary>
    public void UI6CollectGift(int TempOnceVideoNum)
    {
        // Post-increment: picControl receives the count from before this video, and the status
        // keeps the increased count.
        picControl.temp_VideoTime = game_Save.game_Status.video_Time_Status++;


        switch (TempOnceVideoNum)
        {
            case 0:
                game_Save.game_Status.video_Time_Onece_StatusArray[0] = 1;
                game_Save.game_Status.watchVideoArray[0] = true;
                break;
            // The count stops at 2, and from the second video onward the slot is marked watched;
            // e.g. 0 → 1 (not yet), 1 → 2 (watched).
            case 1:
                if (game_Save.game_Status.video_Time_Onece_StatusArray[1] < 2)
                    game_Save.game_Status.video_Time_Onece_StatusArray[1]++;
                if (game_Save.game_Status.video_Time_Onece_StatusArray[1] > 1)
                    game_Save.game_Status.watchVideoArray[1] = true;
                break;
            // Same pattern with a cap of 3: the third video sets the watched flag.
            case 2:
                if (game_Save.game_Status.video_Time_Onece_StatusArray[2] < 3)
                    game_Save.game_Status.video_Time_Onece_StatusArray[2]++;
                if (game_Save.game_Status.video_Time_Onece_StatusArray[2] > 2)

                    game_Save.game_Status.watchVideoArray[2] = true;
                break;
            default:
                break;
        }
        picControl.SetControlButton1And2();
        game_Save.Save_Game();
    }

    public void UI6Select_StarBuy(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI6Select_StarBuyReal, btnTrans));
    }
    /// <summary>
    /// Subtracts the unlock price, marks the character bought, refreshes its button, then saves the
    /// star count and the display.
    /// </summary>
    void UI6Select_StarBuyReal()
    {
        star_Num_UI -= charactor_unlockStarNum;
        RaySocal.buyStatsArray[charactor_unlockNum] = true;
        uI6SelectCharactorObj.GetComponentInChildren<RaySocal>().ShowButtonStatus(charactor_unlockNum);
        game_Save.SaveStartNum();
        textUI0gameStar.text = "x" + star_Num_UI.ToString();
    }


    //UI5 地图界面 
    public void UI5Title_Start_GameButton(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI5Title_Start_GameButtonReal, btnTrans));
    }
    /// <summary>
    /// Starts or restarts a run. It resets the stage counter to 1, resets the hero position and
    /// sets up the stage before any UI is shown.
    /// </summary>
    private void UI5Title_Start_GameButtonReal()
    {
        // Static stage counter shared with StageControlManage; every new run starts it again at 1.
        StageControlManage.stageNumControl = 1;
        heroMove.RestartSetPoint();
        stageManage.int_StageControl();

        if (uI5_TitleObj.activeInHierarchy)
        {
            uI5_TitleObj.SetActive(false);
        }
        if (UI9clear_Obj.activeInHierarchy)
        {
            UI9clear_Obj.SetActive(false);
            ui8_ui0_ContinueAniObj.SetActive(false);
            clearStageParticle.SetActive(false);
        }

        // Re-enables jump input, which Die_Effect turns off.
        jump_ImputObj.SetActive(true);
        textUI0gameStar.text = "x" + star_Num_UI.ToString();

        heroMove.Initialize();

        stageManage.SetStageUINum();
        backGroundMusic.ChangeBackMusic();

        backGround_UI.IntBack();
    }
    public void UI5Title_CharactorSelectButton(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI5Title_CharactorSelectButtonReal, btnTrans));
    }
    /// <summary>
    /// Remembers the source screen in isCleatIntoCharator so UI6Select_CloseReal can return to it.
    /// Opened from game over, the flag keeps its previous value.
    /// </summary>
    void UI5Title_CharactorSelectButtonReal()
    {
        // Coming from stage clear, that screen, its animation and its particles are hidden rather
        // than the title.
        if (UI9clear_Obj.activeInHierarchy)
        {
            isCleatIntoCharator = true;
            UI9clear_Obj.SetActive(false);
            ui8_ui0_ContinueAniObj.SetActive(false);
            clearStageParticle.SetActive(false);
        }

        else if (ui7_GameOverUIObj.activeInHierarchy)
        {
            //15s时间结束(Continue) 进入角色选择界面后 不再显示 GameOverUI.
            ui8_ui0_ContinueAniObj.SetActive(false);
        }
        else
        {
            isCleatIntoCharator = false;
            uI5_TitleObj.SetActive(false);
        }

        uI6SelectCharactorObj.SetActive(true);
        UI6SetStarView();

        UmengManager.Instance.CharactorUIOpen();
    }

    public void UI5Title_IntoOptionButton(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI5Title_IntoOptionButtonReal, btnTrans));
    }
    void UI5Title_IntoOptionButtonReal()
    {
        UI4Option_CloseSelectLanguage();
        uI4_OptionObj.SetActive(true);
        uI5_TitleObj.SetActive(false);
    }



    //UI4Option 设置界面
    public void UI4SetLanguageUI(int SetLanguage_Num)
    {
        // The language index is stored both here and in PictureControl's static field, then saved
        // before any text changes.
        language_Nub_Status_UiGame = PictureControl.Collect_Language_Num = SetLanguage_Num;
        game_Save.SaveLanguage_Write();
        game_Save.Save_Game();
        // 0 is English, 1 Chinese and 2 Japanese. Any other value is saved but leaves all texts
        // unchanged.
        switch (SetLanguage_Num)
        {
            case 0:
                textUI4Title.text = "SETTING";
                textUI4Sound.text = "SOUND";
                textUI4Vibrate.text = "VIBRATE";
                textUI4Language.text = textUI4LanguageShow.text = "ENGLISH";
                textUI4PrivacyPolicy.text = "PRIVACY POLICY";


                textUI4SoundOnText.text = textUI4VibrateOnText.text = "ON";
                textUI4SoundOffText.text = textUI4VibrateOffText.text = "OFF";

                UI9Clear_StageNameText.text = UI5stageTitleName.text = UI0InGameUI_StageName.text = "Stage";
                // Each title sprite is loaded from Resources, resized to its native size and then
                // rescaled. The Chinese and Japanese sprites use a smaller scale such as 0.7 or
                // 0.6 so they fit the same space.
                UI9Clear_StageClearTitleImage.sprite = Resources.Load("Title_UI/cleartitle", typeof(Sprite)) as Sprite;
                UI9Clear_StageClearTitleImage.SetNativeSize();
                UI9Clear_StageClearTitleImage.transform.localScale = Vector2.one;

                UI9Clear_RewardsName.text = "Rewards x50";
                UI9Clear_GetRewards_Text.text = "Get";
                UI9Clear_GetThreeRewards_Text.text = "Treble Rewards";


                imageUI5Title.sprite = Resources.Load("OpenLogoUI/LogoEng", typeof(Sprite)) as Sprite;
                imageUI5Title.SetNativeSize();



                textUI5Play.text = "Play";


                textUI6SelectButton.text = "Select";
                imageUI6Actor.sprite = Resources.Load("Title_UI/collecttitle_en", typeof(Sprite)) as Sprite;
                imageUI6Actor.SetNativeSize();
                textUI6Video.text = "Get it!";

                imageUI7Title.sprite = Resources.Load("Title_UI/GameOverEnglish", typeof(Sprite)) as Sprite;
                imageUI7Title.SetNativeSize();
                imageUI7Title.transform.localScale = Vector2.one;

                UI9TextNext_Button.text = "Next";

                imageUI8Title.sprite = Resources.Load("Title_UI/ContinueEnglish", typeof(Sprite)) as Sprite;
                imageUI8Title.SetNativeSize();
                imageUI8Title.transform.localScale = Vector2.one;


                textUI8NoThanks.text = "No'Thanks";
                textUI8VidoeOfcouse.text = "OK";

                UI0_Teacher_Text.text = "Touch jump\nTouch again to do two jumps";
                break;
            case 1:
                textUI4Title.text = "设  置";
                textUI4Sound.text = "声  音";
                textUI4Vibrate.text = "震  动";
                textUI4Language.text = textUI4LanguageShow.text = "简体中文";
                textUI4PrivacyPolicy.text = "隐私政策";
                textUI4SoundOnText.text = textUI4VibrateOnText.text = "开";
                textUI4VibrateOffText.text = textUI4SoundOffText.text = "关";

                UI9Clear_StageNameText.text = UI5stageTitleName.text = UI0InGameUI_StageName.text = "关卡";
                UI9Clear_StageClearTitleImage.sprite = Resources.Load("Title_UI/Clearcn", typeof(Sprite)) as Sprite;
                UI9Clear_StageClearTitleImage.SetNativeSize();
                UI9Clear_StageClearTitleImage.transform.localScale = new Vector2(0.7f, 0.7f);

                UI9Clear_RewardsName.text = "  奖励x 50";
                UI9Clear_GetRewards_Text.text = "获得";
                UI9Clear_GetThreeRewards_Text.text = "三倍奖励";





                imageUI5Title.sprite = Resources.Load("OpenLogoUI/LogoChina", typeof(Sprite)) as Sprite;
                imageUI5Title.SetNativeSize();




                textUI5Play.text = "开  始";
                textUI6SelectButton.text = "选  择";
                imageUI6Actor.sprite = Resources.Load("Title_UI/collecttitle_cn", typeof(Sprite)) as Sprite;
                imageUI6Actor.SetNativeSize();
                textUI6Video.text = "取 得!";

                imageUI7Title.sprite = Resources.Load("Title_UI/GameOverCn", typeof(Sprite)) as Sprite;
                imageUI7Title.SetNativeSize();
                imageUI7Title.transform.localScale = new Vector2(0.7f, 0.7f);

                UI9TextNext_Button.text = "下一关";

                imageUI8Title.sprite = Resources.Load("Title_UI/ContinueCn", typeof(Sprite)) as Sprite;
                imageUI8Title.SetNativeSize();
                imageUI8Title.transform.localScale = new Vector2(0.7f, 0.7f);


                textUI8NoThanks.text = "不，谢谢 ！";
                textUI8VidoeOfcouse.text = "好 的";

                UI0_Teacher_Text.text = "点击屏幕跳跃\n再次点击可二段跳";
                break;
            case 2:
                textUI4Title.text = "SETTING";
                textUI4Sound.text = "おんがく";
                textUI4Vibrate.text = "ゆさぶる";
                textUI4Language.text = textUI4LanguageShow.text = "日  本  語";
                textUI4PrivacyPolicy.text = "プライバシーポリシー";
                textUI4SoundOnText.text = textUI4VibrateOnText.text = "ON";
                textUI4VibrateOffText.text = textUI4SoundOffText.text = "OFF";





                UI9Clear_StageNameText.text = UI5stageTitleName.text = UI0InGameUI_StageName.text = "Stage";
                UI9Clear_StageClearTitleImage.sprite = Resources.Load("Title_UI/clearjp", typeof(Sprite)) as Sprite;
                UI9Clear_StageClearTitleImage.SetNativeSize();
                UI9Clear_StageClearTitleImage.transform.localScale = Vector2.one * 0.6f;

                UI9Clear_RewardsName.text = "Rewards x50";
                UI9Clear_GetRewards_Text.text = "Get";
                UI9Clear_GetThreeRewards_Text.text = "さんばい";


                imageUI5Title.sprite = Resources.Load("OpenLogoUI/LogoJapan", typeof(Sprite)) as Sprite;
                imageUI5Title.SetNativeSize();


                textUI5Play.text = "始める";
                textUI6SelectButton.text = "選ぶ";
                imageUI6Actor.sprite = Resources.Load("Title_UI/collecttitle_jp", typeof(Sprite)) as Sprite;
                imageUI6Actor.SetNativeSize();
                textUI6Video.text = "えびっさん!";

                imageUI7Title.sprite = Resources.Load("Title_UI/GameOverEnglish", typeof(Sprite)) as Sprite;
                imageUI7Title.SetNativeSize();
                imageUI7Title.transform.localScale = Vector2.one;

                UI9TextNext_Button.text = "Next";

                imageUI8Title.sprite = Resources.Load("Title_UI/Continuejp", typeof(Sprite)) as Sprite;
                imageUI8Title.SetNativeSize();
                imageUI8Title.transform.localScale = new Vector2(0.7f, 0.7f);


                textUI8NoThanks.text = "No'Thanks";
                textUI8VidoeOfcouse.text = "OK";

                UI0_Teacher_Text.text = "Touch jump\nTouch again to do two jumps";
                break;

            // Unknown language indices fall through without updating any label.
            default:
                break;
        }

    }

    /// <summary>
    /// Stores the sound choice in the static flag, saves it and switches the on and off indicators.
    /// </summary>
    public void UI4SetSound(bool tempSound)
    {
        gameMusicIsTrue_UiGame = tempSound;
        game_Save.SaveMuSicWrite();
        game_Save.Save_Game();
        if (tempSound)
        {
            ui4_SoundObjOn.SetActive(true);
            ui4_SoundObjOff.SetActive(false);
            // Enabling the AudioSource alone does not restart the music, so Play is called as
            // well.
            BackMusicAudioObj.enabled = true;
            BackMusicAudioObj.Play();
        }
        else
        {
            ui4_SoundObjOn.SetActive(false);
            ui4_SoundObjOff.SetActive(true);
            // Disabling the AudioSource stops the background music. Click sounds are stopped
            // separately through the static flag.
            BackMusicAudioObj.enabled = false;

        }

    }
    /// <summary>
    /// Only stores, saves and shows the vibrate choice; nothing else here reads it.
    /// </summary>
    public void UI4SetVibrate(bool tempVibrate)
    {
        gameVibrateIsTrue_UiGame = tempVibrate;

        game_Save.SaveVibrateWrite();
        game_Save.Save_Game();
        if (tempVibrate)
        {
            ui4_VibrateObjOn.SetActive(true);
            ui4_VibrateObjOff.SetActive(false);

        }
        else
        {
            ui4_VibrateObjOn.SetActive(false);
            ui4_VibrateObjOff.SetActive(true);



        }

    }
    public void UI4Option_Close(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI4Option_CloseReal, btnTrans));
    }
    /// <summary>
    /// Closing options always returns to the title, since options are only opened from there.
    /// </summary>
    void UI4Option_CloseReal()
    {
        uI4_OptionObj.SetActive(false);
        uI5_TitleObj.SetActive(true);
    }
    /// <summary>
    /// The two objects are toggled in opposite ways to switch the language picker between open and
    /// closed.
    /// </summary>
    public void UI4Option_OpenSelectLanguage()
    {
        uI4_CloseSelectLanguage.SetActive(true);
        uI4_OpenSelectLanguage.SetActive(false);

    }
    /// <summary>
    /// Also called when options open, so the picker always starts closed.
    /// </summary>
    public void UI4Option_CloseSelectLanguage()
    {
        uI4_CloseSelectLanguage.SetActive(false);
        uI4_OpenSelectLanguage.SetActive(true);
    }
    public void UI4Option_PrivacyPolicy(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI4Option_PrivacyPolicyReal, btnTrans));
    }
    void UI4Option_PrivacyPolicyReal()
    {

        Application.OpenURL("http://games.example/PrivacyPolicy.html");
    }
    public void UI4Option_Noads(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI4Option_NoadsReal, btnTrans));
    }
    /// <summary>
    /// Buys the no-ads product; UI4Option_NoadsPaid receives the result.
    /// </summary>
    void UI4Option_NoadsReal()
    {
        Store.Billing.Buy("noads", UI4Option_NoadsPaid);
    }
    public void UI4Option_Restore(Transform btnTrans)
    {
        StartCoroutine(WaitTimeCommon(UI4Option_RestoreReal, btnTrans));
    }
    void UI4Option_RestoreReal()
    {
        // Restore uses the same callback, so a restored purchase also turns off full-screen ads.
        Store.Billing.Restore("noads", UI4Option_NoadsPaid);
    }
    /// <summary>
    /// The store's answer for the no-ads product: once it is paid, full-screen ads are no longer shown.
    /// </summary>
    void UI4Option_NoadsPaid(bool paid)
    {
        // A false answer changes nothing, so an ads-free state already saved is never switched
        // back on here.
        if (paid)
        {
            game_Save.game_Status.noAds = true;
            game_Save.Save_Game();
        }
    }
    /// <summary>
    /// Writes the current static star count into the save data and saves it to storage.
    /// </summary>
    public void UI0_SaveStarNum()
    {
        game_Save.SaveStartNum();
        game_Save.Save_Game();
    }








    public void videoAds()
    {
        example_Ads.ShowRewardAd();
    }
    public void bannarAds()
    {
        example_Ads.ShowNativeNannerAd();
    }

    /// <summary>
    /// Full-screen ads are skipped once no-ads has been bought; other ad calls in this class do not
    /// check the flag.
    /// </summary>
    public void ShowInintAds()
    {
        if (!game_Save.game_Status.noAds)
            example_Ads.ShowFullScreenVideoAd();
    }

    /// <summary>
    /// Turns off jump input during the death effect so the player cannot act while it plays.
    /// </summary>
    public void Die_Effect()
    {
        jump_ImputObj.SetActive(false);
        uI1_dieEffect_Obj.SetActive(true);
    }

    /// <summary>
    /// Plays the click only when music is on.
    /// </summary>
    public void Click_BtnMusic()
    {
        if (gameMusicIsTrue_UiGame)
            clickUI_AudioBtn.Play();
    }

	/// <summary>
	/// Runs the press animation and then the handler. The button tilts 0.5 degrees and grows 0.03
	/// in scale per frame until it is near 7 degrees, then turns back the other way. Near 0 degrees
	/// it restores the original scale, clears the busy flag and calls tempBtn. Starting upright,
	/// this takes about 13 frames out and 12 frames back.
	/// </summary>
	IEnumerator WaitTimeCommon(TempButton tempBtn, Transform temBtnRect)
    {
        Click_BtnMusic();
        Vector3 OldSocal = temBtnRect.localScale;
        // While another press is still animating, this press plays its sound and ends without
        // calling its handler.
        if (isInput_Button)
            yield return null;
        else
        {

            // Claimed before the loop so that presses on any other button are ignored until this
            // one finishes.
            isInput_Button = true;
            float speedRotate = 0.5f;
            Quaternion RotateToQuaternion = Quaternion.Euler(new Vector3(0, 0, 7));
            Vector3 tempSpeedSocal = new Vector3(0.03f, 0.03f);
            // The loop has no frame limit; it ends only when the angle comes back within 1 degree
            // of zero.
            while (true)
            {
                temBtnRect.Rotate(Vector3.forward, speedRotate);
                temBtnRect.localScale += tempSpeedSocal;
                // Within 1 degree of the current target: if the target is already zero the press
                // is done; otherwise the rotation and scale reverse and the target becomes zero.
                if (Quaternion.Angle(temBtnRect.localRotation,RotateToQuaternion)<1)
                    if (RotateToQuaternion==Quaternion.Euler(Vector3.zero))
                    {
                         
                        if (tempBtn != null)
                            tempBtn();
                        isInput_Button = false;
                        temBtnRect.localScale = OldSocal;

                        break;
                    }
                    else
                    {
                        // The sign check makes the reversal happen only once, even if the next
                        // frames are still within 1 degree of 7.
                        if (speedRotate>0)
                        {
                            speedRotate = speedRotate * -1;
                            tempSpeedSocal = tempSpeedSocal * -1;
                            RotateToQuaternion = Quaternion.Euler(Vector3.zero);
                        }
                    }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Parameterless callback type for the handlers that WaitTimeCommon runs once the button
    /// animation ends.
    /// </summary>
    delegate void TempButton();
}
