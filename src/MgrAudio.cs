using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the game's clips by name. Each clip gets a source of its own, so it restarts from its
/// beginning and can be stopped by name; MultPlay plays one-shots that may overlap.
/// </summary>
public class MgrAudio : MonoBehaviour
{
    Dictionary<string, AudioSource> m_Sources = new Dictionary<string, AudioSource>();
    AudioSource m_MultSource;

    public void Play(string name, bool loop = false, float volume = 1f, float pitch = 1f)
    {
        AudioSource source;
        if (!m_Sources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Audio/" + name);
            m_Sources[name] = source;
        }
        source.loop = loop;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void Stop(string name)
    {
        AudioSource source;
        if (m_Sources.TryGetValue(name, out source))
        {
            source.Stop();
        }
    }

    public void StopAll()
    {
        foreach (AudioSource source in m_Sources.Values)
        {
            source.Stop();
        }
    }

    public void MultPlay(string name, float volume, float pitch)
    {
        if (m_MultSource == null)
        {
            m_MultSource = gameObject.AddComponent<AudioSource>();
        }
        m_MultSource.pitch = pitch;
        m_MultSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + name), volume);
    }
}
