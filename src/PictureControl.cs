/*
 * Runs a collection screen of nine pictures. Each picture has a saved state and two options,
 * stored at indices 2i and 2i+1 of 18-entry text arrays. The static Collect_Language_Num picks
 * which set of arrays is used. OnEnable calls InitCollect, which copies the states from
 * saveGame_Collect and lays out every picture. A click goes to Button_Collect, which, depending on
 * the state, wiggles the picture, opens the two-option panel or opens the share view; most of
 * these actions wait for the press animation in WaitRotateCommon. Choosing an option records state
 * 3, loads the option's sprite and opens the share view, and CloseSelectUIButtonReal then writes
 * the chosen title back onto the picture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PictureControl : MonoBehaviour
{
    /// <summary>
    /// Must hold nine entries, because Awake reads an Image from each one; index i matches the
    /// collectNumImage of the rotate_Image on that object.
    /// </summary>
    public GameObject[] childObjParentArray;
    public Image[] childObjImageArray;
    /// <summary>
    /// Awake replaces this array and InitCollect refills it from the save. Fuc_RotateImage_Open and
    /// both select methods update it together with the save, so later clicks in the same session
    /// see the new state.
    /// </summary>
    public int[] pictureNowState_InPicControl;  //0 不解锁 1锁住的显示关卡号 2打开后的没有share 3解锁后已经share的
    public GameObject[] child_BackObjArray;
    public UiControl UI_InPicture;
    public GameObject selecA_or_B_imageObj;
    public Game_JsonWrite saveGame_Collect;

    /// <summary>
    /// Index of the picture clicked last, set by Button_Collect. Every later handler, for labels,
    /// sprites and save writes, acts on this picture until the next click.
    /// </summary>
    private int nowCollectNumImage;
    public Image selectUIImage;
    public Image coinImage_UI;
    public GameObject ShareObj;

    public GameObject button0StarObj;
    public GameObject button_Select0;
    public GameObject button_Select2;
    public GameObject buttonView0;
    public GameObject buttonView2;

    /// <summary>
    /// True while the share view is open; it decides which branch CloseSelectUIButtonReal runs.
    /// </summary>
    private bool changeCloseFuncBool;

    public Text shareTalk_Text;
    string[] Cn_LangueStringArray;
    string[] En_LangueStringArray;
    string[] Jp_LangueStringArray;
    string[] Cn_ButtonSelect1Array;
    string[] En_ButtonSelect1Array;
    string[] Jp_ButtonSelect1Array;
    /// <summary>
    /// Picks the text arrays: 0 uses the En_ arrays, 1 the Cn_ arrays and 2 the Jp_ arrays. Any
    /// other value matches no case in the switches, so they leave the texts unchanged. It is
    /// static, so every instance shares it.
    /// </summary>
    public static int Collect_Language_Num = 1;
    public Text Button0Text;
    public Text Button2Text;

    public Text sellect0_Text;
    public Text sellect2_Text;

    public Text[] textDreamTitleArray;



    /// <summary>
    /// CostNum_Star, ClearStageNum, TimeNumVideo and index_WatchJudge are thresholds for the
    /// current picture. SetControlButton1And2 sets them and the judge methods read them.
    /// </summary>
    private int CostNum_Star;
    private int ClearStageNum;
    private int TimeNumVideo;
    private int index_WatchJudge;
    private delegate void TempButton2_Open();
    /// <summary>
    /// Action run by the second choice button. A judge assigns it only when it arms it, so a failed
    /// check leaves the previous value in place.
    /// </summary>
    private TempButton2_Open tempButton2_Open;
    private bool setbutton1;
    private delegate void TempJudge_Control_0(bool Button1_bool);
    private delegate void TempJudge_Control_2(bool Button1_bool);
    /// <summary>
    /// Last cumulative video count read by UpdateVideoTotalText.
    /// </summary>
    public int temp_VideoTime;
    private bool temp_WatchJudgebool;

    public Text[] UnclockTextArray;
    public Text[] ClockTextArray;

    /// <summary>
    /// Judge0 checks the first choice and Judge2 the second. SetControlButton1And2 picks both for
    /// each picture and calls them with true and false, and that flag tells a shared judge which
    /// button view to toggle.
    /// </summary>
    private TempJudge_Control_0 Judge0;
    private TempJudge_Control_2 Judge2;
    /// <summary>
    /// Lock shared by all runs of WaitRotateCommon, so only one press animation and its action run
    /// at a time.
    /// </summary>
    private bool isInput_Button = false;
    private delegate void Temp_Button();

    void Awake()
    {
        // Awake runs before OnEnable, so these arrays exist by the time InitCollect first runs.
        pictureNowState_InPicControl = new int[9];
        childObjImageArray = new Image[9];
        for (int i = 0; i < 9; i++)
        {
            childObjImageArray[i] = childObjParentArray[i].GetComponent<Image>();
        }


        // Every text array pairs its entries by picture: 2i is the first option and 2i+1 the
        // second. For example, picture 4 uses entries 8 and 9.
        Cn_LangueStringArray = new string[18] {
            "带ta去浪漫的巴黎",
            "成为一名飞行员",
            "享受世界美食",
            "说不干就不干",
            "一觉睡到自然醒",
            "一直吸猫一直爽",
            "为我定制的跑车",
            "当一名艺术家",
            "海滩，我的最爱",
            "登月也没什么难的",
            "一人坐拥几套房",
             "我是马XX的亲儿子",
            "迎娶我的女神",
            "天天都买买买",
            "我就是那个爱逗",
             "Qian越花越多",
             "成为职业电竞冠军",
            "用一个亿做慈善"};  //string数组

        En_LangueStringArray = new string[18] {
            "Fall in love with Paris",
            "To be a pilot",
            "Enjoy top world cuisines",
            " Fire my boss",
            "Wakes up naturally",
            "Have a lot of cats",
            "A supercar designed for me",
            "Become an artist",
            "Go on a beach holiday",
             "Go to the Moon",
            "Have lots of house",
            "Become Father Ma’s child",
            "Marrying my love",
            "Shopping  everyday",
            "Become an idol",
            "Have money to burn",
            "Be a champion player",
            "Spend money on charity"};  //string数组

        Jp_LangueStringArray = new string[18] {
            "ダーリンと一緒にパリーへ",
            "プロのパイロットになる",
            "グルメディナー",
            "辞表を叩きつける",
            "好きな時間に起きる",
            "いっぱいネコを飼う",
            "ドリームカー",
            "アーティストになる",
            "サンシャイン・ビーチ・\nプール",
            "ムーンで沈思",
            "不動産が山ほど",
            "馬○○とのDNA型鑑定",
            "キレイなお嫁さん",
            "ダーリンと一緒に爆買",
            "オレはアイドル",
            "金しかない",
            "オレはeスポーツ チャンピオン",
            "チャリティーオークションで\n一億円を払う"
            };  //string数组



        // Button labels use the same pairing. Entries for video options carry a count that
        // UpdateVideoOnce and UpdateVideoTotalText rewrite in place, so later reads of these
        // arrays see the updated count.
        En_ButtonSelect1Array = new string[18] {
        "Choice1:       x200",
        "Choice2:Clear Stage5",
        "Choice1:       x300",
        "Choice2:Watch 0/1 video",
        "Choice1:       x300",
        "Choice2:All watch 0/5 video",
        "Choice1:       x500",
        "Choice2:Watch 0/2 videos",
        "Choice1: Cleal stage50",
        "Choice2:Watch 0/3 videos",
        "Choice1:       x2000",
        "Choice2:Cleal Stage55",
        "Choice1:       x3000",
        "Choice2:Cleal Stage60",
        "Choice1:Cleal stage65",
        "Choice2:All watch 0/20 video",
        "Choice1:Cleal stage70",
        "Choice2:All watch 0/30 video"};  //string数组

        Cn_ButtonSelect1Array = new string[18] {
        "选择1 ：      x200",
        "选择2：通过第5关",
        "选择1 ：      x300",
        "选择2：观看0/1次视频",
        "选择1 ：      x300",
        "选择2：累计观看0/5次视频",
        "选择1 ：      x500",
        "选择2：观看0/2次视频",
        "选择1：通关第50关",
        "选择2：观看0/3次视频",
        "选择1 ：      x2000",
        "选择2：通关第55关",
        "选择1 ：      x3000",
        "选择2：通关第60关",
        "选择1：通关第65关",
        "选择2：累计观看0/20次视频",
        "选择1：通关第70关",
        "选择2：累计观看0/30次视频"};  //string数组

        Jp_ButtonSelect1Array = new string[18] {
             "Choice1:       x200",
        "Choice2:Clear Stage5",
        "Choice1:       x300",
        "Choice2:Watch 0/1 video",
        "Choice1:       x300",
        "Choice2:All watch 0/5 video",
        "Choice1:       x500",
        "Choice2:Watch 0/2 videos",
        "Choice1: Cleal stage50",
        "Choice2:Watch 0/3 videos",
        "Choice1:       x2000",
        "Choice2:Cleal Stage55",
        "Choice1:       x3000",
        "Choice2:Cleal Stage60",
        "Choice1:Cleal stage65",
        "Choice2:All watch 0/20 video",
        "Choice1:Cleal stage70",
        "Choice2:All watch 0/30 video"};  //string数组



    }


    private void OnEnable()
    {

        InitCollect();
    }

    /// <summary>
    /// Rebuilds every label, title, sprite and wiggle from saved data each time the object is
    /// enabled.
    /// </summary>
    public void InitCollect()
    {

        string[] dreamTitleArray = new string[18];



        // Unlock stage shown on each locked picture: 1 for picture 0, then i*5 for the others, so
        // picture 4 shows 20. Only one switch case runs, so the shared start value is used once.
        int temp_stage = 1;
        switch (Collect_Language_Num)
        {
            case 0:
                for (int i = 0; i < 18; i++)
                {

                    // Only the first nine passes touch the per-picture texts; all 18 passes fill
                    // dreamTitleArray with dream titles.
                    if (i < 9)
                    {

                        if (i != 0)
                        {
                            temp_stage = i * 5;
                        }
                        UnclockTextArray[i].text = "Choose your daydream";
                        ClockTextArray[i].text = "Clear stage" + temp_stage + "\nunlock";

                    }
                    dreamTitleArray[i] = En_LangueStringArray[i];
                }
                break;
            case 1:
                for (int i = 0; i < 18; i++)
                {

                    if (i < 9)
                    {

                        if (i != 0)
                        {
                            temp_stage = i * 5;
                        }
                        UnclockTextArray[i].text = "选择你的 白日梦";
                        ClockTextArray[i].text = "通关关卡" + temp_stage + "\n解锁";

                    }
                    dreamTitleArray[i] = Cn_LangueStringArray[i];
                }
                break;
            case 2:
                for (int i = 0; i < 18; i++)
                {

                    if (i < 9)
                    {
                        if (i != 0)
                        {
                            temp_stage = i * 5;
                        }
                        UnclockTextArray[i].text = "Choose your daydream";
                        ClockTextArray[i].text = "Clear stage" + temp_stage + "\nunlock";

                    }
                    dreamTitleArray[i] = Jp_LangueStringArray[i];
                }
                break;
        }


        for (int i = 0; i < 9; i++)
        {

            // The save holds the states; this local copy is what Button_Collect reads on a click.
            pictureNowState_InPicControl[i] = saveGame_Collect.game_Status.pictureNowState[i];
            rotate_Image rotate_image = childObjParentArray[i].GetComponent<rotate_Image>();
            switch (pictureNowState_InPicControl[i])
            {
                case 0:
                    textDreamTitleArray[i].gameObject.SetActive(false);
                    break;
                // State 1 sets button_State to 1 before starting the wiggle, so rotate_Image
                // repeats it every second until StageOpen_Function stops it.
                case 1:
                    textDreamTitleArray[i].gameObject.SetActive(false);
                    rotate_image.button_State = 1;
                    rotate_image.Rotation_Button_Defalt();

                    rotate_image.OpenTextObj.SetActive(true);
                    rotate_image.BackImageObj.SetActive(false);
                    break;
                case 2:
                    textDreamTitleArray[i].gameObject.SetActive(false);
                    rotate_image.OpenTextObj.SetActive(true);
                    rotate_image.BackImageObj.SetActive(false);
                    break;
                // State 3 shows the chosen option. A true flag picks sprite suffix 0 and title
                // entry 2i; false picks suffix 1 and entry 2i+1. For example, picture 4 with false
                // loads CellectImage/Collect41 and title entry 9.
                case 3:
                    rotate_image.OpenTextObj.SetActive(false);
                    rotate_image.BackImageObj.SetActive(false);

                    bool temp_CollectBool = saveGame_Collect.game_Status.boolSelectOnePecture[i];
                    int temp_index_0 = i * 2;
                    int temp_index_2 = i * 2 + 1;
                    if (temp_CollectBool)
                    {
                        string spritePath = "CellectImage/Collect" + i + "0";
                        childObjImageArray[i].sprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
                        Debug.Log("ssssssssssssss " + dreamTitleArray[temp_index_0]);
                        textDreamTitleArray[i].text = dreamTitleArray[temp_index_0];
                    }
                    else
                    {
                        textDreamTitleArray[i].text = dreamTitleArray[temp_index_2];
                        string spritePath = "CellectImage/Collect" + i + "1";
                        childObjImageArray[i].sprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
                        textDreamTitleArray[i].text = dreamTitleArray[temp_index_2];
                    }


                    textDreamTitleArray[i].gameObject.SetActive(true);
                    break;
            }
        }


    }


    /// <summary>
    /// Refreshes the single-video counts in choice 2 for pictures 1, 3 and 4, which are entries 3,
    /// 7 and 9, fed by video_Time_Onece_StatusArray 0 to 2. It then shows the current picture's
    /// choice-2 label, so nowCollectNumImage must already be set.
    /// </summary>
    public void UpdateVideoOnce()
    {
        int videoOnce0 = saveGame_Collect.game_Status.video_Time_Onece_StatusArray[0];
        int videoOnce1 = saveGame_Collect.game_Status.video_Time_Onece_StatusArray[1];
        int videoOnce2 = saveGame_Collect.game_Status.video_Time_Onece_StatusArray[2];
        int index_TextNow = nowCollectNumImage * 2 + 1;
        switch (Collect_Language_Num)
        {
            case 0:
                En_ButtonSelect1Array[3] = "Choice2:Watch " + videoOnce0 + "/1 video";
                En_ButtonSelect1Array[7] = "Choice2:Watch " + videoOnce1 + "/2 videos";
                En_ButtonSelect1Array[9] = "Choice2:Watch " + videoOnce2 + "/3 videos";
                Button2Text.text = En_ButtonSelect1Array[index_TextNow];
                break;
            case 1:
                Cn_ButtonSelect1Array[3] = "选择2：观看" + videoOnce0 + "/1次视频";
                Cn_ButtonSelect1Array[7] = "选择2：观看" + videoOnce1 + "/2次视频";
                Cn_ButtonSelect1Array[9] = "选择2：观看" + videoOnce2 + "/3次视频";
                Button2Text.text = Cn_ButtonSelect1Array[index_TextNow];
                break;
            case 2:
                Jp_ButtonSelect1Array[3] = "Choice2:Watch " + videoOnce0 + "/1 video";
                Jp_ButtonSelect1Array[7] = "Choice2:Watch " + videoOnce1 + "/2 videos";
                Jp_ButtonSelect1Array[9] = "Choice2:Watch " + videoOnce2 + "/3 videos";
                Button2Text.text = Jp_ButtonSelect1Array[index_TextNow];
                break;

        }

    }

    /// <summary>
    /// Does the same for the cumulative count shared by pictures 2, 7 and 8, which are entries 5,
    /// 15 and 17 with targets 5, 20 and 30.
    /// </summary>
    public void UpdateVideoTotalText()
    {
        int index_TextNow = nowCollectNumImage * 2 + 1;
        temp_VideoTime = saveGame_Collect.game_Status.video_Time_Status;
        switch (Collect_Language_Num)
        {
            case 0:
                En_ButtonSelect1Array[5] = "Choice2:All watch " + temp_VideoTime + "/5 video";
                En_ButtonSelect1Array[15] = "Choice2:All watch " + temp_VideoTime + "/20 videos";
                En_ButtonSelect1Array[17] = "Choice2:All watch " + temp_VideoTime + "/30 videos";
                Button2Text.text = En_ButtonSelect1Array[index_TextNow];

                break;
            case 1:
                Cn_ButtonSelect1Array[5] = "选择2：累计观看" + temp_VideoTime + "/5次视频";
                Cn_ButtonSelect1Array[15] = "选择2：累计观看" + temp_VideoTime + "/20次视频";
                Cn_ButtonSelect1Array[17] = "选择2：累计观看" + temp_VideoTime + "/30次视频";
                Button2Text.text = Cn_ButtonSelect1Array[index_TextNow];

                break;
            case 2:
                Jp_ButtonSelect1Array[5] = "Choice2:All watch " + temp_VideoTime + "/5 video";
                Jp_ButtonSelect1Array[15] = "Choice2:All watch " + temp_VideoTime + "/20 videos";
                Jp_ButtonSelect1Array[17] = "Choice2:All watch " + temp_VideoTime + "/30 videos";
                Button2Text.text = Jp_ButtonSelect1Array[index_TextNow];

                break;

        }

    }







    /// <summary>
    /// Entry point for a picture click. It stores the picture in nowCollectNumImage before calling
    /// SetControlButton1And2, whose switch reads that field.
    /// </summary>
    public void Button_Collect(rotate_Image tempRotate)
    {
        UI_InPicture.Click_BtnMusic();
        int collectNumImage = tempRotate.collectNumImage;    //用于点击显示具体对应关卡提示
        int Tempstate = pictureNowState_InPicControl[collectNumImage];
        Transform button_Trans = tempRotate.transform;
        nowCollectNumImage = tempRotate.collectNumImage;
        switch (Tempstate)
        {
            case 0:
                Fuc_RotateImage_Defalt(tempRotate);
                UI_InPicture.Click_BtnMusic();

                break;
            // State 1 unlocks at once, with no press animation, and goes straight to the option
            // panel.
            case 1:
                SetControlButton1And2();
                Fuc_RotateImage_Open(tempRotate);
                UI_InPicture.Click_BtnMusic();

                break;
            // The judges run now, before the animation; the panel opens only when WaitRotateCommon
            // finishes.
            case 2:
                SetControlButton1And2();
                StartCoroutine(WaitRotateCommon(Fuc_OpenSelectUIBack, button_Trans));
                break;
            case 3:

                StartCoroutine(WaitRotateCommon(ShareOpenButton, button_Trans));

                break;
        }
    }

    void Fuc_RotateImage_Defalt(rotate_Image tempRotate)
    {
        tempRotate.Rotation_Button_Defalt();
    }


    /// <summary>
    /// Stops the picture's wiggle, moves it to state 2 in both the save and the local copy, then
    /// opens the options.
    /// </summary>
    void Fuc_RotateImage_Open(rotate_Image tempRotate)
    {

        tempRotate.StageOpen_Function();
        // Saving state 2 means the next click, even after a reload, goes to the option panel
        // instead of unlocking again.
        saveGame_Collect.SaveCollectStatus(tempRotate.collectNumImage, 2);
        pictureNowState_InPicControl[tempRotate.collectNumImage] = 2;
        selectUIImage.sprite = childObjImageArray[nowCollectNumImage].sprite = Resources.Load("CellectImage/photobg", typeof(Sprite)) as Sprite;

        Fuc_OpenSelectUIBack();
    }


    /// <summary>
    /// Shows the placeholder sprite and fills both buttons and both option texts from entries 2i
    /// and 2i+1; picture 2, for example, uses entries 4 and 5. Clearing changeCloseFuncBool makes
    /// the next close take the plain branch.
    /// </summary>
    void Fuc_OpenSelectUIBack()
    {
        selectUIImage.sprite = childObjImageArray[nowCollectNumImage].sprite = Resources.Load("CellectImage/photobg", typeof(Sprite)) as Sprite;
        int index_button0 = nowCollectNumImage * 2;
        int index_button2 = nowCollectNumImage * 2 + 1;
        switch (Collect_Language_Num)
        {
            case 0:
                Button0Text.text = En_ButtonSelect1Array[index_button0];
                Button2Text.text = En_ButtonSelect1Array[index_button2];
                sellect0_Text.text = "1. " + En_LangueStringArray[index_button0];
                sellect2_Text.text = "2. " + En_LangueStringArray[index_button2];
                break;
            case 1:
                Button0Text.text = Cn_ButtonSelect1Array[index_button0];
                Button2Text.text = Cn_ButtonSelect1Array[index_button2];
                sellect0_Text.text = "1. " + Cn_LangueStringArray[index_button0];
                sellect2_Text.text = "2. " + Cn_LangueStringArray[index_button2];
                break;
            case 2:
                Button0Text.text = Jp_ButtonSelect1Array[index_button0];
                Button2Text.text = Jp_ButtonSelect1Array[index_button2];
                sellect0_Text.text = "1. " + Jp_LangueStringArray[index_button0];
                sellect2_Text.text = "2. " + Jp_LangueStringArray[index_button2];
                break;

        }
        sellect0_Text.gameObject.SetActive(true);
        sellect2_Text.gameObject.SetActive(true);
        button_Select0.SetActive(true);
        button_Select2.SetActive(true);
        selecA_or_B_imageObj.SetActive(true);

        if (changeCloseFuncBool)
        {
            changeCloseFuncBool = false;
        }

    }




    /// <summary>
    /// Sets the requirement of each choice for the current picture. Choice 1 needs stars or a
    /// cleared stage; choice 2 needs a cleared stage, one video or a video total. The star icon
    /// shows only where choice 1 is priced in stars, and SelectUI0buttonReal relies on that.
    /// </summary>
    public void SetControlButton1And2()
    {
        switch (nowCollectNumImage)
        {
            case 0:
                button0StarObj.SetActive(true);
                CostNum_Star = 200;
                Judge0 = CostStarButtonJudge;
                setbutton1 = false;
                ClearStageNum = 5;
                Judge2 = ClearStageNumJudge;
                break;
            case 1:
                button0StarObj.SetActive(true);
                CostNum_Star = 300;
                Judge0 = CostStarButtonJudge;
                index_WatchJudge = 0;
                // uiAdsStatusGetNum is set to 3, 4 or 5 for the pictures whose second choice uses
                // a single video.
                UiControl.uiAdsStatusGetNum = 3;
                Judge2 = WatchNowTime;
                break;
            case 2:
                button0StarObj.SetActive(true);
                CostNum_Star = 300;
                Judge0 = CostStarButtonJudge;
                TimeNumVideo = 5;
                Judge2 = WatchVideoTimeJudge;
                break;
            case 3:
                button0StarObj.SetActive(true);
                CostNum_Star = 500;
                Judge0 = CostStarButtonJudge;
                UiControl.uiAdsStatusGetNum = 4;
                index_WatchJudge = 1;
                Judge2 = WatchNowTime;
                break;
            case 4:
                button0StarObj.SetActive(false);
                ClearStageNum = 50;
                Judge0 = ClearStageNumJudge;
                UiControl.uiAdsStatusGetNum = 5;
                index_WatchJudge = 2;
                Judge2 = WatchNowTime;
                break;
            case 5:
                button0StarObj.SetActive(true);
                CostNum_Star = 2000;
                Judge0 = CostStarButtonJudge;
                ClearStageNum = 55;
                Judge2 = ClearStageNumJudge;
                break;
            case 6:
                button0StarObj.SetActive(true);
                CostNum_Star = 3000;
                Judge0 = CostStarButtonJudge;
                ClearStageNum = 60;
                Judge2 = ClearStageNumJudge;
                break;
            case 7:
                button0StarObj.SetActive(false);
                ClearStageNum = 65;
                Judge0 = ClearStageNumJudge;
                TimeNumVideo = 20;
                Judge2 = WatchVideoTimeJudge;
                break;
            case 8:
                button0StarObj.SetActive(false);
                ClearStageNum = 70;
                Judge0 = ClearStageNumJudge;
                TimeNumVideo = 30;
                Judge2 = WatchVideoTimeJudge;
                break;
        }
        // Judge0 gets true, so it toggles buttonView0. Judge2 gets false, so it toggles
        // buttonView2 and may arm tempButton2_Open.
        Judge0(true);
        Judge2(false);

    }

    /// <summary>
    /// Passes when the star count reaches the cost, so for picture 0 a count of 200 passes and 199
    /// fails. A pass hides the button view and a failure shows it.
    /// </summary>
    void CostStarButtonJudge(bool button1bool)
    {

        if (UiControl.star_Num_UI >= CostNum_Star)
        {

            if (button1bool)
            {
                buttonView0.SetActive(false);
            }
            else
            {
                buttonView2.SetActive(false);
                tempButton2_Open = SelectUI2button;
            }
        }
        else
        {

            if (button1bool)
            {
                buttonView0.SetActive(true);
            }
            else
            {
                buttonView2.SetActive(true);
            }

        }



    }
    /// <summary>
    /// Subtracts with no check of its own; the balance test is in CostStarButtonJudge.
    /// </summary>
    void SelectCostStar()
    {

        UiControl.star_Num_UI -= CostNum_Star;
        UiControl.textUI0gameStar.text = "x" + UiControl.star_Num_UI.ToString();
        saveGame_Collect.SaveStartNum();

    }
    /// <summary>
    /// The comparison is strict: a ClearStageNum of 5 needs a showStageNum_Status of 6 or more.
    /// </summary>
    void ClearStageNumJudge(bool button1bool)
    {
        if (saveGame_Collect.game_Status.showStageNum_Status > ClearStageNum)
        {
            if (button1bool)
            {
                buttonView0.SetActive(false);
            }
            else
            {
                buttonView2.SetActive(false);
                tempButton2_Open = SelectUI2button;
            }
        }
        else
        {

            if (button1bool)
            {
                buttonView0.SetActive(true);
            }
            else
            {
                buttonView2.SetActive(true);
            }

        }
    }

    /// <summary>
    /// Ignores its argument and always works on the second button; the total text is refreshed on
    /// both paths.
    /// </summary>
    void WatchVideoTimeJudge(bool button1bool)
    {
        if (saveGame_Collect.game_Status.video_Time_Status >= TimeNumVideo)
        {
            UpdateVideoTotalText();
            buttonView2.SetActive(false);
            tempButton2_Open = SelectUI2button;

        }
        else
        {
            UpdateVideoTotalText();
            buttonView2.SetActive(true);

        }


    }

    /// <summary>
    /// Reads the flag that index_WatchJudge picks. Both paths hide buttonView2; they differ only in
    /// what the second button will run: the selection if the flag is set, the ad call if not.
    /// </summary>
    void WatchNowTime(bool button1bool)
    {
        temp_WatchJudgebool = saveGame_Collect.game_Status.watchVideoArray[index_WatchJudge];
        if (temp_WatchJudgebool)
        {
            UpdateVideoOnce();
            buttonView2.SetActive(false);
            tempButton2_Open = SelectUI2button;
        }
        else
        {
            UpdateVideoOnce();
            buttonView2.SetActive(false);
            tempButton2_Open = VideoButton_OneceVideo;
        }

    }



    public void ButtonSelect_0_Open(Transform trans)
    {
        StartCoroutine(WaitRotateCommon(SelectUI0buttonReal, trans));
    }

    /// <summary>
    /// Runs at once whatever the last judge armed, with no press animation, unlike the first
    /// button.
    /// </summary>
    public void ButtonSelect_2_Open(Transform trans)
    {
        tempButton2_Open();
    }

    private delegate void Temp_SelectUI1button();

    /// <summary>
    /// Choice 1 charges CostNum_Star only where it is priced in stars (the star icon shows); a choice
    /// gated by stage costs none.
    /// </summary>
    public void SelectUI0buttonReal()
    {
        if (button0StarObj.activeSelf)
            SelectCostStar();
        // Choice 1 uses sprite suffix 0. boolSelectOnePecture is not written here, so the stored
        // flag decides which option InitCollect and ShareOpenButton show later.
        string spritePath = "CellectImage/Collect" + nowCollectNumImage + "0";
        childObjParentArray[nowCollectNumImage].GetComponent<rotate_Image>().OpenTextObj.SetActive(false);
        saveGame_Collect.SaveCollectStatus(nowCollectNumImage, 3);
        pictureNowState_InPicControl[nowCollectNumImage] = 3;
        coinImage_UI.sprite = childObjImageArray[nowCollectNumImage].sprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
        coinImage_UI.gameObject.SetActive(true);
        ShareOpenButton();



    }
    public void SelectUI2button()
    {
        childObjParentArray[nowCollectNumImage].GetComponent<rotate_Image>().OpenTextObj.SetActive(false);
        string spritePath = "CellectImage/Collect" + nowCollectNumImage + "1";
        // The flag is set before the save call and before ShareOpenButton, which reads it to pick
        // title entry 2i+1.
        saveGame_Collect.game_Status.boolSelectOnePecture[nowCollectNumImage] = false;
        saveGame_Collect.SaveCollectStatus(nowCollectNumImage, 3);
        pictureNowState_InPicControl[nowCollectNumImage] = 3;
        coinImage_UI.sprite = childObjImageArray[nowCollectNumImage].sprite = Resources.Load(spritePath, typeof(Sprite)) as Sprite;
        coinImage_UI.gameObject.SetActive(true);
        ShareOpenButton();

    }

    public void VideoButton_OneceVideo()
    {
        UI_InPicture.videoAds();
    }




    /// <summary>
    /// Turns the panel into the share view: it copies the picture's sprite, hides the option texts,
    /// sets changeCloseFuncBool and loads the chosen title. For example, picture 2 with the flag
    /// false uses entry 5.
    /// </summary>
    public void ShareOpenButton()
    {
        selecA_or_B_imageObj.SetActive(true);

        selectUIImage.sprite = childObjImageArray[nowCollectNumImage].sprite;
        sellect0_Text.gameObject.SetActive(false);
        sellect2_Text.gameObject.SetActive(false);


        Debug.Log("sssss" + nowCollectNumImage);

        ShareObj.SetActive(true);
        changeCloseFuncBool = true;
        int index_SelectSpirte;
        if (saveGame_Collect.game_Status.boolSelectOnePecture[nowCollectNumImage])
        {
            index_SelectSpirte = nowCollectNumImage * 2;
        }
        else
        {
            index_SelectSpirte = nowCollectNumImage * 2 + 1;
        }
        switch (Collect_Language_Num)
        {
            case 0:
                shareTalk_Text.text = En_LangueStringArray[index_SelectSpirte];
                break;
            case 1:
                shareTalk_Text.text = Cn_LangueStringArray[index_SelectSpirte];
                break;
            case 2:
                shareTalk_Text.text = Jp_LangueStringArray[index_SelectSpirte];
                break;
        }
    }

    /// <summary>
    /// The close action also waits for the press animation, so it is dropped while another
    /// animation runs.
    /// </summary>
    public void CloseButtonSelect(Transform TempTrans)
    {
        StartCoroutine(WaitRotateCommon(CloseSelectUIButtonReal, TempTrans));
    }

    /// <summary>
    /// A plain close hides the option panel. A share close also hides ShareObj and copies the
    /// shared text onto the picture's title, which is how a newly chosen picture gets its title
    /// without InitCollect.
    /// </summary>
    void CloseSelectUIButtonReal()
    {
        if (!changeCloseFuncBool)
        {
            sellect0_Text.gameObject.SetActive(false);
            sellect2_Text.gameObject.SetActive(false);
            selecA_or_B_imageObj.SetActive(false);
        }
        else
        {
            sellect0_Text.gameObject.SetActive(false);
            sellect2_Text.gameObject.SetActive(false);

            ShareObj.SetActive(false);
            selecA_or_B_imageObj.SetActive(false);
            changeCloseFuncBool = false;
            textDreamTitleArray[nowCollectNumImage].text = shareTalk_Text.text;
            textDreamTitleArray[nowCollectNumImage].gameObject.SetActive(true);
        }
        coinImage_UI.gameObject.SetActive(false);


    }






    /// <summary>
    /// Press animation: the button tilts toward 7 degrees while growing, swings back toward zero
    /// while shrinking, then runs tempBtn.
    /// </summary>
    private IEnumerator WaitRotateCommon(Temp_Button tempBtn, Transform temBtnRect)
    {
        UI_InPicture.Click_BtnMusic();
        // The scale is saved before the lock check; only the animating path restores it.
        Vector3 OldSocal = temBtnRect.localScale;
        // A click during another animation yields once and ends without running its action.
        if (isInput_Button)
        {
            yield return null;
        }
        else
        {
            isInput_Button = true;
            float speedRotate = 0.5f;
            Quaternion RotateToQuaternion = Quaternion.Euler(new Vector3(0f, 0f, 7f));
            Vector3 tempSpeedSocal = new Vector3(0.03f, 0.03f, 0);
            while (true)
            {
                temBtnRect.Rotate(Vector3.forward, speedRotate, Space.Self);
                temBtnRect.localScale += tempSpeedSocal;
                // Starting from zero at 0.5 degrees per frame, the angle reaches 6.5 on frame 13,
                // within 1 of 7, so the rotation and the scale growth reverse. After 12 more
                // frames it is at 0.5, within 1 of zero, and the action runs.
                if (Quaternion.Angle(temBtnRect.localRotation, RotateToQuaternion) < 1f)
                {
                    if (RotateToQuaternion == Quaternion.Euler(Vector3.zero))
                    {
                        if (tempBtn != null)
                        {
                            tempBtn();
                        }
                        isInput_Button = false;
                        // Restoring the saved scale removes the leftover growth: 13 steps up and
                        // 12 down leave 0.03 extra.
                        temBtnRect.localScale = OldSocal;
                        break;
                    }
                    else
                    {
                        if (speedRotate > 0)
                        {
                            speedRotate = speedRotate * -1;
                            tempSpeedSocal = tempSpeedSocal * -1;
                            RotateToQuaternion = Quaternion.Euler(Vector3.zero);
                        }
                    }

                }
                yield return null;

            }
        }
    }
}
