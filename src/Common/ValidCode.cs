/*
 * Makes a verification code of random ASCII letters at construction and can render it as a PNG
 * with noise lines. The text is fixed once built, and each image call redraws it with new random
 * lines.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace DordaTia.CodeAssistant.Common
{
    /// <summary>
    /// 验证码：随机字符及其图片
    /// </summary>
    public class ValidCode
    {
        public enum CodeType
        {
            Alphas
        }

        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
        /// <summary>
        /// One Random is shared, and it is locked on each use because Random is not thread-safe.
        /// </summary>
        private static readonly Random random = new Random();

        public ValidCode(int length, CodeType type)
        {
            var code = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    // Each character is drawn uniformly from the 52 letters; a length of 0 gives
                    // an empty code.
                    code.Append(Letters[random.Next(Letters.Length)]);
                }
            }
            CheckCode = code.ToString();
        }

        public string CheckCode { get; }

        /// <summary>
        /// 生成验证码图片（PNG），加干扰线
        /// </summary>
        public Stream CreateCheckCodeImage()
        {
            var stream = new MemoryStream();
            // Width grows 18 pixels per character plus 10, so four characters give an 82 by 30
            // image.
            using (var image = new Bitmap(CheckCode.Length * 18 + 10, 30))
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                g.Clear(Color.White);
                lock (random)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        g.DrawLine(Pens.Silver, random.Next(image.Width), random.Next(image.Height), random.Next(image.Width), random.Next(image.Height));
                    }
                }
                g.DrawString(CheckCode, font, Brushes.DarkBlue, 4, 3);
                image.Save(stream, ImageFormat.Png);
            }
            // Rewound so the caller reads the PNG from its start; the caller owns and disposes the
            // stream.
            stream.Position = 0;
            return stream;
        }
    }
}
