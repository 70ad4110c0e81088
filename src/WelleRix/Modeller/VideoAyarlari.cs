using System.Collections.Generic;
using YoutubeExplode.Videos.Streams;

namespace WelleRix.Modeller
{
    /// <summary>
    /// One video to download; the last entry in sesler is the audio stream that is used.
    /// </summary>
    public class VideoAyarlari
    {
        public string video_adi;
        public List<AudioOnlyStreamInfo> sesler;
    }
}
