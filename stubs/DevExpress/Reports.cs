// Stand-in for DevExpress.XtraReports.UI, DevExpress.XtraPrinting(.BarCode) and DevExpress.Utils.PointFloat:
// a report draws its bands' labels and QR codes (made by QRCoder) onto a bitmap; printing writes that page as a PNG
// into printed/<printer>/ beside the program, since printers are devices here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using QR = QRCoder;

namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public float X, Y;
        public PointFloat(float x, float y) { X = x; Y = y; }
    }
}

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Only None and All exist here, unlike DevExpress, whose BorderSide also has Left, Top, Right
    /// and Bottom as separate flags.
    /// </summary>
    public enum BorderSide { None, All = 15 }

    public enum TextAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

    public struct PaddingInfo
    {
        public int Left, Right, Top, Bottom;
        public float Dpi;
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
            Left = left; Right = right; Top = top; Bottom = bottom; Dpi = dpi;
        }
    }
}

namespace DevExpress.XtraPrinting.BarCode
{
    /// <summary>
    /// Only two modes exist here, while DevExpress also has Numeric; of these, only Byte changes
    /// how the text is encoded when drawn.
    /// </summary>
    public enum QRCodeCompactionMode { AlphaNumeric, Byte }

    public abstract class BarCodeGeneratorBase { }

    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
    }
}

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter }

    /// <summary>
    /// These flags are stored but never read. A control uses its own Font when one is set and the
    /// report Font otherwise, whereas DevExpress takes the parent's style when a Use flag is false.
    /// </summary>
    public class StylePriority
    {
        public bool UseBorders { get; set; }
        public bool UseBorderWidth { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextAlignment { get; set; }
        public bool UsePadding { get; set; }
    }

    public abstract class XRControl
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public float Dpi { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public PaddingInfo Padding { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();

        /// <summary>Draws into <paramref name="bounds"/> (pixels, padding removed); scale = pixels per report unit.</summary>
        internal abstract void Draw(Graphics g, RectangleF bounds, Font font, float scale);

        internal static StringFormat Format(TextAlignment alignment)
        {
            int i = (int)alignment;
            StringAlignment[] a = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
            return new StringFormat { Alignment = a[i % 3], LineAlignment = a[i / 3] };
        }
    }

    public class XRLabel : XRControl
    {
        /// <summary>No border is drawn: the labels that set Borders give them BorderWidth 0, the others no Borders.</summary>
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; }
        public TextAlignment TextAlignment { get; set; }

        internal override void Draw(Graphics g, RectangleF bounds, Font font, float scale)
        {
            using (StringFormat format = Format(TextAlignment))
                g.DrawString(Text ?? "", font, Brushes.Black, bounds, format);
        }
    }

    public class XRBarCode : XRControl
    {
        public TextAlignment Alignment { get; set; }
        public bool AutoModule { get; set; }
        public float Module { get; set; } = 2;
        public bool ShowText { get; set; } = true;
        public BarCodeGeneratorBase Symbology { get; set; }

        internal override void Draw(Graphics g, RectangleF bounds, Font font, float scale)
        {
            if (string.IsNullOrEmpty(Text))
                return;
            QRCodeGenerator symbology = Symbology as QRCodeGenerator;
            bool bytes = symbology != null && symbology.CompactionMode == QRCodeCompactionMode.Byte;
            using (QR.QRCodeData data = QR.QRCodeGenerator.GenerateQrCode(Text, QR.QRCodeGenerator.ECCLevel.M, bytes, false, QR.QRCodeGenerator.EciMode.Default, -1))
            {
                List<System.Collections.BitArray> matrix = data.ModuleMatrix;
                int count = matrix.Count;
                float textHeight = ShowText ? font.GetHeight(g) : 0;
                // Whole pixels per module keep the code sharp enough to be scanned.
                float module = AutoModule ? (float)Math.Floor(Math.Min(bounds.Width, bounds.Height - textHeight) / count) : (float)Math.Max(1, Math.Round(Module * scale));
                float size = module * count;
                int i = (int)Alignment;
                float x = (float)Math.Round(bounds.X + (bounds.Width - size) * (i % 3) / 2);
                float y = (float)Math.Round(bounds.Y + (bounds.Height - textHeight - size) * (i / 3) / 2);
                g.FillRectangle(Brushes.White, x, y, size, size);
                for (int row = 0; row < count; row++)
                    for (int col = 0; col < count; col++)
                        if (matrix[row][col])
                            g.FillRectangle(Brushes.Black, x + col * module, y + row * module, module, module);
                if (ShowText)
                    using (StringFormat format = Format(TextAlignment.TopCenter))
                        g.DrawString(Text, font, Brushes.Black, new RectangleF(x, y + size, size, textHeight), format);
            }
        }
    }

    public class XRControlCollection : List<XRControl> { }

    public abstract class Band : Component
    {
        public string Name { get; set; }
        public float Dpi { get; set; }
        public float HeightF { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public XRControlCollection Controls { get; } = new XRControlCollection();
    }

    public class DetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }

    public class BandCollection : List<Band> { }

    /// <summary>
    /// One page: the top margin band at the top, the other bands one below the other from the top
    /// margin on, the bottom margin band at the foot; all coordinates in report units of Dpi per inch.
    /// </summary>
    public class XtraReport : Component, ISupportInitialize
    {
        const float PixelsPerInch = 254;

        public BandCollection Bands { get; } = new BandCollection();
        public float Dpi { get; set; } = 100;
        public Font Font { get; set; } = new Font("Arial", 9.75F);
        public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        /// <summary>
        /// PaperKind does not size the page here; only PageWidth and PageHeight do, while
        /// DevExpress takes the size from the paper kind.
        /// </summary>
        public PaperKind PaperKind { get; set; }
        /// <summary>
        /// ReportUnit is only stored and the drawing scale comes from Dpi alone, whereas in
        /// DevExpress choosing a unit also sets Dpi (100 or 254).
        /// </summary>
        public ReportUnit ReportUnit { get; set; }
        public bool ShowPrintMarginsWarning { get; set; }
        public float SnapGridSize { get; set; }
        public string Version { get; set; }
        public event PrintEventHandler BeforePrint;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>Raises BeforePrint, then draws the page.</summary>
        Bitmap CreatePage()
        {
            BeforePrint?.Invoke(this, new PrintEventArgs());
            float scale = PixelsPerInch / Dpi;
            Bitmap page = new Bitmap((int)Math.Ceiling(PageWidth * scale), (int)Math.Ceiling(PageHeight * scale));
            page.SetResolution(PixelsPerInch, PixelsPerInch);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                float top = Margins.Top;
                // Each band is drawn once. DevExpress repeats the detail band for every record of
                // the data source and breaks onto further pages.
                foreach (Band band in Bands)
                {
                    float y = band is TopMarginBand ? 0 : band is BottomMarginBand ? PageHeight - Margins.Bottom : top;
                    if (!(band is TopMarginBand || band is BottomMarginBand))
                        top += band.HeightF;
                    foreach (XRControl c in band.Controls)
                    {
                        PaddingInfo p = c.Padding;
                        float padScale = p.Dpi > 0 ? PixelsPerInch / p.Dpi : scale;
                        RectangleF outer = new RectangleF((Margins.Left + c.LocationFloat.X) * scale, (y + c.LocationFloat.Y) * scale, c.SizeF.Width * scale, c.SizeF.Height * scale);
                        RectangleF bounds = RectangleF.FromLTRB(outer.Left + p.Left * padScale, outer.Top + p.Top * padScale, outer.Right - p.Right * padScale, outer.Bottom - p.Bottom * padScale);
                        Font f = c.Font ?? Font;
                        using (Font font = new Font(f.FontFamily, f.SizeInPoints * PixelsPerInch / 72, f.Style, GraphicsUnit.Pixel))
                            c.Draw(g, bounds, font, scale);
                    }
                }
            }
            return page;
        }

        /// <summary>Prints one page on the named printer: a new PNG in printed/&lt;printerName&gt;/ beside the program.</summary>
        public void Print(string printerName)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", printerName ?? "");
            Directory.CreateDirectory(folder);
            string stamp = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            string file = Path.Combine(folder, stamp + ".png");
            for (int n = 1; File.Exists(file); n++)
                file = Path.Combine(folder, stamp + "-" + n + ".png");
            using (Bitmap page = CreatePage())
                page.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        }
    }
}
