/*
 * Plays one clip from audio_Array on this object's AudioSource and switches the object off once
 * that clip's length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicChangePlay : MonoBehaviour {
    public AudioClip[] audio_Array;
    public AudioSource myAudioSource;
    private int tempAudioNum;
    private void Awake()
    {
        myAudioSource = gameObject.GetComponent<AudioSource>();
    }

    public void ChangeMusicAudio(int MusicNum)
    {
        // Stopping the old timer first keeps an earlier clip's countdown from cutting off the new
        // one. The object is activated before the timer starts because an inactive object cannot
        // run coroutines.
        StopCoroutine("changemusicOverObjFalse");
        tempAudioNum = MusicNum;
        gameObject.SetActive(true);
        if (myAudioSource.isPlaying)
        {
            myAudioSource.Stop();
        }
        myAudioSource.clip = audio_Array[MusicNum];
        myAudioSource.Play();
        StartCoroutine("changemusicOverObjFalse");
    }

    IEnumerator changemusicOverObjFalse()
    {
        yield return new WaitForSeconds(audio_Array[tempAudioNum].length);
        gameObject.SetActive(false);
    }

    public void StopChangeMusicAudio()
    {
        StopCoroutine("changemusicOverObjFalse");
        gameObject.SetActive(false);
    }
}
