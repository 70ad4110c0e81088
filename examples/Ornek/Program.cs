/*
 * Takes a video link and a folder from the command line, stores three subfolders of that folder as
 * the settings, and reads the video's title and stream manifest with YoutubeExplode. It starts the
 * video and the MP3 download under two names in MevcutIndırmeler.Aktifler, polls until the list is
 * empty, then prints every file under the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using WelleRix.Classlar;
using WelleRix.Modeller;
using YoutubeExplode;
using YoutubeExplode.Videos.Streams;

namespace Ornek
{
    /// <summary>
    /// Downloads one video as MP4 and as MP3 with WelleRix: Ornek.exe &lt;video link&gt; &lt;folder&gt;
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string klasor = args[1];
            new RegeditIslemleri().ayarGuncelle(klasor + "\\Videolarım", klasor + "\\Müziklerim", klasor + "\\İşlemler");
            Console.WriteLine("ayarKontrol: " + RegeditIslemleri.ayarKontrol());

            var youtube = new YoutubeClient();
            var video = youtube.Videos.GetAsync(args[0]).AsTask().Result;
            var akislar = youtube.Videos.Streams.GetManifestAsync(video.Id).AsTask().Result;
            // The streams are sorted by ascending bitrate because the last entry of sesler is the
            // one used, so the download gets the highest-bitrate audio.
            var video_ayar = new VideoAyarlari
            {
                video_adi = video.Title,
                sesler = akislar.GetAudioOnlyStreams().OrderBy(s => s.Bitrate).ToList()
            };

            // Both names go in before either download starts, so the loop below cannot find the
            // list empty too early.
            MevcutIndırmeler.Aktifler.Add("video");
            MevcutIndırmeler.Aktifler.Add("muzik");
            var indirme = new IndirmeIslemleri();
            // Sorting by quality and taking the last picks the best video-only stream.
            indirme.video_indir(akislar.GetVideoOnlyStreams().OrderBy(s => s.VideoQuality).Last(), video_ayar, "video");
            indirme.muzik_indir(video_ayar, "muzik");
            while (MevcutIndırmeler.Aktifler.Count > 0)
                Thread.Sleep(200);

            foreach (var dosya in Directory.GetFiles(klasor, "*", SearchOption.AllDirectories))
                Console.WriteLine(dosya);
        }
    }
}
