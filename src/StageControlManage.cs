using UnityEngine;

/// <summary>
/// Holds the level and stage numbers that UiControl loads and saves, writes the stage number into the
/// stage texts, and switches the stage for levelNumber on.
/// </summary>
public class StageControlManage : MonoBehaviour
{
    public static int stageNumControl;
    public int levelNumber;
    public int stageRepeatingData;
    public int textUI_GameStageNum;
    public UiControl ui_Control;
    /// <summary>Stage roots; levelNumber 1 is the first.</summary>
    public GameObject[] stageArray;

    public void SetStageUINum()
    {
        ui_Control.UI0stageNowNum.text = ui_Control.UI5stageTitleNum.text = ui_Control.UI9Clear_StageText.text = textUI_GameStageNum.ToString();
    }

    /// <summary>Every stage root goes off and the current one on, so its obstacles reset through OnDisable and OnEnable.</summary>
    public void int_StageControl()
    {
        for (int i = 0; i < stageArray.Length; i++)
        {
            stageArray[i].SetActive(false);
        }
        stageArray[levelNumber - 1].SetActive(true);
    }
}
