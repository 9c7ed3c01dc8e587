/*
 * Wraps AudioController playback behind a lazily created singleton that checks MyGameManager's
 * switches first. PlayBgm starts the menu or game track by name only while music is on, PlaySound
 * plays a named effect, optionally delayed, only while sound is on, and StopBgm stops music
 * whatever the switches say.
 */
using UnityEngine;

public class MySoundManager
{

    public const string winSoundStr = "";
    public const string loseSoundStr = "";
    public const string hitSoundStr = "";
    public const string fanYe = "fanYe";
    private string mainmenuBgmStr = "mainmenuBgm";
    private string gameBgmStr = "gameBgm";

    private MySoundManager()
    {

    }

    private static MySoundManager single = null;

    public static MySoundManager GetInstance()
    {
        if (single == null)
        {
            single = new MySoundManager();
        }
        return single;
    }
    public enum BgmType
    {
        MainmenuBgm,
        GameBgm,
    }

    public void PlayBgm(BgmType type)
    {
        if (MyGameManager.GetInstance().IsBgmOn)
        {
            switch (type)
            {
                case BgmType.MainmenuBgm:
                    AudioController.PlayMusic(mainmenuBgmStr);

                    break;
                case BgmType.GameBgm:
                    AudioController.PlayMusic(gameBgmStr);

                    break;
            }
        }
    }
    /// <summary>
    /// audioTime is passed on only for the menu track; the game track starts exactly as in the
    /// one-argument overload.
    /// </summary>
    public void PlayBgm(BgmType type, float audioTime)
    {
        if (MyGameManager.GetInstance().IsBgmOn)
        {
            switch (type)
            {
                case BgmType.MainmenuBgm:
                    AudioController.PlayMusic(mainmenuBgmStr, 1f, 0,audioTime);
                    break;
                case BgmType.GameBgm:
                    AudioController.PlayMusic(gameBgmStr);
                    break;
            }
        }
    }

    public void StopBgm()
    {
        AudioController.StopMusic();
    }

    public void PlaySound(string soundId)
    {
        if (MyGameManager.GetInstance().IsSoundOn)
        {
            AudioController.Play(soundId);
        }
    }

    /// <summary>
    /// dalayTime is forwarded as the delay argument, with volume fixed at 1.
    /// </summary>
    public void PlaySound(string soundId, float dalayTime)
    {
        if (MyGameManager.GetInstance().IsSoundOn)
        {
            AudioController.Play(soundId,1,dalayTime,0);
        }
    }
}
