/*
 * Plays background music on one AudioSource, voice lines on a second, and short effects on a pool
 * of extra sources that move between an unused list and a used list. Named looping effects get
 * their own sources, kept in LoopSound. iskai is the shared on/off switch: off sets every pooled
 * source's volume to 0 and pauses the music, and effects started while off play silent. Clips load
 * from Resources under "Musics/" and "Voices/". Awake builds the lists, so it must run before any
 * other call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SoundManager : UnitySingleton<SoundManager>
{
    private string musicDir = "Musics/";
    private string voicesDir = "Voices/";

    private AudioSource musics;
    private AudioSource voices;


    protected override void Awake()
    {
        base.Awake();
        // Sources are added only when the object has none, so an object that already has sources
        // must carry at least two for audioS[1].
        if (GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
            gameObject.AddComponent<AudioSource>();
        }
        // The first source plays music and the second plays voices; pooled effect sources are
        // added after these two.
        AudioSource[] audioS = GetComponents<AudioSource>();
        musics = audioS[0];
        voices = audioS[1];
        musics.playOnAwake = false;
        musics.loop = true;

        unusedSoundAudioSourceList = new List<AudioSource>();
        usedSoundAudioSourceList = new List<AudioSource>();
        LoopSound = new Dictionary<string, AudioSource>();
    }

    /// <summary>
    /// Starts true, so sound is on.
    /// </summary>
    bool iskai = true;
    //打开关闭声源
    public void 打开关闭音乐()
    {
        iskai = !iskai;
        设置音乐开关(iskai);
    }

    /// <summary>
    /// With music true, mutes or unmutes through 设置音乐开关 and keeps iskai in step with it.
    /// </summary>
    public void SetMute(bool mute, bool music)
    {
        if (music)
        {
            // With music false the call does nothing.
            iskai = !mute;
            设置音乐开关(iskai);
        }
    }

    /// <summary>
    /// Only the pooled sources and the music source follow this switch; the voice source and the
    /// LoopSound sources keep their volume. Turning on sets pooled volumes to 1, not the 0.5 times
    /// the multiplier that PlaySound uses, so an effect still playing gets louder.
    /// </summary>
    public void 设置音乐开关(bool kai )
    {
        if (kai)
        {
            foreach (AudioSource item in unusedSoundAudioSourceList)
            {
                item.volume = 1;
            }
            
            foreach (AudioSource item in usedSoundAudioSourceList)
            {
                item.volume = 1;
            }
            musics.Play();
        }
        else
        {
            foreach (AudioSource item in unusedSoundAudioSourceList)
            {
                item.volume = 0;
            }

            foreach (AudioSource item in usedSoundAudioSourceList)
            {
                item.volume = 0;
            }

            musics.Pause();
        }
    }


    //播放bg音乐
    public void PlayMusic(string str)
    {
        AudioClip audioClip = Resources.Load<AudioClip>(musicDir + str);
        musics.clip = audioClip;

        // Keeps the volume SetVolum chose. While the switch is off the clip waits, and
        // 设置音乐开关(true) starts it.
        if (iskai)
        {
            musics.Play();
        }
    }

    //暂停bg音乐
    public void StopMusic()
    {
        musics.Stop();
        musics.clip = null;
    }


    //播放音效
    public void PlaySound(string path, float m_MultipleVoice = 1)
    {
        AudioSource audios = null;
        // A free source is reused; otherwise the pool grows by one.
        if (unusedSoundAudioSourceList.Count != 0)//如果未使用列表中有一个AudioSource
        {
            audios = UnusedToUsed();
        }
        else//如果未使用队列中没有可用的AudioSource,就添加一个
        {
            // AddAudioSource puts the new source in the unused list, and UnusedToUsed moves it to
            // the used list.
            AddAudioSource();
            audios = UnusedToUsed();
        }

        audios.clip = Resources.Load<AudioClip>(voicesDir + path);
        audios.clip.LoadAudioData();
        Debug.Log("大小"+ m_MultipleVoice);
        // With sound on and multiplier 1 the volume is 0.5; multiplier 2 gives 1.0.
        audios.volume = iskai ? 0.5f * m_MultipleVoice : 0;
        audios.loop = false;
        audios.Play();
        //回收到未使用队列
        StartCoroutine(WaitPlayEnd(audios));//等待播放完后回收到未使用队列
    }

    //播放音效-长度循环播放
    public void PlayLoopSound(string name,string path)
    {
        // The first call for a name adds a dedicated looping source. Later calls replay that
        // source and ignore path.
        if (!LoopSound.ContainsKey(name))
        {
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.clip = Resources.Load<AudioClip>(voicesDir + path);
            audioSource.loop = true;
            audioSource.Play();
            LoopSound.Add(name,audioSource);
        }
        else
        {
            LoopSound[name].Play();
        }
    }

    //暂停音效
    public void StopLoopSound(string name)
    {
        // Unknown names are ignored; a stopped source stays in LoopSound and is reused by
        // PlayLoopSound.
        if (LoopSound.ContainsKey(name))
        {
            LoopSound[name].Stop();
        }
    }

    //播放Voic
    public void PlayVoic(string path)
    {
        AudioClip audioClip = Resources.Load<AudioClip>(voicesDir + path);
        voices.clip = audioClip;
        voices.PlayOneShot(audioClip);//(说话)播放
    }
    //暂停Voic
    public void StopVoice()
    {
        voices.Stop();
        voices.clip = null;//这个类型可以设置为null
    }

    /// <summary>
    /// Only the music and voice sources change; PlayMusic keeps this volume.
    /// </summary>
    public void SetVolum(float m_value)
    {
        musics.volume = m_value;
        voices.volume = m_value;
    }


    #region 音效规则
    //Source规则
    List<AudioSource> unusedSoundAudioSourceList;//未使用的Source队列，防止一直反复创建Source            
    List<AudioSource> usedSoundAudioSourceList;//正在使用的Source队列
    private Dictionary<string, AudioSource> LoopSound;

    //添加AudioSource
    private AudioSource AddAudioSource()
    {
        // With a free source, this moves it to the used list and returns it instead of adding one.
        // PlaySound calls it only when the unused list is empty, so there it always adds a source.
        if (unusedSoundAudioSourceList.Count != 0)
        {
            return UnusedToUsed();
        }
        AudioSource a = gameObject.AddComponent<AudioSource>();
        unusedSoundAudioSourceList.Add(a);
        return a;
    }
    //Unused -> Used队列
    AudioSource UnusedToUsed()
    {
        // Takes the first source; callers make sure the unused list is not empty.
        AudioSource audioSource = unusedSoundAudioSourceList[0];
        unusedSoundAudioSourceList.RemoveAt(0);//未使用的移除它
        usedSoundAudioSourceList.Add(audioSource);//加入使用的队列
        return audioSource;
    }
    //等待播放完 回收到unUs
    IEnumerator WaitPlayEnd(AudioSource audioSource)
    {
        // Checks every frame until the source is no longer playing, whether the clip ended or was
        // stopped.
        yield return new WaitUntil(delegate () { return audioSource.isPlaying == false; });
        UsedToUnused(audioSource);
    }

    //Used -> unused队列
    void UsedToUnused(AudioSource audioSource)
    {
        // The Contains checks keep each source in each list at most once, even if it is returned
        // twice.
        if (usedSoundAudioSourceList.Contains(audioSource))
        {
            usedSoundAudioSourceList.Remove(audioSource);//使用的移除它
        }
        if (audioSource != null && !unusedSoundAudioSourceList.Contains(audioSource))
        {
            unusedSoundAudioSourceList.Add(audioSource);//未使用的加入它
        }
    }
    #endregion

}
