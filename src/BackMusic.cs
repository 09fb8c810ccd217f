/*
 * Drives one AudioSource on the same GameObject from an array of clips, as looping background
 * music or as a character's sound effects. Start loads clip 0, or a random one of indices 0 to 2
 * when isNeedRawMusic is set, in which case musicChange keeps cycling through those three; it then
 * sets loop and volume and may play at once. HeroMove calls the methods in the last region to swap
 * in run, jump, landing and death clips. Those methods share the static HeroMove.IsPlayMusic flag,
 * which the changeMoveAudioTrue timer clears. Play_Audio plays only when the source is enabled and
 * UiControl.gameMusicIsTrue_UiGame is true.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class BackMusic : MonoBehaviour
{
    //是否唤醒时播放音乐
    public bool isAwakePlayAudio;
    //是否循环播放
    public bool isLoopAudio;
    //参数充当背景音乐
    public bool IsbackMusic;
    public AudioClip[] backGroundMusic;
    public AudioSource _AudioSource;
    public bool isNeedRawMusic = false;
    /// <summary>
    /// Index of the current clip in the shuffle cycle, kept in 0..2 by Start, musicChange and
    /// ChangeBackMusic, so backGroundMusic needs at least three entries when isNeedRawMusic is
    /// true.
    /// </summary>
    private int tempNum;
    void Start()
    {
        // Replaces any AudioSource assigned in the inspector with the component on this
        // GameObject.
        _AudioSource = this.gameObject.GetComponent<AudioSource>();
        if (isNeedRawMusic)
        {
            // The int overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2.
            tempNum = UnityEngine.Random.Range(0, 3);
            _AudioSource.clip = backGroundMusic[tempNum];
            // Started by name so that ChangeBackMusic can stop it by the same string.
            StartCoroutine("musicChange");
        }
        else
        {
            _AudioSource.clip = backGroundMusic[0];
        }
        _AudioSource.loop = isLoopAudio;
        if (IsbackMusic)
        {
            // Background use plays at 0.3 volume and any other use at full volume.
            _AudioSource.volume = 0.3f;
        }
        else
        {
            _AudioSource.volume = 1f;
        }
        if (isAwakePlayAudio && _AudioSource.enabled == true)
        {
            _AudioSource.Play();
        }
        
    }
    IEnumerator musicChange()
    {
        bool IsChange = false;
        // Only the wait yields, so after each track's length this loop moves to the next index,
        // wrapping 2 to 0, and plays that track if the source is enabled.
        while (true)
        {
            if (!IsChange)
            {
                IsChange = true;
                yield return new WaitForSeconds(backGroundMusic[tempNum].length);
                tempNum++;
                if (tempNum > 2)
                {
                    tempNum = 0;
                }
                _AudioSource.clip = backGroundMusic[tempNum];
                if (_AudioSource.enabled)
                {
                    _AudioSource.Play();
                }
                IsChange = false;
            }
        }
    }
    public void ChangeBackMusic()
    {
        // Stopping first keeps the old timer, which is still waiting on the previous clip's
        // length, from advancing tempNum later. It is restarted below for the new clip.
        StopCoroutine("musicChange");
        int oldChangeNum = tempNum;
        if (isNeedRawMusic)
        {
            // The first check never breaks, because tempNum still equals oldChangeNum, so a draw
            // always happens. Draws repeat until the index differs, so an old 1 always becomes 0
            // or 2.
            while (true)
            {
                if (oldChangeNum != tempNum)
                {
                    break;
                }
                tempNum = UnityEngine.Random.Range(0, 3);
            }
            _AudioSource.clip = backGroundMusic[tempNum];
            StartCoroutine("musicChange");
            if (_AudioSource.enabled)
            {
                _AudioSource.Play();
            }
        }
    }
    public void Play_Audio()
    {
        if (_AudioSource.enabled && UiControl.gameMusicIsTrue_UiGame == true)
        {
            _AudioSource.Play();
        }
    }
    public void Play_AudioStop()
    {
        // Also cancels a run clip that Run_Audio is still holding back, so it cannot start after
        // this stop.
        StopCoroutine("Run_RealFunction");
        if (_AudioSource.enabled && UiControl.gameMusicIsTrue_UiGame == true)
        {
            _AudioSource.Stop();
        }
    }

    #region//简单音乐替换操作
    public void Run_Audio()
    {
        // If a clip is already sounding, the looping clip 0 starts 0.5 s later through
        // Run_RealFunction instead of cutting in. Otherwise it starts at once at full volume.
        if (_AudioSource.isPlaying)
        {
            StartCoroutine("Run_RealFunction");
        }
        else
        {
            _AudioSource.volume = 1f;
            if (!_AudioSource.isPlaying)
            {
                _AudioSource.clip = backGroundMusic[0];
                _AudioSource.loop = true;
                Play_Audio();
            }
        }
    }
    IEnumerator Run_RealFunction()
    {
        yield return new WaitForSeconds(0.5f);
        _AudioSource.volume = 1f;
        _AudioSource.clip = backGroundMusic[0];
        _AudioSource.loop = true;
        Play_Audio();
    } // 跑二段音乐


    public void JumpSound_Audio()
    {
        // Stops every coroutine on this component, including a pending run clip, death clip or
        // flag timer, before switching to the non-looping clip at index 2.
        StopAllCoroutines();
        HeroMove.IsPlayMusic = false;
        _AudioSource.volume = 1f;
        _AudioSource.clip = backGroundMusic[2];
        _AudioSource.loop = false;
        Play_Audio();
        StartCoroutine(changeMoveAudioTrue(0.3f));
    } // 跳跃时候

    public void JumpDown_Audio()
    {
        StopAllCoroutines();
        HeroMove.IsPlayMusic = false;
        // Skipped while clip 1, the one muiscDie plays, is loaded, so a landing cannot replace it.
        // IsPlayMusic is set true only when the landing clip at index 3 actually plays, at half
        // volume.
        if (_AudioSource.clip != backGroundMusic[1])
        {
            HeroMove.IsPlayMusic = true;
            _AudioSource.volume = 0.5f;
            _AudioSource.clip = backGroundMusic[3];
            _AudioSource.loop = false;
            Play_Audio();
        }
        StartCoroutine(changeMoveAudioTrue(0.3f));
    } // 跳跃下来时候

    /// <summary>
    /// Clears HeroMove.IsPlayMusic after one frame plus Time_Change seconds, so
    /// HeroMove.Play_RunMusic can call Run_Audio again.
    /// </summary>
    IEnumerator changeMoveAudioTrue(float Time_Change)
    {
        yield return null;
        yield return new WaitForSeconds(Time_Change);
        HeroMove.IsPlayMusic = false;
    }
    public void Die_Audio()
    {
        StartCoroutine("muiscDie");
    } // 死亡时候

    /// <summary>
    /// Waits 0.2 s, then stops the source and all coroutines, and plays clip 1 once. The flag timer
    /// is started afresh with 2 s.
    /// </summary>
    IEnumerator muiscDie()
    {
        yield return new WaitForSeconds(0.2f);
        _AudioSource.Stop();
        StopAllCoroutines();
        _AudioSource.clip = backGroundMusic[1];
        _AudioSource.loop = false;
        Play_Audio();
        StartCoroutine(changeMoveAudioTrue(2f));
    } // 死亡音乐

    /// <summary>
    /// With the clip null, JumpDown_Audio's index-1 check passes and nothing can play until another
    /// method loads a clip.
    /// </summary>
    public void Initialize_Audio()
    {
        HeroMove.IsPlayMusic = false;
        _AudioSource.clip = null;
    }//设置为初始化音乐

    #endregion

}
