// Stand-in for the DevExpress WinForms controls, which can't be had here: only what the program
// calls, built on the System.Windows.Forms controls. SVG images keep their bytes but aren't drawn.
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Center }
    public enum VertAlignment { Center }

    public class AppearanceObject
    {
        private readonly Control sahip;
        public AppearanceObject(Control sahip) { this.sahip = sahip; }
        /// <summary>
        /// The Use flags and text alignment are only stored and change nothing, and Font goes
        /// straight to the control whatever UseFont says; in DevExpress these flags decide whether
        /// the appearance's own font and alignment apply.
        /// </summary>
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Font Font { get => sahip.Font; set => sahip.Font = value; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        public SvgImage(Stream akis)
        {
            var bellek = new MemoryStream();
            akis.CopyTo(bellek);
            Bytes = bellek.ToArray();
        }
        public byte[] Bytes { get; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder, Simple }

    internal static class Kenarlik
    {
        public static BorderStyle Cevir(BorderStyles stil)
        {
            return stil == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        public RepositoryItemTextEdit(Control sahip) { Appearance = new AppearanceObject(sahip); }
        public AppearanceObject Appearance { get; }
        public bool AutoHeight { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { None }
    public enum ImageLocation { MiddleCenter }

    public class ImageUri
    {
        /// <summary>
        /// Only stored: no image is loaded from this URI, unlike DevExpress, which looks it up in
        /// its image gallery.
        /// </summary>
        public string Uri { get; set; }
    }

    public class ImageOptions
    {
        public ImageUri ImageUri { get; } = new ImageUri();
        public SvgImage SvgImage { get; set; }
        public ImageLocation Location { get; set; }
    }

    public class XtraUserControl : UserControl { }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public GroupControl() { AppearanceCaption = new AppearanceObject(this); }
        public AppearanceObject AppearanceCaption { get; }
        public ImageOptions CaptionImageOptions { get; } = new ImageOptions();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        public bool FireScrollEventOnMouseWheel { get; set; }
        public new BorderStyles BorderStyle { set => base.BorderStyle = Kenarlik.Cevir(value); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl() { Appearance = new AppearanceObject(this); AutoScroll = true; }
        public AppearanceObject Appearance { get; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }
        public RepositoryItemTextEdit Properties { get; }
    }

    public class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        public ImageOptions ImageOptions { get; } = new ImageOptions();
    }

    public class LabelControl : Label
    {
        public LabelControl() { Appearance = new AppearanceObject(this); }
        public AppearanceObject Appearance { get; }
        /// <summary>
        /// Stored but ignored here; the Label's own AutoSize decides its size, unlike DevExpress,
        /// where this mode sets it.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode { get; set; }
        public new BorderStyles BorderStyle { set => base.BorderStyle = Kenarlik.Cevir(value); }
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
