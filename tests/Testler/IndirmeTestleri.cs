/*
 * Starts video_indir and muzik_indir together on one sample video after naming both in Aktifler,
 * then waits until the list is empty. FFProbe then checks that the MP4 has a 240-pixel video
 * stream and an audio stream, and that the MP3 has an mp3 audio stream and no video. It also
 * checks that the work folder is left empty.
 */
using System.IO;
using System.Linq;
using FFMpegCore;
using WelleRix.Classlar;
using WelleRix.Modeller;
using Xunit;
using YoutubeExplode;
using YoutubeExplode.Videos.Streams;

namespace Testler
{
    /// <summary>
    /// Needs the YouTube stand-in with its sample media and the ffmpeg wrappers first on PATH.
    /// </summary>
    public class IndirmeTestleri : KayitTemizleyen
    {
        [Fact]
        public void video_indir_ve_muzik_indir_ayni_videoyu_birlikte_indirir()
        {
            Yardimci.klasorleri_ayarla();
            var akislar = new YoutubeClient().Videos.Streams.GetManifestAsync("ornekVideo1").AsTask().Result;
            var video_ayar = new VideoAyarlari { video_adi = "Güzel Şarkı", sesler = akislar.GetAudioOnlyStreams().ToList() };
            MevcutIndırmeler.Aktifler.AddRange(new[] { "video", "muzik" });

            var indirme = new IndirmeIslemleri();
            // Single throws unless the sample manifest has exactly one video-only stream.
            indirme.video_indir(akislar.GetVideoOnlyStreams().Single(), video_ayar, "video");
            indirme.muzik_indir(video_ayar, "muzik");
            Yardimci.bekle(() => MevcutIndırmeler.Aktifler.Count == 0);

            Assert.Empty(Directory.GetFileSystemEntries(Ayarlar.islemKonum));
            var video = FFProbe.Analyse(Ayarlar.videoKonum + "\\Güzel Şarkı_240.Mp4");
            Assert.Equal(240, video.PrimaryVideoStream.Height);
            Assert.NotNull(video.PrimaryAudioStream);
            var muzik = FFProbe.Analyse(Ayarlar.mp3Konum + "\\Güzel Şarkı.mp3");
            Assert.Equal("mp3", muzik.PrimaryAudioStream.CodecName);
            Assert.Null(muzik.PrimaryVideoStream);
        }
    }
}
