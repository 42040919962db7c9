using System;

namespace JallaVo.Example
{
    /// <summary>
    /// One exchange as a caller makes it: the 0x30 answer, then a 0x31 status read. The dispenser
    /// is played by building its frame with Negotiate.WrapCmd.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            // 0x30 to channel 1 at position 2, frame number 3; Send adds 0xE0 to the channel.
            byte[] frame30 = protocol.Send(0x01, 0x02, "300", "1", "2", "3", "0", 0x03);
            Console.WriteLine("0x30 sent:     " + ConvertBCD.BinToStr(frame30));

            // The dispenser's fueling status: byte 1 the position, byte 2 0xE0 + channel.
            byte[] status = { 0x31, 0x01, 0x02, 0x01, 0x00, 0x00, 0x12, 0x34, 0x00, 0x01, 0xD2, 0x00, 0x64 };
            byte[] wire = Negotiate.WrapCmd(0x02, 0xE1, 0x03, status);
            Console.WriteLine("0x31 received: " + ConvertBCD.BinToStr(wire));

            string[] fields = protocol._31H_1(protocol.Recv(wire));
            Console.WriteLine("kind " + fields[0] + ", nozzle " + fields[1] + ", amount " + fields[3] + " " + fields[2]
                + ", volume " + fields[4] + ", price " + fields[5]);
        }
    }
}
