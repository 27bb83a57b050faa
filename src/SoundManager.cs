/*
 * Plays music on one looping AudioSource and effects in turn over four more, all added to this
 * object in Awake. Mute sets every source together with the static bCachedMute, which starts from
 * the saved setting.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
    public static bool bCachedMute; // the "tkdnsem" setting

    public List<AudioClip> BGMList;
    public List<AudioClip> SFXList;

    public int CurrBGMID = -1;

    private AudioSource MyBGMSource;
    private List<AudioSource> MySfxSources;
    private int NextSfxSource;

    void Awake() {
        bCachedMute = SecurityPlayerPrefs.GetInt("tkdnsem", 0) == 1;

        MyBGMSource = gameObject.AddComponent<AudioSource>();
        MyBGMSource.loop = true;

        MySfxSources = new List<AudioSource>();
        // a few sources so sounds of different pitches can overlap
        for(int i=0; i<4; i++) {
            MySfxSources.Add(gameObject.AddComponent<AudioSource>());
        }

        // Mute has to run after the sources exist, since it sets each of them.
        Mute(bCachedMute);
    }

    // muted, the id is kept but nothing sounds
    public void PlayBGM(int id, float Volume) {
        CurrBGMID = id;
        MyBGMSource.clip = BGMList[id];
        MyBGMSource.volume = Volume;
        MyBGMSource.Play();
    }

    public void StopBGM() {
        // -1 means no music, the same as the initial CurrBGMID.
        CurrBGMID = -1;
        MyBGMSource.Stop();
    }

    // one-shot sounds: the fades are not used
    public void PlaySfx(int idx, float NewFadeIn, float NewFadeOut, float Pitch, float Volume) {
        AudioSource Source = MySfxSources[NextSfxSource];
        // Example: the fifth call wraps back to source 0. Setting pitch on a source that is still
        // playing an older sound changes that sound too.
        NextSfxSource = (NextSfxSource + 1) % MySfxSources.Count;
        Source.pitch = Pitch;
        Source.PlayOneShot(SFXList[idx], Volume);
    }

    public void Mute(bool bMute) {
        bCachedMute = bMute;
        MyBGMSource.mute = bMute;
        foreach(AudioSource Source in MySfxSources) {
            Source.mute = bMute;
        }
    }
}
