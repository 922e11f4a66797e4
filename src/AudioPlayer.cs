/*
 * Plays clips by name on a fixed array of AudioSources addressed by index, with per-source volume,
 * pitch and stop, and one mute switch over every source. Awake indexes the clip pool by clip name,
 * so playing by name needs Awake to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioPlayer : MyMonoBehaviour
{
    Dictionary<string, AudioClip> audioClipDic = new Dictionary<string, AudioClip>();
    AudioPlayer instance;
    public AudioSource[] audioCtrl;
    public AudioClip[] tempPool;

    void Awake()
    {
        // Dictionary.Add throws on two pool clips with the same name, so clip names in tempPool
        // must be unique.
        for (int i = 0; i < tempPool.Length; ++i)
        {

            audioClipDic.Add(tempPool[i].name, tempPool[i]);
        }
    }


    void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

    }

    public void playAudio(int audioIndex, string audioStr, bool isLoop)
    {
        // An unknown clip name throws KeyNotFoundException, and an index outside audioCtrl throws,
        // before anything plays.
        audioCtrl[audioIndex].clip = audioClipDic[audioStr];
        audioCtrl[audioIndex].loop = isLoop;
        audioCtrl[audioIndex].Play();
    }

    public void playAudio(int audioIndex)
    {

        // Replays whatever clip and loop setting the source already holds.
        audioCtrl[audioIndex].Play();
    }

    public void stopAudio(int audioIndex)
    {
        audioCtrl[audioIndex].Stop();
    }
    /// <summary>
    /// 音量調整
    /// </summary>
    /// <param name="audioIndex"></param>
    /// <param name="volume"></param>
    public void setVolume(int audioIndex, float volume)
    {
        audioCtrl[audioIndex].volume = volume;
    }


    /// <summary>
    /// 所有音量都靜音或不靜音
    /// </summary>
    /// <param name="isMute"></param>
    public void setMuteAll(bool isMute)
    {
        // Applies to every source, whatever its index.
        for (int i = 0; i < audioCtrl.Length; ++i)
        {
            audioCtrl[i].mute = isMute;
        }
    }

    public void setPitch(int audioIndex, float pitch)
    {
        audioCtrl[audioIndex].pitch = pitch;
    }


}
