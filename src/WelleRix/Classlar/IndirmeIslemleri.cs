/*
 * Downloads YouTube streams and turns them into a finished video file or an mp3 file. Each public
 * method starts a background task that makes a work folder under Ayarlar.islemKonum, downloads
 * streams into it, and then runs FFmpeg through the two private helpers in a continuation. A
 * finished file replaces any file of the same name in Ayarlar.videoKonum or Ayarlar.mp3Konum.
 * Whatever the outcome, the work folder is deleted and menu_adi is removed from
 * MevcutIndırmeler.Aktifler, which frees that name.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using YoutubeExplode;
using System.IO;
using DevExpress.XtraEditors;
using WelleRix.Modeller;
using FFMpegCore;
using System.Windows.Forms;

namespace WelleRix.Classlar
{
    /// <summary>
    /// Runs each download on a background task, joins the result with FFmpeg in a work folder
    /// under Ayarlar.islemKonum named by menu_adi, which no other running download has, then moves
    /// it to the video or music folder.
    /// </summary>
    public class IndirmeIslemleri
    {
        /// <summary>
        /// Produces a video with sound at the stream's height. The video-only stream and the last
        /// entry of video_ayar.sesler are saved side by side, the audio is turned into an mp3, and
        /// FFmpeg then writes a copy of the video that carries that mp3 as its sound.
        /// </summary>
        public void video_indir(YoutubeExplode.Videos.Streams.VideoOnlyStreamInfo info,VideoAyarlari video_ayar,string menu_adi)
        {
            Task.Factory.StartNew(() =>
            {
                string dizin = Ayarlar.islemKonum + "\\" + menu_adi;
                Directory.CreateDirectory(dizin);
                var youtube = new YoutubeClient();
                // File names join video_adi and the height, e.g. "clip" at 720 gives
                // "clip_720.Mp4", so two qualities of one video get different names in the
                // video folder.
                youtube.Videos.Streams.DownloadAsync(info, dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".Mp4").AsTask().ContinueWith((islem) =>
                {
                    // An empty sesler list gives no stream, so the audio download fails and the
                    // failure is shown below like any other.
                    var ses = video_ayar.sesler.LastOrDefault();

                    // The audio file keeps the same base name with a .WebM extension, e.g.
                    // "clip_720.WebM", and ses_cikart reads it from there next.
                    youtube.Videos.Streams.DownloadAsync(ses, dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".WebM").AsTask().ContinueWith((islem2) =>
                    {
                        
                    }).ContinueWith((islem3) =>
                    {
                        // isleme holds the result of the last FFmpeg step, and any exception in
                        // those steps or in the later move sets it to false.
                        bool isleme;
                        try
                        {
                            isleme = ses_cikart(dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".WebM", dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".mp3");
                            isleme = ses_ekle(dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".Mp4", dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".mp3", dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + "_islenmis.Mp4");
                        }
                        catch
                        {
                            isleme = false;
                        }

                        if(isleme == true)
                        {
                            try
                            {
                                // File.Move does not overwrite, so an earlier file with the same
                                // name and height is deleted first. A new download of "clip" at
                                // 720 thus replaces clip_720.Mp4.
                                if (File.Exists(Ayarlar.videoKonum + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".Mp4"))
                                {
                                    File.Delete(Ayarlar.videoKonum + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".Mp4");
                                }
                                File.Move(dizin + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + "_islenmis.Mp4", Ayarlar.videoKonum + "\\" + video_ayar.video_adi + "_" + info.VideoResolution.Height.ToString() + ".Mp4");
                            }
                            catch
                            {
                                isleme = false;
                            }
                        }
                        if(isleme == false)
                        {
                            XtraMessageBox.Show("İndirme İşlemi Yapılırken Bir Sorun İle Karşılaşıldı", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        // This runs after success and failure alike. The recursive delete removes
                        // the .Mp4, .WebM and .mp3 files and any _islenmis.Mp4 left in the work
                        // folder.
                        Directory.Delete(dizin, true);
                        MevcutIndırmeler.Aktifler.Remove(menu_adi);
                    });
                });
            });
        }

        /// <summary>
        /// Same flow for sound only. The last audio stream is saved as .WebM and converted to an
        /// .mp3 in the work folder. It is then moved to Ayarlar.mp3Konum as video_adi.mp3, with no
        /// height in the name.
        /// </summary>
        public void muzik_indir(VideoAyarlari video_ayar, string menu_adi)
        {
            Task.Factory.StartNew(() =>
            {
                string dizin = Ayarlar.islemKonum + "\\" + menu_adi;
                Directory.CreateDirectory(dizin);
                var youtube = new YoutubeClient();
                var ses = video_ayar.sesler.LastOrDefault();
                youtube.Videos.Streams
                .DownloadAsync(ses, dizin + "\\"   + video_ayar.video_adi + ".WebM")
                .AsTask().ContinueWith((islem) =>
                {
                    bool isleme;
                    try
                    {
                        isleme = ses_cikart(dizin + "\\" + video_ayar.video_adi + ".WebM", dizin + "\\" + video_ayar.video_adi + ".mp3");
                    }
                    catch
                    {
                        isleme = false;
                    }
                    if(isleme == true)
                    {
                        try
                        {
                            // An existing video_adi.mp3 is deleted first because File.Move will
                            // not overwrite it.
                            if (File.Exists(Ayarlar.mp3Konum + "\\" + video_ayar.video_adi + ".mp3"))
                            {
                                File.Delete(Ayarlar.mp3Konum + "\\" + video_ayar.video_adi + ".mp3");
                            }
                            File.Move(dizin + "\\" + video_ayar.video_adi + ".mp3", Ayarlar.mp3Konum + "\\" + video_ayar.video_adi + ".mp3");
                        }
                        catch
                        {
                            isleme = false;
                        }
                    }
                    if(isleme == false)
                    {
                        XtraMessageBox.Show("İndirme İşlemi Yapılırken Bir Sorun İle Karşılaşıldı", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    // Cleanup runs after success and failure alike, so a later download with the
                    // same menu_adi starts in a fresh folder.
                    Directory.Delete(dizin, true);
                    MevcutIndırmeler.Aktifler.Remove(menu_adi);
                });
            });
        }

        /// <summary>
        /// Returns FFmpeg's success flag. A failure can also arrive as an exception, which both
        /// callers catch.
        /// </summary>
        private Boolean ses_cikart(string kaynak, string hedef)
        {
            return FFMpeg.ExtractAudio(kaynak, hedef);
        }

        /// <summary>
        /// Writes cikti as kaynak_video with its audio replaced by kaynak_ses. Passing false means
        /// the output is not cut at the shorter of the two inputs.
        /// </summary>
        private Boolean ses_ekle(string kaynak_video, string kaynak_ses, string cikti)
        {
            return FFMpeg.ReplaceAudio(kaynak_video, kaynak_ses, cikti, false);
        }
    }
}
