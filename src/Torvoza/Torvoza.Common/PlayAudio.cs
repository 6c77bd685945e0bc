/*
 * Maps each AudioType to a Windows system sound: AUDIO_ERROR plays Hand, and any other value plays
 * Exclamation.
 */
using System.Media;

namespace Torvoza.Common
{
    public enum AudioType
    {
        AUDIO_WARN,
        AUDIO_ERROR
    }

    /// <summary>
    /// 扫描提示音：播放系统声音
    /// </summary>
    public static class PlayAudio
    {
        public static void Play(AudioType audioType)
        {
            (audioType == AudioType.AUDIO_ERROR ? SystemSounds.Hand : SystemSounds.Exclamation).Play();
        }
    }
}
