/*
 * Holds the saved game in one Game_Status object and mirrors it as JSON to GameFile.json under
 * persistentDataPath. Start builds a fresh Game_Status with nine skin slots and three ad slots and
 * fills it with defaults. Load_Game then reads the file, writing the defaults first if the file is
 * missing or blank, and pushes the values into UiControl. The small Save methods only copy one UI
 * value into game_Status; the file changes only when Save_Game runs, which SaveCollectStatus does
 * at once.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Game_JsonWrite : MonoBehaviour
{
    public UiControl uiControl_Save;//绑定UI

    public Game_Status game_Status;//包含其他所有包含变量

    /// <summary>
    /// Set in Start; Save_Game and LoadJsonFromFile need Start to have run first.
    /// </summary>
    private string savePath;
    void Start()
    {
        // The file lives inside the data folder.
        savePath = Path.Combine(Application.persistentDataPath, "GameFile.json");
        Debug.Log("Write");

        //序列化类后读取文本
        game_Status = new Game_Status();//放在这里和清除之前的记录一起使用  清除之前存的数据
        // The arrays must exist before SetGameFirstNuM indexes them, and their lengths (9 and 3)
        // are what JsonUtility writes, so the loops in LoadStageInfoToGame rely on a file saved
        // with these sizes.
        game_Status.pictureNowState = new int[9];//没有这个没有长度不能改
        game_Status.boolSelectOnePecture = new bool[9];
        game_Status.boolCharactPicture1 = new bool[9];
        game_Status.boolCharactPicture2 = new bool[9];
        game_Status.watchVideoArray = new bool[3];//广告看了几次
        game_Status.video_Time_Onece_StatusArray = new int[3];//一个广告观看几次
        SaveInitialize(); //初始设置
        // Order matters: defaults are set first, so if no file exists LoadJsonFromFile saves
        // exactly these defaults before reading them back.
        Load_Game();
    }

     public void Load_Game()//将数据load到游戏中
    { 
        // Replaces the default instance with the one read from disk; later Save calls write this
        // new object.
        game_Status = LoadJsonFromFile();
        LoadStageInfoToGame(game_Status);//载入存储文件数据
    }

    public void LoadStageInfoToGame(Game_Status playerStarte)//载入文件
    {
        uiControl_Save.UI4SetSound(playerStarte.gameMusicIsTrue);
        uiControl_Save.UI4SetVibrate(playerStarte.gameVibrateIsTrue);
        uiControl_Save.isAppStoreReview_UiGame = playerStarte.isAppStoreReview;

        uiControl_Save.language_Nub_Status_UiGame = playerStarte.language_Nub_Status;

        UiControl.star_Num_UI = playerStarte.StarNum_Status;//获取星星数
        // The star label is the count with an x prefix, e.g. 250 stars shows x250.
        UiControl.textUI0gameStar.text = "x" + UiControl.star_Num_UI.ToString();

        //获取关卡
        game_Status.level_Status = playerStarte.level_Status;
        game_Status.level_CountNum_Status = playerStarte.level_CountNum_Status;
        game_Status.showStageNum_Status = playerStarte.showStageNum_Status;
        game_Status.video_Time_Status = playerStarte.video_Time_Status;
        uiControl_Save.Load_LevelAndStage();//读取关卡

        // In Load_Game, playerStarte and game_Status are the same object, so these copies only
        // matter when another instance is passed; the UI copy is filled either way.
        for (int i = 0; i < 9; i++)
        {
            // The chained assignment puts the same state into the UI copy and the save object.
            uiControl_Save.pictureNowState_InUI[i] = game_Status.pictureNowState[i] = playerStarte.pictureNowState[i];//当前的状态

            game_Status.boolSelectOnePecture[i] = playerStarte.boolSelectOnePecture[i];//第一个角色是否被选中了

            game_Status.boolCharactPicture1[i] = game_Status.boolCharactPicture1[i];//是否按下了第一个按键
            game_Status.boolCharactPicture2[i] = playerStarte.boolCharactPicture2[i];//是否按下了第二个按键
            if(i < 3)
            {
                game_Status.watchVideoArray[i] = playerStarte.watchVideoArray[i];//看了广告几次
                // This copies the array reference, not its elements, so both objects then share
                // one array.
                game_Status.video_Time_Onece_StatusArray= playerStarte.video_Time_Onece_StatusArray;
            }
        }

        //全局语言设置
        switch (playerStarte.language_Nub_Status)
        {
            case 0:uiControl_Save.UI4SetLanguageUI(0);
                break;
            case 1:uiControl_Save.UI4SetLanguageUI(1);
                break;
            case 2:uiControl_Save.UI4SetLanguageUI(2);
                break;
            default:Debug.Log("语言错误");
                break;
        }
    }
    #region 游戏功能的保存
    /// <summary>
    /// These three setters only change game_Status in memory; the values reach the file at the next
    /// Save_Game.
    /// </summary>
    public void SaveMuSicWrite() { game_Status.gameMusicIsTrue = UiControl.gameMusicIsTrue_UiGame; }//写入声音  
    public void SaveVibrateWrite() {  game_Status.gameVibrateIsTrue = uiControl_Save.gameVibrateIsTrue_UiGame; }//写入震动  
    public void PlayerComment() { game_Status.isAppStoreReview = uiControl_Save.isAppStoreReview_UiGame; }//玩家留评判断  
    #endregion
    #region 皮肤状态的保存   
    public void SaveCollectStatus(int idenxNum,int changeNum)//改变皮肤状态存储
    {
        // The analytics call fires only when a slot moves to state 3 from another state, so
        // setting 3 again sends nothing; idenxNum selects the slot and must be 0 to 8.
        if(changeNum == 3 && (game_Status.pictureNowState[idenxNum] != 3))//说明改变了 但不是原始状态
        {
            switch (idenxNum)
            {
                case 0: UmengManager.Instance.Collect1Unclock();
                    break;
                case 1:
                    UmengManager.Instance.Collect2Unclock();
                    break;
                case 2:
                    UmengManager.Instance.Collect3Unclock();
                    break;
                case 3:
                    UmengManager.Instance.Collect4Unclock();
                    break;
                case 4:
                    UmengManager.Instance.Collect5Unclock();
                    break;
                case 5:
                    UmengManager.Instance.Collect6Unclock();
                    break;
                case 6:
                    UmengManager.Instance.Collect7Unclock();
                    break;
                case 7:
                    UmengManager.Instance.Collect8Unclock();
                    break;
                case 8:
                    UmengManager.Instance.Collect9Unclock();
                    break;
            }
        }
        
        // Slot state changes are written to disk at once, unlike the setters in the other regions.
        uiControl_Save.pictureNowState_InUI[idenxNum] = game_Status.pictureNowState[idenxNum] = changeNum;//Ui界面  游戏存储值修改为当前值
        Save_Game();//其他的都有保存按键  只有这个需要进行存储  其他的按键选择保存
    }
    #endregion
    #region 星星数的增加   语言的改变
    public void SaveStartNum()//星星数增加
    {
        game_Status.StarNum_Status = UiControl.star_Num_UI;
    }

    public void SaveLanguage_Write()//游戏语言的存储
    {
        game_Status.language_Nub_Status = uiControl_Save.language_Nub_Status_UiGame;
    }
    #endregion
    #region 文件的保存和初始化设置
    public void Save_Game()//将当前数据写入文件
    {
        // JsonUtility writes a single line when not pretty printing, which is why LoadJsonFromFile
        // reads only the first line.
        string characterJson = JsonUtility.ToJson(game_Status);
        // Overwrites the whole file each time.
        File.WriteAllText(savePath, characterJson, Encoding.UTF8);

        Debug.Log("save:::"+ savePath);
    }

    public void SaveInitialize()//初始化数据建立
    {
        SetGameFirstNuM();
    }

    private void SetGameFirstNuM()//游戏初始数据设置
    {
        game_Status.gameMusicIsTrue = true;//默认都是开的
        game_Status.gameVibrateIsTrue = true;
        game_Status.isAppStoreReview = false;
        // Also resets the static star count shown by UiControl.
        game_Status.StarNum_Status = UiControl.star_Num_UI = 0;
        game_Status.language_Nub_Status = 1;//默认语言为1
        //这里设置自己知道的状态 实时改变
        game_Status.level_Status = 1;//这都是有关卡的情况下的、
        game_Status.level_CountNum_Status = 1;
        game_Status.showStageNum_Status = 1;
        game_Status.video_Time_Status = 0;
        for (int i = 0; i < 9; i++)
        {
            game_Status.pictureNowState[i] = 0;//人物外形的状态每个都是一样的
            game_Status.boolSelectOnePecture[i] = true;//初始化第一个打开 但是未选中

            //买了判断是否解锁的布尔值
            game_Status.boolCharactPicture1[i] = true;
            game_Status.boolCharactPicture2[i] = true;
        }
    }

    public Game_Status LoadJsonFromFile()//读取文件Load
    {
        StreamReader sr;
        if (File.Exists(savePath))
        {
            sr = File.OpenText(savePath);
            Debug.Log("存在文件");
        }
        else//没有文件  然后调用一次保存 再文件读取
        {
            // No file yet: write the current game_Status so there is something to open.
            Save_Game();
            sr = File.OpenText(savePath);
        }

        string str;

        // ReadLine returns null when the file is empty.
        str = sr.ReadLine();//获取当前文件的总的数据

        // An empty file or one holding a single space is rewritten from game_Status; the reader is
        // closed first because the file is still open from above.
        if (str == null || str == " ")
        {
            Debug.Log("str==空");

            sr.Close();
            sr.Dispose();//去掉读取的文件 应为等等就保存 不能叠加 写入不能融合  
            Save_Game();

            sr = File.OpenText(savePath);//重新打开文件 如果读到0重新写入
            str = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();

        if (str.Length > 0)
        {
            return JsonUtility.FromJson<Game_Status>(str);
        }
        else return null;
    }
    #endregion
}

/// <summary>
/// JsonUtility saves every public field of this class; this attribute is what makes it
/// serializable.
/// </summary>
[Serializable]
public class Game_Status
{
    #region 游戏功能信息
    public bool gameMusicIsTrue;//声音存储
    public bool gameVibrateIsTrue;//振动存储
    public bool isAppStoreReview;//游戏留评判断
    public int language_Nub_Status;//语言type
    #endregion

    #region 游戏总星星
    public int StarNum_Status;//星星数量
    public bool noAds;//观看内购是否消除了广告
    #endregion

    #region 游戏皮肤排列
    /// <summary>
    /// Lengths come from Start: 9 entries for the skin arrays, 3 for the two ad arrays.
    /// </summary>
    public int[] pictureNowState;//存储图片状态
    public bool[] boolCharactPicture1;//判断第一个是否被解锁
    public bool[] boolCharactPicture2;//判断第二个是否被解锁
    public bool[] boolSelectOnePecture;//是否可以被选中
    #endregion

    #region 游戏关卡
    public int level_Status;//当前可操作关卡
    public int level_CountNum_Status;//层级
    public int showStageNum_Status;//共有多少关卡

    public int video_Time_Status;//看了几遍
    public int[] video_Time_Onece_StatusArray;//每个广告看了几次
    public bool[] watchVideoArray;
    #endregion
}
