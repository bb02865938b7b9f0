// Stand-in for ThoughtWorks.QRCode (not served by the registry): QRCodeEncoder hands the encoding to the served QRCoder package.
using System.Drawing;
using System.IO;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        /// <summary>
        /// This stub ignores the encode mode and lets QRCoder choose the data mode from the text,
        /// whereas the ThoughtWorks encoder encodes in the mode set here.
        /// </summary>
        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;
        public int QRCodeScale { get; set; } = 4;
        // 0 lets the encoder take the smallest version the text fits in
        public int QRCodeVersion { get; set; } = 7;
        public Color QRCodeBackgroundColor { get; set; } = Color.White;
        public Color QRCodeForegroundColor { get; set; } = Color.Black;

        public Bitmap Encode(string content)
        {
            QRCodeGenerator.ECCLevel ecc = QRCodeErrorCorrect == ERROR_CORRECTION.L ? QRCodeGenerator.ECCLevel.L
                : QRCodeErrorCorrect == ERROR_CORRECTION.Q ? QRCodeGenerator.ECCLevel.Q
                : QRCodeErrorCorrect == ERROR_CORRECTION.H ? QRCodeGenerator.ECCLevel.H : QRCodeGenerator.ECCLevel.M;
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, ecc, false, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                byte[] dark = { QRCodeForegroundColor.R, QRCodeForegroundColor.G, QRCodeForegroundColor.B, 255 };
                byte[] light = { QRCodeBackgroundColor.R, QRCodeBackgroundColor.G, QRCodeBackgroundColor.B, 255 };
                byte[] png = new PngByteQRCode(data).GetGraphic(QRCodeScale, dark, light, false);
                using (var ms = new MemoryStream(png))
                    return new Bitmap(ms);
            }
        }
    }
}

namespace ThoughtWorks.QRCode.Codec.Data
{
}
