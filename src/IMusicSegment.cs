/*
 * One music segment: its AudioClip and length, loaded via AudioManager.
 */
using UnityEngine;

public interface IMusicSegment
{
    AudioClip Audio { get; }
    float Length { get; }
    void Load(AudioManager audioManager);
}
