/*
 * Keeps one audio object alive across scene loads and gives it an AudioSource for each configured
 * Sound, so that other code can play or stop clips by name. Awake copies each entry's clip,
 * volume, pitch and loop onto a new source, so both arrays must be filled in before Awake runs.
 * Play and Stop search sounds before musics, so a name found in both resolves to the sounds entry.
 * The two intro coroutines play an intro clip and start its loop clip once the intro stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;
    public Sound[] musics;

    private void Awake()
    {
        // The tagged objects include this one, so a count above one means another copy already
        // exists and this copy is destroyed.
        if (GameObject.FindGameObjectsWithTag("AudioManager").Length > 1)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        foreach (Sound s in musics)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;
            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void TitleScreen()
    {
        StartCoroutine(StartTitleScreenMusic());
    }

    /// <summary>
    /// WaitWhile checks isPlaying once per frame, so the loop starts on the frame after the intro
    /// stops, whether it ended or was stopped through Stop.
    /// </summary>
    IEnumerator StartTitleScreenMusic()
    {
        // Jouer le premier AudioClip
        AudioSource source = Play("titleIntro");

        // Attendre que le premier AudioClip soit terminé
        yield return new WaitWhile(() => source.isPlaying);
        Play("titleLoop");
    }

    public void PurifierIntro()
    {
        StartCoroutine(Purifier());
    }

    IEnumerator Purifier()
    {
        // Jouer le premier AudioClip
        AudioSource source = Play("purifierIntro");

        // Attendre que le premier AudioClip soit terminé
        yield return new WaitWhile(() => source.isPlaying);
        Play("purifierLoop");
    }

    /// <summary>
    /// Returns the source so that callers such as the intro coroutines can watch it. If neither
    /// array holds the name, the method logs the name and returns null.
    /// </summary>
    public AudioSource Play(string name)
    {
        Sound s = Array.Find(sounds, (Sound sound) => sound.name == name);
        if (s == null) s = Array.Find(musics, (Sound sound) => sound.name == name);
        if (s == null)
        {
            Debug.Log(name + "not found");
            return null;
        }

        s.source.Play();
        return s.source;
    }
    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, (Sound sound) => sound.name == name);
        if (s == null) s = Array.Find(musics, (Sound sound) => sound.name == name);
        if (s == null)
        {
            Debug.Log(name + "not found");
            return;
        }

        s.source.Stop();
    }

    /// <summary>
    /// Stops only the music sources; sound effect sources keep playing.
    /// </summary>
    public void StopAllMusic()
    {
        foreach (Sound m in musics)
        {
            m.source.Stop();
        }
    }
}
