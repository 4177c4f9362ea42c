/*
 * Holds the playback settings for one audio track.
 */
using UnityEngine;

public class Track
{
    public int id;
    public AudioSource audioSource;
    public float trackVolume;
    public bool loop;
}
