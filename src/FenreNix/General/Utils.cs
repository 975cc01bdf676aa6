/*
 * Small helpers that turn strings into hex text, decode bytes into text and centre a form on its
 * parent's screen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FenreNix.General
{
    public static class Utils
    {
        /// <summary>
        /// Writes each UTF-16 char as at least two uppercase hex digits after "0x". For example,
        /// "A" gives "0x41", while a char above 0xFF such as U+0100 adds four digits, "0100".
        /// </summary>
        public static string StringToHexOld(string str)
        {
            string strHEX = "0x", strTemp;
            foreach (char t in str)
            {
                int Tmp = t;
                strTemp = Tmp.ToString("X2");
                strHEX += strTemp;
            }
            return strHEX;
        }

        public static string StringToBinary(string str)
        {
            StringBuilder sb = new StringBuilder("0x");
            // Each char is widened to ulong and masked to its low byte, so every char adds exactly
            // two digits. For example, U+0141 becomes "41".
            foreach (ulong c in str)
                sb.AppendFormat("{0:X2}", c & 0xff);
            return sb.ToString();
        }

        public static string BinaryToString(byte[] bytes)
        {
            string strText = "";
            using (MemoryStream ms = new MemoryStream(bytes))
            using (BinaryReader br = new BinaryReader(ms))
            {
                var allBytes = br.ReadBytes(bytes.Length);
                // ASCII decoding turns every byte above 0x7F into '?'.
                strText = Encoding.ASCII.GetString(allBytes);
            }

            return strText;
        }

        public static void ReallyCenterToScreen(this Form form, Form parentForm)
        {
            // The working area excludes taskbars. Math.Max keeps the top-left corner on that
            // screen when the form is larger than the area. For example, a form 1200 wide on a
            // 1000-wide area starting at X 0 gets X 0, not -100.
            Rectangle screen = Screen.FromControl(parentForm).WorkingArea;
            form.Location = new System.Drawing.Point
            {
                X = Math.Max(screen.X, screen.X + ((screen.Width - form.Width) / 2)),
                Y = Math.Max(screen.Y, screen.Y + ((screen.Height - form.Height) / 2))
            };
        }


    }
}
