/*
 * Plays one-shot and looping sounds by enum through a pool of AudioSource components added to this
 * object at run time. Play reuses any idle source or adds a new one, looking up the clip and
 * volume in soundDataList. Update destroys and drops idle sources each frame unless the static
 * mute flag is set, which also blocks Play. The first instance to wake becomes the static
 * singleton that other scripts call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using System;
using DG.Tweening;

/// <summary>
/// Inspector entry mapping one Sounds value to its clip and a 0–1 volume.
/// </summary>
[Serializable]
public class SoundData {
    public SoundManager.Sounds soundEnum;
    public AudioClip audioClip;
    [Range(0,1)]
    public float volume = 1;
}

/// <summary>
/// Pairs a pooled source with the Sounds value it last played, so Stop can find it.
/// </summary>
public class AudioSourceData {
    public SoundManager.Sounds soundEnum;
    public AudioSource source;
    public AudioSourceData(SoundManager.Sounds soundEnum, AudioSource source) {
        this.soundEnum = soundEnum;
        this.source = source;
    }
}

public class SoundManager : MonoBehaviour {
    public enum Sounds { mainloop, win, lose, button, jump , flag};

    public List<SoundData> soundDataList;

    public List<AudioSourceData> audioSources = new List<AudioSourceData>();

    public static bool mute;
    public AudioMixer audioMixer;
    /// <summary>
    /// First instance wins; later instances do not replace it.
    /// </summary>
    public static SoundManager singleton = null;

    /// <summary>
    /// Acts only on the first AudioSource that GetComponent returns on this object, and stops it
    /// only if it loops.
    /// </summary>
    public void muteSound() {

        if (GetComponent<AudioSource>().loop)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    public void Play(Sounds soundEnum, bool loop = false) {
        if(mute==false){

        
        // Every Sounds value passed in needs an entry in soundDataList, because the lines below
        // read its clip and volume.
        var soundData = soundDataList.Find(x => x.soundEnum == soundEnum);
        // Any idle source is reused regardless of its soundEnum, and takes the new sound's soundEnum.
        var source = audioSources.Find(x => !x.source.isPlaying);
        if (source != null) {
            source.soundEnum = soundEnum;
            source.source.loop = loop;
            source.source.clip = soundData.audioClip;
            source.source.volume = soundData.volume;
            source.source.Play();
            
        }else {
            // With no idle source, a new AudioSource is added and the new entry, now last in the
            // list, is set up and started.
            audioSources.Add(new AudioSourceData(soundEnum, gameObject.AddComponent<AudioSource>()));
            
            audioSources[(audioSources.Count - 1)].source.loop = loop;
            audioSources[(audioSources.Count - 1)].source.clip = soundData.audioClip;
            audioSources[(audioSources.Count - 1)].source.volume = soundData.volume;
            audioSources[(audioSources.Count - 1)].source.Play();
            
            
        }
        }
    }

    /// <summary>
    /// A source is idle only after it stops, so ones started this frame survive; while mute is
    /// true, idle sources are kept instead.
    /// </summary>
    void Update() {
        if(mute==false){
        List<AudioSourceData> data = audioSources.FindAll(x => !x.source.isPlaying);
        data.ForEach(x => Destroy(x.source));
        data.ForEach(x => audioSources.Remove(x));
        }
    }

    void Awake() {
        if (singleton == null)
        {
            singleton = this;
        }
    }

    /// <summary>
    /// Stops every source whose last assigned value matches; the next unmuted Update then destroys
    /// them.
    /// </summary>
    public void Stop(Sounds soundEnum) {
        audioSources.FindAll(x => x.soundEnum == soundEnum).ForEach(x => x.source.Stop());
    }

    public void PlaySwipeSound(){
    }
}
