// Stand-in for the DevExpress.Utils namespace.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public static implicit operator PointFloat(PointF point)
        {
            return new PointFloat(point.X, point.Y);
        }
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public class TextOptions
    {
        private HorzAlignment hAlignment;
        internal event EventHandler Changed;

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    /// <summary>Colours, font and text options; the control that owns it applies them on Changed.</summary>
    public class AppearanceObject
    {
        private Font font;
        private Color backColor;
        internal event EventHandler Changed;

        public AppearanceObject()
        {
            TextOptions = new TextOptions();
            TextOptions.Changed += (s, e) => Changed?.Invoke(this, e);
        }

        public TextOptions TextOptions { get; private set; }

        public Font Font
        {
            get { return font; }
            set { font = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); }
        }
    }

    public class SvgImageCollection
    {
        private readonly List<SvgImage> images = new List<SvgImage>();

        public int Count { get { return images.Count; } }

        public SvgImage this[int index] { get { return images[index]; } }

        public void Add(SvgImage image)
        {
            images.Add(image);
        }

        /// <summary>No SVG renderer here: the image comes back blank, in the size the SVG gives.</summary>
        public Image GetImage(int index)
        {
            return new Bitmap(images[index].Width, images[index].Height);
        }
    }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public enum ContextItemAlignment
    {
        TopNear,
        TopFar,
        BottomNear,
        BottomFar,
        Center
    }

    public enum ContextItemVisibility
    {
        Auto,
        Visible,
        Hidden
    }

    public class ContextItemClickEventArgs : EventArgs
    {
        public ContextItemClickEventArgs(ContextButton item, object dataItem)
        {
            Item = item;
            DataItem = dataItem;
        }

        public ContextButton Item { get; private set; }
        public object DataItem { get; private set; }
    }

    public delegate void ContextItemClickEventHandler(object sender, ContextItemClickEventArgs e);

    /// <summary>A button the owning control draws on its hot item.</summary>
    public class ContextButton
    {
        public ContextItemAlignment Alignment { get; set; }
        public Image Glyph { get; set; }
        public Image HoverGlyph { get; set; }
        public string Name { get; set; }
        public string ToolTip { get; set; }
        public ContextItemVisibility Visibility { get; set; }

        public event ContextItemClickEventHandler Click;

        internal void RaiseClick(object sender, object dataItem)
        {
            Click?.Invoke(sender, new ContextItemClickEventArgs(this, dataItem));
        }
    }

    public class ContextItemCollection : Collection<ContextButton>
    {
    }
}
