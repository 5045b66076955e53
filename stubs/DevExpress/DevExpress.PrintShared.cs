// Stand-in for the DevExpress.Utils, DevExpress.Data.Filtering, DevExpress.XtraCharts, DevExpress.XtraTreeList, DevExpress.XtraPdfViewer and DevExpress.XtraRichEdit types the reports use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Charts.Native;
using DevExpress.Pdf;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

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
}

namespace DevExpress.Data.Filtering
{
    internal static class CriteriaOperator
    {
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
    }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType
    {
        Bar,
        Line,
        Pie,
        Gantt,
        SideBySideGantt
    }

    public class Legend
    {
        public DefaultBoolean Visibility { get; set; } = DefaultBoolean.Default;
    }

    public class SeriesPoint
    {
        public SeriesPoint(object argument, params double[] values)
        {
            Argument = argument;
            Values = values;
        }

        /// <summary>A range point, as a Gantt bar from the first date to the second.</summary>
        public SeriesPoint(object argument, params DateTime[] dateTimeValues)
        {
            Argument = argument;
            DateTimeValues = dateTimeValues;
            Values = dateTimeValues.Select(d => d.ToOADate()).ToArray();
        }

        public object Argument { get; set; }
        public double[] Values { get; set; }
        public DateTime[] DateTimeValues { get; }
        public string MatchingText { get; set; }
    }

    public class SeriesPointCollection : Collection<SeriesPoint>
    {
    }

    public class SeriesLabel
    {
        public string TextPattern { get; set; }
    }

    public class Series : ISeries
    {
        public Series(string name, ViewType view)
        {
            Name = name;
            View = view;
        }

        public string Name { get; set; }
        public ViewType View { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public SeriesLabel Label { get; } = new SeriesLabel();
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        public bool Visible { get; set; } = true;

        System.Collections.IList ISeries.ActualPoints
        {
            get { return Points; }
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        public void AddRange(Series[] series)
        {
            foreach (Series s in series)
                Add(s);
        }
    }

    public class ChartControl : Control, IChartContainer
    {
        private readonly Chart chart;

        public ChartControl()
        {
            chart = new Chart(Series, Legend);
        }

        public Legend Legend { get; } = new Legend();
        public SeriesCollection Series { get; } = new SeriesCollection();

        Chart IChartContainer.Chart
        {
            get { return chart; }
        }
    }
}

namespace DevExpress.XtraPdfViewer
{
    public class PdfViewer : Control
    {
        private byte[] document;
        private string documentPath;

        public bool ShowPrintStatusDialog { get; set; }

        public void LoadDocument(string path)
        {
            documentPath = path;
            document = File.ReadAllBytes(path);
        }

        public void LoadDocument(Stream stream)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            document = copy.ToArray();
        }

        public void Print(PdfPrinterSettings printerSettings)
        {
            printerSettings.Print(document, documentPath != null ? Path.GetFileNameWithoutExtension(documentPath) : "Document");
        }

        public void CloseDocument()
        {
            document = null;
            documentPath = null;
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        Rtf
    }

    /// <summary>Holds one document read from RTF; see API.Native.Document.</summary>
    public class RichEditDocumentServer
    {
        public API.Native.Document Document { get; } = new API.Native.Document();

        public string RtfText
        {
            set { Document.SetRtf(value); }
        }

        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            using (var reader = new StreamReader(stream, System.Text.Encoding.Default, true, 1024, true))
                Document.SetRtf(reader.ReadToEnd());
        }
    }
}
