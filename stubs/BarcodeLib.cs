// Stand-in for the BarcodeLib library, which no registry serves: only the members that src/ calls.
// The bars are drawn by ZXing.Net's BarcodeWriter.
using System.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.Rendering;

namespace BarcodeLib
{
    public enum TYPE
    {
        CODE128
    }

    public class Barcode
    {
        public Color BackColor = Color.White;
        public Color ForeColor = Color.Black;
        public bool IncludeLabel;
        public int Width = 300;
        public int Height = 150;

        /// <summary>
        /// data as a Code 128 barcode of this size and these colours, with the text under the bars
        /// when IncludeLabel is set.
        /// </summary>
        public Image Encode(TYPE type, string data)
        {
            BarcodeWriter writer = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Width = Width, Height = Height, PureBarcode = !IncludeLabel },
                Renderer = new BitmapRenderer { Background = BackColor, Foreground = ForeColor }
            };
            return writer.Write(data);
        }
    }
}
