/*
 * Plays game sounds through a fixed pool of AudioSource components that Awake creates on this
 * GameObject and routes to a mixer's Master group. Each named play method maps one event to a
 * position in the sounds array, and every call reaches Play(fileName, loop, usePool). That
 * overload checks a clip cache, loads the clip from Resources on a miss, and gives it to the first
 * idle source. A static flag set through setPlayering blocks new playback and stops the current
 * instance. getInstance returns null until a SoundPlayer has run Awake, and the last one to wake
 * replaces any earlier one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

//负责播放声音,bgm与特效等类型声音
[RequireComponent(typeof(AudioListener))]
public class SoundPlayer : MonoBehaviour
{
    /// <summary>
    /// Holds the mixer most recently loaded by addAudioMixer; setMixerValue does nothing while this
    /// is null.
    /// </summary>
    private AudioMixer audioMixer;
    private static SoundPlayer instance;

    /// <summary>
    /// The play methods index this array by position, so inserting or reordering entries changes
    /// which file each method plays; entries are asset names under soundPath.
    /// </summary>
    string[] sounds = new string[]
    {"soundButton",
    "soundAD",
    "soundbuy1",
    "soundcard1",
    "soundDouble gold",
    "soundfinish",
    "soundhighscore1",
    "soundHit1",
    "soundMove1",
    "soundMoveon2",
    "soundopen",
    "soundScore",
    "soundSkill_cooldown2 (2)",
    "soundSkill_cooldown2 (2)",
    "soundSkill_exchange",
    "soundSkill_Hammer1",
    "soundSkill_Eliminate",
    "soundSkill_sort",
    "soundSkill_Update",
    "soundSkill_Revoke",
    "soundMoveon1",
    "soundexchange",
    "soundheti1",
    "soundnomove1",
    "soundPageUnlockTip"
    };


    readonly string soundPath = "sounds/Sounds/";

    /// <summary>
    /// Read only in Awake, so changing it later does not resize the pool; with 8, at most 8 sounds
    /// play at once.
    /// </summary>
    public int soundMaxLength = 8;
    private float volume = 1;

    /// <summary>
    /// sourceList is the playback pool built in Awake, and clipList caches loaded clips so they can
    /// be found by name.
    /// </summary>
    List<AudioSource> sourceList = new List<AudioSource>();
    List<AudioClip> clipList = new List<AudioClip>();

    public void playBtnSound()
    {
        Play(sounds[0]);
    }

    public void playSkill(SkillType skilltype)
    {
        // Only the five board skills make a sound; any other skill plays nothing.
        switch (skilltype)
        {
            case SkillType.skill1:
                Play(sounds[15]);
                break;
            case SkillType.skill4:
                Play(sounds[16]);
                break;
            case SkillType.skill2:
                Play(sounds[14]);
                break;
            case SkillType.skill3:
                Play(sounds[18]);
                break;
            case SkillType.skill5:
                Play(sounds[17]);
                break;
        }
    }

    public void playHit()
    {
        Play(sounds[7]);
    }

    public void playHighScore()
    {
        Play(sounds[6]);
    }

    public void playOpenPage()
    {
        Play(sounds[10]);
    }

    public void playMoveon()
    {
        Play(sounds[9]);
    }

    public void playReadyMoveon()
    {
        Play(sounds[20]);
    }

    public void playerGameOver()
    {
        Play(sounds[5]);
    }

    public void playSkillLvUp()
    {
        Play(sounds[12]);
    }

    public void playSkillFinish()
    {
        Play(sounds[13]);
    }

    public void playerswitch()
    {
        Play(sounds[14]);
    }

    public void playBack()
    {
        Play(sounds[19]);
    }

    public void playsoundcard()
    {
        Play(sounds[3]);
    }

    public void playbuy()
    {
        Play(sounds[2]);
    }

    public void playMove()
    {
        Play(sounds[8]);
    }

    public void playGoldDouble()
    {
        Play(sounds[4]);
    }

    public void playSoundScore()
    {
        Play(sounds[11]);
    }


    /// <summary>
    /// The name is built from the id, so id 3 plays "Hero3" from soundPath.
    /// </summary>
    public void playerHeroSound(int id)
    {
        Play("Hero" + id);
    }

    public void playAD()
    {
        // Loops until closeAD, which finds the clip by name only because usePool true put it in
        // the cache.
        Play(sounds[1], true, true);
    }

    public void closeAD()
    {
        Stop(sounds[1]);
    }

    public void playerbtnswitch()
    {
        Play(sounds[21]);
    }

    public void playAdd()
    {
        Play(sounds[22]);
    }

    public void playNoMove()
    {
        Play(sounds[23]);
    }

    public void playPageUnlockTip()
    {
        Play(sounds[24]);
    }

    public static SoundPlayer getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;

        clipList.Clear();

        //动态添加
        for (int i = 0; i < soundMaxLength; i++)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            sourceList.Add(source);
            addAudioMixer(source);
        }
    }

    /// <summary>
    /// 后续fileName参数全是文件名,方便资源管理方式改变
    /// </summary>
    /// <param name="fileName"></param>
    public void Play(string fileName)
    {
        this.Play(fileName, false);
    }

    public void Play(string fileName, bool loop)
    {
        this.Play(fileName, loop, true);
    }

    public void Play(string fileName, bool loop, bool usePool)
    {
        // When setPlayering(false) has been called, every request is ignored, including looping
        // ones.
        if (!isPlayering) return;

        //read from clips first
        AudioClip clip = null;
        // The loop has no break, so if the cache held two clips with the same name, the last match
        // would be used.
        for (int i = 0; i < clipList.Count; i++)
        {
            AudioClip tempClip = clipList[i];
            if (tempClip.name.Equals (fileName))
            {
                clip = tempClip;
            }
        }
        //of no clip,loaded from file, and save it to clips
        if (clip == null)
        {
            // Resources.Load gives null when no asset exists at this path.
            clip = Resources.Load(soundPath + fileName) as AudioClip;
            //save clip to clipList
            if (usePool && clip != null)
            {
                clipList.Add(clip);
            }
        }

        AudioSource source = null;
        // Sources are checked in list order. A never-used source or one whose isPlaying is false
        // is taken, and a paused source also reports false.
        for (int i = 0; i < sourceList.Count; i++)
        {
            AudioSource tempSource = sourceList[i];

            //play it fristly it source's clip is null
            if (tempSource.clip == null)
            {
                source = tempSource;
                break;
            }

            //play it secondly if source is not playering
            if (!tempSource.isPlaying)
            {
                source = tempSource;
                break;
            }
        }

        //play clip
        if (source != null)
        {
            source.clip = clip;
            source.loop = loop;
            source.Play();
        }

    }

    public void Pause()
    {
        // Only playing sources are paused; Resume calls UnPause on all of them.
        for (int i = 0; i < sourceList.Count; i++)
        {
            AudioSource source = sourceList[i];
            if (source.isPlaying)
            {
                source.Pause();
            }
        }
    }

    public void Resume()
    {
        for (int i = 0; i < sourceList.Count; i++)
        {
            AudioSource source = sourceList[i];
            source.UnPause();
        }
    }


    public void Stop()
    {
        for (int i = 0; i < sourceList.Count; i++)
        {
            AudioSource source = sourceList[i];
            source.Stop();
        }

        // The log mentions background music, but every pooled source is stopped.
        Debug.Log("Stop background music");
    }


    public void Stop(string fileName)
    {
        // The clip is looked up only in the cache, so sounds played with usePool false cannot be
        // stopped by name.
        AudioClip clip = null;
        for (int i = 0; i < clipList.Count; i++)
        {
            AudioClip tempClip = clipList[i];
            if (tempClip.name.Equals(fileName))
            {
                clip = tempClip;
            }
        }

        if (clip != null)
        {
            for (int i = 0; i < sourceList.Count; i++)
            {
                AudioSource source = sourceList[i];
                // Every source currently holding that clip is stopped.
                if (source.clip == clip)
                {
                    source.Stop();
                }
            }
        }
    }


    #region utils

    public void setVolume(float volume)
    {
        // The stored value is what getVolume returns; each pooled source also gets it now.
        this.volume = volume;
        for (int i = 0; i < sourceList.Count; i++)
        {
            AudioSource source = sourceList[i];
            source.volume = volume;
        }
    }


    public float getVolume()
    {
        return volume;
    }


    /// <summary>
    /// 内存过大时调用,释放clip缓存
    /// </summary>
    public void clear()
    {
        // Unloads the audio data of each cached clip and empties the cache, so the next Play of
        // that name loads it again through Resources.Load.
        for (int i = 0; i < clipList.Count; i++)
        {
            AudioClip clip = clipList[i];
            clip.UnloadAudioData();
        }

        clipList.Clear();
    }


    private void addAudioMixer(AudioSource audioSource)
    {
        // The mixer asset is loaded again for each source; if it is missing or has no "Master"
        // group, the source keeps Unity's default output.
        audioMixer = Resources.Load("Audio/Snd_Mixer") as AudioMixer;
        if (audioMixer != null)
        {
            AudioMixerGroup[] amgTemp = audioMixer.FindMatchingGroups("Master");
            if (amgTemp.Length > 0)
            {
                audioSource.outputAudioMixerGroup = amgTemp[0];
            }
        }
    }

    public void setMixerValue(string paramName, float value)
    {
        if (audioMixer != null)
        {
            // The name must match a parameter the mixer exposes.
            audioMixer.SetFloat(paramName, value);
        }
    }

    /// <summary>
    /// Static, so one value is shared by all instances; it starts true.
    /// </summary>
    private static bool isPlayering = true;
    public static void setPlayering(bool isplayering)
    {
        isPlayering = isplayering;
        // Turning playback off also stops every source, but turning it on again does not restart
        // anything.
        if (!isplayering && getInstance() != null)
        {
            getInstance().Stop();
        }
    }

    #endregion
}
