using UnityEngine;

//负责播放背景音乐,the background-music twin of SoundPlayer
public class MusicPlayer : MonoBehaviour
{
    private static MusicPlayer instance;

    /// <summary>
    /// Prefix for Resources.Load; the tracks below are file names in this folder.
    /// </summary>
    readonly string musicPath = "sounds/Music/";
    readonly string gameMusic = "bgm_game";
    readonly string battleMusic = "bgm_battle";

    AudioSource source;
    // The track now playing, so asking for it again does not restart it.
    string current;

    public static MusicPlayer getInstance()
    {
        return instance;
    }

    void Awake()
    {
        // The last MusicPlayer to wake becomes the shared instance.
        instance = this;
        source = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Menu and board music.
    /// </summary>
    public void playerGameing()
    {
        Play(gameMusic);
    }

    /// <summary>
    /// Battle music.
    /// </summary>
    public void playerBattle()
    {
        Play(battleMusic);
    }

    void Play(string fileName)
    {
        // Static switch set by setPlayering; while it is false no music starts.
        if (!isPlayering) return;
        if (fileName == current) return;

        current = fileName;
        source.Stop();
        source.clip = Resources.Load(musicPath + fileName) as AudioClip;
        source.loop = true;
        source.Play();
        Debug.Log("Music: " + fileName);
    }

    void Stop()
    {
        current = null;
        source.Stop();
        Debug.Log("Stop music");
    }

    /// <summary>
    /// Static, so the setting holds even before any instance exists; switching off also stops the
    /// music now playing.
    /// </summary>
    private static bool isPlayering = true;
    public static void setPlayering(bool isplayering)
    {
        isPlayering = isplayering;
        if (!isplayering && getInstance() != null)
        {
            getInstance().Stop();
        }
    }
}
