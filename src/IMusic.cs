/*
 * Music fetched segment by segment, loaded via AudioManager, exposing BeatTime.
 */
using UnityEngine;

public interface IMusic
{
    IMusicSegment GetNextSegment(bool end = false);
    void Load(AudioManager audioManager);
    float BeatTime { get; }
}
