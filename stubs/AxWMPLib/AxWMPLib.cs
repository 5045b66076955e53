// Stand-in for AxWMPLib, the Windows Media Player ActiveX control.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AxWMPLib
{
    /// <summary>No media player here: shows the name and size of the file set in URL.</summary>
    public class AxWindowsMediaPlayer : Control
    {
        private string url;

        public AxWindowsMediaPlayer()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
        }

        public string URL
        {
            get { return url; }
            set { url = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(url)) return;
            string text = File.Exists(url) ? string.Format("{0}\n{1} byte", Path.GetFileName(url), new FileInfo(url).Length) : url;
            e.Graphics.DrawString(text, Font, Brushes.White, 10, 10);
        }
    }
}
