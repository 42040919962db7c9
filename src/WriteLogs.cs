/*
 * Appends timestamped lines to a per-day log file at the root of the C: drive. Each of the four
 * static overloads builds one line from a message plus an optional payload (byte array, single
 * byte or string array), opens the file in append mode with the system default encoding, writes
 * the line and closes it. Calls share no state.
 */
using System;
using System.IO;
using System.Text;

namespace JallaVo
{
    public class WriteLogs
    {
        /// <summary>
        /// 写日志到文件
        /// </summary>
        /// <param name="txt"></param>
        public static void WriteTxt(string txt)//写日志到文件 
        {
            // The name is the local date as yyyy-MM-dd followed by ErrorMsg.log, so a new file
            // starts each calendar day.
            string filePath = "c:\\" + string.Format("{0:yyyy-MM-dd}ErrorMsg.log", DateTime.Today);
           
            // With append set to true, a missing file is created; an existing one is added to at
            // its end.
            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.Default))
            {
                sw.WriteLine(DateTime.Now + " " + @txt);
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// 写日志到文件
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Text">传入Byte数据转成16进制数据存</param>
        public static void WriteTxt(string txt, byte[] Text)//写日志到文件 
        {
            string filePath = "c:\\" + string.Format("{0:yyyy-MM-dd}ErrorMsg.log", DateTime.Today);

            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.Default))
            {
                // The payload text is whatever ConvertBCD.BinToStr returns for the array.
                sw.WriteLine(DateTime.Now + " " + @txt +"接收"+ ConvertBCD.BinToStr(Text));
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// 写日志到文件
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Text">传入Byte数据转成16进制数据存</param>
        public static void WriteTxt(string txt, byte Text)//写日志到文件 
        {
            // Wraps the byte in a one-element array so it takes the same BinToStr path as the
            // array overload.
            byte[] Data = new byte[1];
            Data[0] = Text;
            string filePath = "c:\\" + string.Format("{0:yyyy-MM-dd}ErrorMsg.log", DateTime.Today);

            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.Default))
            {
                sw.WriteLine(DateTime.Now + " " + @txt + "接收" + ConvertBCD.BinToStr(Data));
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }

        /// <summary>
        /// 写日志到文件
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="Text">传入字符串数组拼接后存</param>
        public static void WriteTxt(string txt, string[] Text)//写日志到文件 
        {
            txt = txt + "接收";
            // Parts are joined with no separator: "A" with {"x","y"} gives "A接收xy"; an empty array
            // leaves just the marker; a null array throws here.
            foreach (string s in Text)
            {
                txt += s;
            }

            string filePath = "c:\\" + string.Format("{0:yyyy-MM-dd}ErrorMsg.log", DateTime.Today);

            using (StreamWriter sw = new StreamWriter(filePath, true, Encoding.Default))
            {
                sw.WriteLine(DateTime.Now + " " + @txt);
                sw.Flush();
                sw.Close();
                sw.Dispose();
            }
        }
    }
}
