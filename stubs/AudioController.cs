// Stand-in for the audio controller plug-in: sound is a device, so nothing is heard; it records the
// music playing and the sounds played, for the example and tests to read.
using System.Collections.Generic;

public class AudioController
{
    public static string music;
    public static float musicStartTime;
    public static List<(string id, float delay)> played = new List<(string id, float delay)>();

    public static void PlayMusic(string audioID)
    {
        PlayMusic(audioID, 1f, 0f, 0f);
    }

    public static void PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        music = audioID;
        musicStartTime = startTime;
    }

    public static void StopMusic()
    {
        music = null;
    }

    public static void Play(string audioID)
    {
        Play(audioID, 1f, 0f, 0f);
    }

    public static void Play(string audioID, float volume, float delay, float startTime)
    {
        played.Add((audioID, delay));
    }
}
