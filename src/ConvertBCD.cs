using System;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace JallaVo
{
    /// <summary>
    /// 数据转换：BCD、十六进制、十进制文本与GB2312之间的互转
    /// </summary>
    public class ConvertBCD
    {
        static ConvertBCD()
        {
            // gb2312 is not built into .NET; the code-page provider supplies it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Packs the text two characters to a byte, each character read as a hex digit, so
        /// decimal digits give BCD. With len above 0 the text is left-padded with '0' to len
        /// bytes; with len 0 an odd count gets one leading '0'.
        /// </summary>
        public static byte[] ConvertFrom(string str, int len)
        {
            if (len > 0)
            {
                str = str.PadLeft(len * 2, '0');
            }
            else if (str.Length % 2 != 0)
            {
                str = "0" + str;
            }
            byte[] b = new byte[str.Length / 2];
            for (int i = 0; i < b.Length; i++)
            {
                b[i] = Convert.ToByte(str.Substring(2 * i, 2), 16);
            }
            return b;
        }

        /// <summary>
        /// BCD to text: two digits a byte, high nibble first, leading zeros kept.
        /// </summary>
        public static string ConvertTo(byte[] b)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte x in b)
            {
                sb.Append(x >> 4).Append(x & 0x0F);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decimal text to an unsigned big-endian number of len bytes, e.g. "300",2 gives 01 2C.
        /// </summary>
        public static byte[] StrToHex(string str, int len)
        {
            ulong v = Convert.ToUInt64(str);
            byte[] b = new byte[len];
            for (int i = len - 1; i >= 0; i--)
            {
                b[i] = (byte)v;
                v >>= 8;
            }
            return b;
        }

        /// <summary>
        /// The byte's value in decimal, without padding.
        /// </summary>
        public static string ConverHexToStr(byte b)
        {
            return b.ToString();
        }

        /// <summary>
        /// The bytes as one unsigned big-endian number in decimal; any length, no overflow.
        /// </summary>
        public static string ConverHexByteToStr(byte[] b)
        {
            return new BigInteger(b, true, true).ToString();
        }

        /// <summary>
        /// Hex text, two upper-case digits a byte, no separator.
        /// </summary>
        public static string BinToStr(byte[] b)
        {
            return Convert.ToHexString(b);
        }

        /// <summary>
        /// Puts a '.' before the last n digits, zero-padded so one digit stands before it;
        /// n = 0 returns the text unchanged. "5",2 gives "0.05".
        /// </summary>
        public static string _substr(string str, int n)
        {
            if (n == 0)
            {
                return str;
            }
            str = str.PadLeft(n + 1, '0');
            return str.Insert(str.Length - n, ".");
        }

        /// <summary>
        /// An amount with up to two decimals as whole hundredths: "7.50" gives "750".
        /// </summary>
        public static string DigitalDn(string str)
        {
            return (decimal.Parse(str, CultureInfo.InvariantCulture) * 100).ToString("0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first len characters of str in the named encoding.
        /// </summary>
        public static byte[] GBToHex(string str, string encoding, int len)
        {
            return Encoding.GetEncoding(encoding).GetBytes(str.Substring(0, len));
        }

        /// <summary>
        /// The bytes decoded in the named encoding.
        /// </summary>
        public static string HexToGB(byte[] b, string encoding)
        {
            return Encoding.GetEncoding(encoding).GetString(b);
        }
    }
}
