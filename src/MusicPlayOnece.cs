/*
 * Any collider entering this trigger switches the music to stageChangeMusicNum, but only while
 * UiControl.gameMusicIsTrue_UiGame is set.
 */
using UnityEngine;

public class MusicPlayOnece : MonoBehaviour
{
    public int stageChangeMusicNum;
    public MusicChangePlay audioObj_ChangeTemp;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (UiControl.gameMusicIsTrue_UiGame)
        {
            audioObj_ChangeTemp.ChangeMusicAudio(stageChangeMusicNum);
        }
    }

}
