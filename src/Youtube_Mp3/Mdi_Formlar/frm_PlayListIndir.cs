/*
 * Shows a playlist-download screen: Enter in the link box or the search button fetches the
 * playlist with YoutubeExplode and fills scroll_sonuc with one row per video. Each row's button
 * starts an MP3 download of its video, keyed by the row name (the video id).
 * MevcutIndırmeler.Aktifler is shared state that holds the keys of active downloads and blocks
 * starting the same key twice.
 */
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using FFMpegCore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using WelleRix.Classlar;
using WelleRix.Modeller;
using YoutubeExplode;
using YoutubeExplode.Common;
using YoutubeExplode.Exceptions;
using YoutubeExplode.Playlists;
using YoutubeExplode.Videos;
using YoutubeExplode.Videos.ClosedCaptions;
using YoutubeExplode.Videos.Streams;

namespace Youtube_Mp3.Mdi_Formlar
{
    public class frm_PlayListIndir : XtraUserControl
    {
        #region Değişkenler

        private GroupControl kapsayici_grup;
        private PanelControl panel_sonuc;
        private XtraScrollableControl scroll_sonuc;
        private PanelControl panel_arama;
        private TextEdit arama_metni;
        private SimpleButton videolari_getir;
        private LabelControl arama_label;
        private IContainer components = null;
        
        #endregion

        public frm_PlayListIndir()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the playlist in arama_metni and lists one row per video, each with a button
        /// that downloads that video as MP3.
        /// </summary>
        private async void videolari_getir_Click(object sender, EventArgs e)
        {
            try
            {
                var videolar = await new YoutubeClient().Playlists.GetVideosAsync(arama_metni.Text);
                // Clearing happens only after the fetch succeeds, so a failed lookup leaves the
                // previous rows in place.
                scroll_sonuc.Controls.Clear();
                // Rows docked to the top stack upwards, so the first video is added last.
                foreach (var video in videolar.Reverse())
                    scroll_sonuc.Controls.Add(satir_olustur(video));
            }
            catch
            {
                // Any exception, including an unparsable link, ends here.
                XtraMessageBox.Show("Oynatma Listesi Getirilirken Bir Sorun İle Karşılaşıldı", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private PanelControl satir_olustur(PlaylistVideo video)
        {
            // The name is the video id, so two rows for the same video share one download key.
            var satir = new PanelControl { Name = video.Id, Dock = DockStyle.Top, Height = 40 };
            var indir = new SimpleButton { Text = "MP3 İndir", Dock = DockStyle.Right, Width = 100 };
            // The lambda captures the row and reads its Name only when clicked.
            indir.Click += (s, a) => muzik_indir_Click(video, satir.Name);
            // The button is added after the label, so it is docked first and takes the right 100
            // pixels; the label then fills the rest.
            satir.Controls.Add(new LabelControl { Text = video.Title, Dock = DockStyle.Fill });
            satir.Controls.Add(indir);
            return satir;
        }

        /// <summary>
        /// A name already in MevcutIndırmeler.Aktifler is not started again.
        /// </summary>
        private async void muzik_indir_Click(PlaylistVideo video, string menu_adi)
        {
            // The check and the add both run before the first await, so a second click during the
            // manifest fetch returns here.
            if (MevcutIndırmeler.Aktifler.Contains(menu_adi))
                return;
            MevcutIndırmeler.Aktifler.Add(menu_adi);
            try
            {
                var akislar = await new YoutubeClient().Videos.Streams.GetManifestAsync(video.Id);
                // The audio-only streams are passed lowest bitrate first, and the list can be
                // empty.
                new IndirmeIslemleri().muzik_indir(new VideoAyarlari
                {
                    video_adi = video.Title,
                    sesler = akislar.GetAudioOnlyStreams().OrderBy(s => s.Bitrate).ToList()
                }, menu_adi);
            }
            catch
            {
                // The key is released only on failure here, so the user can retry that row.
                MevcutIndırmeler.Aktifler.Remove(menu_adi);
                XtraMessageBox.Show("İndirme İşlemi Yapılırken Bir Sorun İle Karşılaşıldı", "Hata", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void arama_metni_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter reuses the button's click handler.
            if (e.KeyCode == Keys.Enter)
                videolari_getir.PerformClick();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rows built by satir_olustur go into scroll_sonuc.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frm_PlayListIndir));
            kapsayici_grup = new GroupControl();
            panel_sonuc = new PanelControl();
            scroll_sonuc = new XtraScrollableControl();
            panel_arama = new PanelControl();
            arama_metni = new TextEdit();
            videolari_getir = new SimpleButton();
            arama_label = new LabelControl();
            ((ISupportInitialize)(kapsayici_grup)).BeginInit();
            kapsayici_grup.SuspendLayout();
            ((ISupportInitialize)(panel_sonuc)).BeginInit();
            panel_sonuc.SuspendLayout();
            ((ISupportInitialize)(panel_arama)).BeginInit();
            panel_arama.SuspendLayout();
            ((ISupportInitialize)(arama_metni.Properties)).BeginInit();
            SuspendLayout();
            // 
            // kapsayici_grup
            // 
            kapsayici_grup.AppearanceCaption.Font = new Font("Tahoma", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            kapsayici_grup.AppearanceCaption.Options.UseFont = true;
            kapsayici_grup.CaptionImageOptions.ImageUri.Uri = "Find";
            kapsayici_grup.CaptionImageOptions.SvgImage = ((SvgImage)(resources.GetObject("kapsayici_grup.CaptionImageOptions.SvgImage")));
            kapsayici_grup.Controls.Add(panel_sonuc);
            kapsayici_grup.Controls.Add(panel_arama);
            kapsayici_grup.Dock = DockStyle.Fill;
            kapsayici_grup.Location = new Point(0, 0);
            kapsayici_grup.Name = "kapsayici_grup";
            kapsayici_grup.Padding = new Padding(15);
            kapsayici_grup.Size = new Size(1036, 547);
            kapsayici_grup.TabIndex = 1;
            kapsayici_grup.Text = "Oynatma Listesi İndir";
            // 
            // panel_sonuc
            // 
            panel_sonuc.BorderStyle = BorderStyles.NoBorder;
            panel_sonuc.Controls.Add(scroll_sonuc);
            panel_sonuc.Dock = DockStyle.Fill;
            panel_sonuc.FireScrollEventOnMouseWheel = true;
            panel_sonuc.Location = new Point(17, 102);
            panel_sonuc.Name = "panel_sonuc";
            panel_sonuc.Size = new Size(1002, 428);
            panel_sonuc.TabIndex = 7;
            // 
            // scroll_sonuc
            // 
            scroll_sonuc.Appearance.Options.UseBorderColor = true;
            scroll_sonuc.Dock = DockStyle.Fill;
            scroll_sonuc.Location = new Point(0, 0);
            scroll_sonuc.Name = "scroll_sonuc";
            scroll_sonuc.Padding = new Padding(5);
            scroll_sonuc.Size = new Size(1002, 428);
            scroll_sonuc.TabIndex = 0;
            // 
            // panel_arama
            // 
            panel_arama.Appearance.Options.UseTextOptions = true;
            panel_arama.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            panel_arama.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            panel_arama.BorderStyle = BorderStyles.NoBorder;
            panel_arama.Controls.Add(arama_metni);
            panel_arama.Controls.Add(videolari_getir);
            panel_arama.Controls.Add(arama_label);
            panel_arama.Dock = DockStyle.Top;
            panel_arama.Location = new Point(17, 48);
            panel_arama.Name = "panel_arama";
            panel_arama.Padding = new Padding(5);
            panel_arama.Size = new Size(1002, 54);
            panel_arama.TabIndex = 6;
            // 
            // arama_metni
            // 
            arama_metni.Dock = DockStyle.Fill;
            arama_metni.Location = new Point(161, 5);
            arama_metni.Name = "arama_metni";
            arama_metni.Properties.Appearance.Font = new Font("Tahoma", 18F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            arama_metni.Properties.Appearance.Options.UseFont = true;
            arama_metni.Properties.Appearance.Options.UseTextOptions = true;
            arama_metni.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            arama_metni.Properties.AutoHeight = false;
            arama_metni.Size = new Size(770, 44);
            arama_metni.TabIndex = 4;
            arama_metni.KeyDown += new KeyEventHandler(arama_metni_KeyDown);
            // 
            // videolari_getir
            // 
            videolari_getir.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(162)));
            videolari_getir.Appearance.Options.UseFont = true;
            videolari_getir.Appearance.Options.UseTextOptions = true;
            videolari_getir.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            videolari_getir.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            videolari_getir.Dock = DockStyle.Right;
            videolari_getir.ImageOptions.Location = ImageLocation.MiddleCenter;
            videolari_getir.ImageOptions.SvgImage = ((SvgImage)(resources.GetObject("videolari_getir.ImageOptions.SvgImage")));
            videolari_getir.Location = new Point(931, 5);
            videolari_getir.Name = "videolari_getir";
            videolari_getir.Size = new Size(66, 44);
            videolari_getir.TabIndex = 3;
            videolari_getir.Click += new EventHandler(videolari_getir_Click);
            // 
            // arama_label
            // 
            arama_label.Appearance.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            arama_label.Appearance.Options.UseFont = true;
            arama_label.Appearance.Options.UseTextOptions = true;
            arama_label.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            arama_label.AutoSizeMode = LabelAutoSizeMode.None;
            arama_label.BorderStyle = BorderStyles.Simple;
            arama_label.Dock = DockStyle.Left;
            arama_label.Location = new Point(5, 5);
            arama_label.Name = "arama_label";
            arama_label.Padding = new Padding(10);
            arama_label.Size = new Size(156, 44);
            arama_label.TabIndex = 1;
            arama_label.Text = "Oynatma Listesi Linki :";
            // 
            // frm_PlayListIndir
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(kapsayici_grup);
            Name = "frm_PlayListIndir";
            Size = new Size(1036, 547);
            ((ISupportInitialize)(kapsayici_grup)).EndInit();
            kapsayici_grup.ResumeLayout(false);
            ((ISupportInitialize)(panel_sonuc)).EndInit();
            panel_sonuc.ResumeLayout(false);
            ((ISupportInitialize)(panel_arama)).EndInit();
            panel_arama.ResumeLayout(false);
            ((ISupportInitialize)(arama_metni.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
