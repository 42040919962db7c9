using System;
using System.Globalization;
using System.IO;
using Xunit;

// WriteLogs opens the day's log for each line, so tests that log must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JallaVo.Tests
{
    /// <summary>
    /// One test group a job of the README's table, through the public calls as a caller joins them.
    /// </summary>
    public class JobTests
    {
        // A frame as the dispenser at position 2 sends it on channel 1, unwrapped by protocol.Recv.
        private static byte[] FromTank(byte[] payload)
        {
            // The address bytes go out as 02 E1. Replies built by protocol carry them swapped (E1
            // 02) and keep 0x05.
            return protocol.Recv(Negotiate.WrapCmd(0x02, 0xE1, 0x05, payload));
        }

        /// <summary>
        /// Spaces only group fields for reading. An odd digit count makes Convert.FromHexString
        /// throw.
        /// </summary>
        private static byte[] Hex(string hex)
        {
            return Convert.FromHexString(hex.Replace(" ", ""));
        }

        // The payload of a frame that protocol.Recv returned: between the header and the CRC.
        private static byte[] Payload(byte[] frame)
        {
            return frame[6..^2];
        }

        // Job 1
        [Fact]
        public void Job01_WrapThenRecv_GivesTheFrameBack_AndABadFrameGivesNull()
        {
            // Values 0 to 122 hold no 0xFA, so nothing is doubled and the length field is BCD 01
            // 23 for 123 bytes.
            byte[] payload = new byte[123];
            for (int i = 0; i < payload.Length; i++)
            {
                payload[i] = (byte)i;
            }
            byte[] wire = Negotiate.WrapCmd(0x02, 0xE1, 0x05, payload);
            Assert.Equal(Hex("FA 02 E1 05 01 23"), wire[..6]);
            Assert.Equal(wire, protocol.Recv(wire));

            byte[] changed = (byte[])wire.Clone();
            // Byte 10 lies inside the payload, so the CRC no longer matches.
            changed[10] ^= 0x01;
            Assert.Null(protocol.Recv(changed));
            // Cutting the two CRC bytes and one payload byte also gives null.
            Assert.Null(protocol.Recv(wire[..^3]));
            byte[] noStart = (byte[])wire.Clone();
            noStart[0] = 0x00;
            // ParsarData needs 0xFA as the first byte.
            Assert.Null(Negotiate.ParsarData(noStart));
        }

        [Fact]
        public void Job01_FaInPayloadOrCrc_IsDoubledOnTheWireAndSingleAfterRecv()
        {
            byte[] wire = Negotiate.WrapCmd(0x02, 0xE1, 0x05, Hex("38 FA 01"));
            Assert.Equal(Hex("38 FA FA 01"), wire[6..10]);
            Assert.Equal(Hex("38 FA 01"), Payload(protocol.Recv(wire)));

            // 38 C6 has the CRC D6 FA.
            wire = Negotiate.WrapCmd(0x02, 0xE1, 0x05, Hex("38 C6"));
            // The length 00 02 counts only the unescaped payload. The CRC's FA is still doubled on
            // the wire.
            Assert.Equal(Hex("FA 02 E1 05 00 02 38 C6 D6 FA FA"), wire);
            Assert.Equal(Hex("FA 02 E1 05 00 02 38 C6 D6 FA"), protocol.Recv(wire));
        }

        // Job 2
        [Fact]
        public void Job02_Send_AndStructure_CarryTheClockAndVersions()
        {
            // Channel 0x01 shows as E1 and frame byte 0x03 is kept. The length 00 17 is BCD for
            // 17, the size of the struct.
            byte[] frame = protocol.Recv(protocol.Send(0x01, 0x02, "300", "1", "2", "3", "0", 0x03));
            Assert.Equal(Hex("FA E1 02 03 00 17 30"), frame[..7]);
            byte[] payload = Payload(frame);
            // "300" becomes 01 2C, then 00 00, versions 1 2 3, then 00 00.
            Assert.Equal(Hex("01 2C 00 00 01 02 03 00 00"), payload[8..]);
            DateTime sent = DateTime.ParseExact(ConvertBCD.ConvertTo(payload[1..8]), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            // The clock is taken at send time, so it is only checked to within a minute.
            Assert.True((DateTime.Now - sent).TotalMinutes < 1);

            _30H_PCby versions = new _30H_PCby() { _BL_VER = "300", _WH_VER = "1", _PRC_VER = "2", _Sta_VER = "3" };
            byte[] bytes = Structure.StructToBytes(Structure._30H_PCbyTANK(versions));
            Assert.Equal(17, bytes.Length);
            Assert.Equal(0x30, bytes[0]);
            Assert.Equal(payload[8..], bytes[8..]);
            DateTime.ParseExact(ConvertBCD.ConvertTo(bytes[1..8]), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }

        // Job 3
        [Fact]
        public void Job03_Status_NoRecord_CardInserted_Fueling()
        {
            // Only command code 31 is accepted; any other frame gives null.
            Assert.Equal(new[] { "00" }, protocol._31H_1(FromTank(Hex("31 00"))));
            Assert.Null(protocol._31H_1(FromTank(Hex("32 00"))));

            // LEN 0x14 = 20: the 16 fixed bytes plus 20261213, which shows up as read[6].
            byte[] card = FromTank(Hex("31 01 01 01 14 10000000000000001234 0001 00002710 20261213"));
            string[] read = protocol._31H_1(card);
            Assert.Equal(11, read.Length);
            // protocol formats BAL 10000 as 100.00 and keeps CardSt as 0001. Structure gives 10000
            // and 1.
            Assert.Equal(new[] { "01", "1", "20", "10000000000000001234", "0001", "100.00", "20261213" }, read[..7]);
            _31H_byPC st1 = Structure._31H_TANKbyPC_st1((_31H_TANKby_St1)Structure.BytesToStuct(card[8..], typeof(_31H_TANKby_St1)));
            Assert.Equal("20", st1._LEN);
            Assert.Equal("1", st1._CardSt);
            Assert.Equal("10000", st1._BAL);

            // A kind-1 length below the 16 fixed bytes gives null.
            Assert.Null(protocol._31H_1(FromTank(Hex("31 01 01 01 0F 10000000000000001234 0001 00002710"))));

            // AMN 0x1234 = 4660 reads 46.60. VOL 0x1D2 = 466 reads 46.6. PRC 0x64 stays 100.
            byte[] fueling = FromTank(Hex("31 01 02 01 00 001234 0001D2 0064"));
            Assert.Equal(new[] { "02", "1", "元", "46.60", "46.6", "100" }, protocol._31H_1(fueling)[..6]);
            _31H_byPC st2 = Structure._31H_TANKbyPC_st2((_31H_TANKby_St2)Structure.BytesToStuct(fueling[8..], typeof(_31H_TANKby_St2)));
            Assert.Equal("2", st2._St);
            Assert.Equal("4660", st2._AMN);
            Assert.Equal("466", st2._VOL);
            Assert.Equal("100", st2._PRC);

            // A record shorter than its struct gives null.
            Assert.Null(Structure.BytesToStuct(fueling[8..15], typeof(_31H_TANKby_St2)));
        }

        // Job 4: POSP_TTC, T_TYPE, TIME, ASN, BAL, AMN, CTC, TAC, GMAC, PSAM_TAC, PSAM_ASN, PSAM_TID,
        // PSAM_TTC, DS, UNIT, C_TYPE, VER, NZN, G_CODE, VOL, PRC, EMP, V_TOT, RFU, T_MAC.
        private static readonly byte[] Record32 = Hex("0000002A 01 20261213102030 10000000000000001234 00002710 001234 0007"
            + " A1A2A3A4 B1B2B3B4 C1C2C3C4 20000000000000005678 D1D2D3D4D5D6 00000009 0D 03 01 5C 02 0092 0001D2 0064 00"
            + " 000F4240 0000000000 00000186A0 00 E1E2E3E4");

        [Fact]
        public void Job04_TransactionRecord_ReadByProtocolAndStructure()
        {
            // Command byte plus the 95-byte record: 104 bytes once wrapped and unwrapped.
            byte[] frame = FromTank([0x32, .. Record32]);
            string[] read = protocol._32H_1(frame);
            Assert.Equal(27, read.Length);
            // POSP_TTC 0x2A is 42. BAL 10000 reads 100.00. AMN 4660 reads 46.60. CTC 0007 reads 7.
            Assert.Equal(new[] { "10", "42", "01", "20261213102030", "10000000000000001234", "100.00", "46.60", "7" }, read[..8]);
            Assert.Equal("20000000000000005678", read[11]);
            // NZN 2, G_CODE kept as hex 0092, VOL 46.6, PRC 100, EMP 0, V_TOT 1000000 read as
            // 1000.000.
            Assert.Equal(new[] { "2", "0092", "46.6", "100", "0", "1000.000" }, read[18..24]);
            Assert.Equal("E1E2E3E4", read[25]);
            // Read from the RFU bytes 00 00 01 86 A0 = 100000.
            Assert.Equal("1000.00", read[26]);

            Assert.Equal(read, protocol._32H_1_ER(frame));

            _32H_byPC pc = Structure._32H_TANKbyPC((_32H_TANKby)Structure.BytesToStuct(frame[7..], typeof(_32H_TANKby)));
            Assert.Equal("42", pc._POST_TTC);
            Assert.Equal("10000", pc._BAL);
            Assert.Equal("100", pc._PRC);
            // The 10 ASN bytes as one big-endian integer: 0x10 × 2^72 + 0x1234 =
            // 75557863725914323423796.
            Assert.Equal("75557863725914323423796", pc._ASN);

            // 100 of the 104 bytes is shorter than the record and gives null.
            Assert.Null(protocol._32H_1(frame[..100]));
        }

        // Job 5
        [Fact]
        public void Job05_AcknowledgeRecord_GoesBackToTheSender()
        {
            byte[] frame = FromTank([0x32, .. Record32]);
            // The acknowledgement goes back with the addresses swapped. com and pos come out as 1
            // and 2 from E1 and 02.
            byte[] ok = protocol.Recv(protocol._32H_2(frame, true, out byte com, out byte pos));
            Assert.Equal(Hex("FA E1 02 05 00 02 32 00"), ok[..^2]);
            Assert.Equal(1, com);
            Assert.Equal(2, pos);
            byte[] failed = protocol.Recv(protocol._32H_2(frame, false, out com, out pos));
            Assert.Equal(Hex("32 01"), Payload(failed));

            Assert.Equal(Hex("32 00"), Structure.StructToBytes(Structure._32H_PCbyTANK(new _32H_PCby() { _RESULT = true })));
            Assert.Equal(Hex("32 01"), Structure.StructToBytes(Structure._32H_PCbyTANK(new _32H_PCby() { _RESULT = false })));
        }

        // Job 6 and 7: one list of each download code.
        private static readonly string[] Blacklist = { "03", "0001", "20261201", "20271231", "2", "1000000000000000123410000000000000005678" };

        /// <summary>
        /// 36 = 2 + 4 + 4 + 2 + 4 + two 10-byte card numbers. Code 04 is 8 bytes plus 12 per entry,
        /// in either list position. Code 06 is four 2-byte GB2312 characters.
        /// </summary>
        public static readonly TheoryData<int, string[]> Lists = new TheoryData<int, string[]>
        {
            { 36, Blacklist },
            { 20, new[] { "04", "1", "202612131020", "3", "1,0101,5,2,10,20", "" } },
            { 20, new[] { "04", "1", "202612131020", "3", "", "1,0101,5,2,10,20" } },
            { 8, new[] { "04", "1", "202612131020", "3", "", "" } },
            { 15, new[] { "05", "1", "01", "02", "12345678", "7.50", "1", "2", "1,2" } },
            { 8, new[] { "06", "欢迎光临" } }
        };

        [Theory]
        [MemberData(nameof(Lists))]
        public void Job06_ListSize_IsAnsweredForEachCode(int size, string[] list)
        {
            byte[] request = FromTank(Hex("33 07"));
            byte[] reply = protocol.Recv(protocol._33H(request, list, out byte com, out byte pos));
            // BL_LEN is four big-endian bytes, then the echoed IBL_VER 07.
            Assert.Equal(new byte[] { 0x33, 0, 0, 0, (byte)size, 0x07 }, Payload(reply));
            Assert.Equal(1, com);
            Assert.Equal(2, pos);

            Assert.Equal("7", Structure._33H_TANKbyPC((_33H_TANKby)Structure.BytesToStuct(request[7..], typeof(_33H_TANKby)))._IBL_VER);
            byte[] bytes = Structure.StructToBytes(Structure._33H_PCbyTANK(new _33H_PCby() { _BL_LEN = size }));
            // Structure builds the same 5 bytes, without the echo.
            Assert.Equal(Payload(reply)[..5], bytes);
        }

        [Fact]
        public void Job06_UnknownCode_GivesNull()
        {
            Assert.Null(protocol._33H(FromTank(Hex("33 07")), new[] { "09" }, out byte com, out byte pos));
        }

        // Job 7
        [Fact]
        public void Job07_Segments_IncludingTheLastPartialOne()
        {
            byte[] list = Hex("0001 20261201 20271231 FFFF 00000002 10000000000000001234 10000000000000005678");

            // Offset 0 with 2 segments returns bytes 0-31.
            byte[] request = FromTank(Hex("34 03 0000 02"));
            byte[] first = Payload(protocol.Recv(protocol._34H(request, Blacklist, out byte com, out byte pos)));
            Assert.Equal([.. Hex("34 03 0000 02"), .. list[..32]], first);

            // Offset 0x20 = 32 with 1 segment returns only the 4 remaining bytes, unpadded.
            byte[] last = Payload(protocol.Recv(protocol._34H(FromTank(Hex("34 03 0020 01")), Blacklist, out com, out pos)));
            Assert.Equal([.. Hex("34 03 0020 01"), .. list[32..]], last);

            byte[] gb = Payload(protocol.Recv(protocol._34H(FromTank(Hex("34 06 0000 01")), new[] { "06", "欢迎光临" }, out com, out pos)));
            // Four GB2312 characters, 8 bytes.
            Assert.Equal(Hex("34 06 0000 01 BBB6D3ADB9E2C1D9"), gb);

            _34H_byPC asked = Structure._34H_TANKbyPC((_34H_TANKby)Structure.BytesToStuct(FromTank(Hex("34 03 0020 01"))[7..], typeof(_34H_TANKby)));
            Assert.Equal(new[] { "3", "32", "1" }, new[] { asked._Content, asked._S_OFFSET, asked._SEG });
            _34H_PCby segment = new _34H_PCby() { _Content = "3", _S_OFFSET = "0", _SEG = "1", _DATA_Content = ConvertBCD.BinToStr(list[..16]) };
            Assert.Equal([.. Hex("34 03 0000 01"), .. list[..16]], Structure.StructToBytes(Structure._34H_PCbyTANK(segment)));
        }

        // Job 8
        [Fact]
        public void Job08_CardRequest_IsReadThenAcceptedOrRefused()
        {
            // BAL 00002710 reads 100.00, 0007 reads 7, 0D reads 13.
            byte[] request = FromTank(Hex("35 10000000000000001234 00002710 0007 0D 20261213102030"));
            Assert.Equal(new[] { "10000000000000001234", "100.00", "7", "13", "20261213102030" }, protocol._35H_1(request));

            // "10000" goes out as 00002710, "750" as the 3-byte 0002EE, "13" as 0D.
            string[] accept = { "00", "10000000000000001234", "10000", "750", "7", "13", "20261213102030", "A1A2A3A4", "D1D2D3D4D5D6", "00000009" };
            byte[] reply = protocol.Recv(protocol._35H_2(accept, request, out byte com, out byte pos));
            Assert.Equal(Hex("35 00 10000000000000001234 00002710 0002EE 0007 0D 20261213102030 A1A2A3A4 D1D2D3D4D5D6 00000009"), Payload(reply));
            Assert.Equal(Hex("FA E1 02 05"), reply[..4]);

            // A one-element refusal gives only the command and its code.
            byte[] refusal = protocol.Recv(protocol._35H_2(new[] { "01" }, request, out com, out pos));
            Assert.Equal(Hex("35 01"), Payload(refusal));
        }

        // Job 9
        [Fact]
        public void Job09_Request_IsReadAndAnswered()
        {
            byte[] request = FromTank(Hex("36 10002600000000001234"));
            // "26" is the fifth and sixth digits of the card number.
            Assert.Equal(new[] { "26", "10002600000000001234" }, protocol._36H_1(request));
            byte[] reply = protocol.Recv(protocol._36H_2(request, false, out byte com, out byte pos));
            // false gives result 01, followed by the card number.
            Assert.Equal(Hex("36 01 10002600000000001234"), Payload(reply));
        }

        // Job 10
        [Fact]
        public void Job10_PumpTotals_AskedAndReadByNozzle()
        {
            // Payload of one byte, so length 00 01 and CRC 95 AD.
            Assert.Equal(Hex("FA E1 02 03 00 01 38 95 AD"), protocol._38H_1(1, 2, 3));
            // Count 02, then nozzle/total pairs. 0x1E240 = 123456 reads 123.456 and 0x0A reads
            // 0.010. A nozzle not listed gives "".
            byte[] totals = FromTank(Hex("38 02 01 0001E240 02 0000000A"));
            Assert.Equal("0.010", protocol._38H_2(totals, 2));
            Assert.Equal("123.456", protocol._38H_2(totals, 1));
            Assert.Equal("", protocol._38H_2(totals, 3));
        }

        // Job 11
        [Fact]
        public void Job11_DispenserInformation_AskedAndRead()
        {
            Assert.Equal(Hex("3A"), Payload(protocol.Recv(protocol._3AH_1(1, 2, 3))));
            // The 12-byte name keeps its 20 padding as spaces. Output is not in wire order: 012C
            // becomes 300, 0506 comes last as 5 and 6, and 0000 does not appear.
            byte[] info = FromTank(Hex("3A BBB6D3ADB9E2C1D920202020 01 02 00001234 00005678 20261213102030 02 0506 012C 0000 01 02 03 1234"));
            Assert.Equal(new[] { "欢迎光临    ", "01", "02", "00001234", "00005678", "20261213102030", "2", "300", "1", "2", "3", "1234", "5", "6" },
                protocol._3AH_2(info, 1));
        }

        // Job 12
        [Fact]
        public void Job12_RecordIsAskedByItsCounter()
        {
            // Counter 300 as four big-endian bytes, 00 00 01 2C.
            Assert.Equal(Hex("3E 0000012C"), Payload(protocol.Recv(protocol._3EH(1, 2, 1, 300, 3))));
        }

        // Job 13
        [Fact]
        public void Job13_NozzleCommands_AndTheirEchoChecks()
        {
            Assert.Equal(Hex("50 01 01"), Payload(protocol.Recv(protocol._50H(1, 2, 1, "01", 3))));
            Assert.Equal(Hex("51 01"), Payload(protocol.Recv(protocol._51H(1, 2, 1, 3))));
            Assert.Equal(Hex("52 01"), Payload(protocol.Recv(protocol._52H(1, 2, 1, 3))));
            // "10000" goes out as BCD 00 01 00 00, not as binary 00 00 27 10.
            Assert.Equal(Hex("53 01 00010000"), Payload(protocol.Recv(protocol._53H(1, 2, 1, "10000", 3))));
            Assert.Equal(Hex("54 01 00010000"), Payload(protocol.Recv(protocol._54H(1, 2, 1, "10000", 3))));

            Func<byte[], string>[] checks = { protocol._50H_2, protocol._51H_2, protocol._52H_2, protocol._53H_2, protocol._54H_2 };
            for (int i = 0; i < checks.Length; i++)
            {
                // Each check gives "0" for its own code 0x50 + i and "-1" for any other frame.
                Assert.Equal("0", checks[i](FromTank(new byte[] { (byte)(0x50 + i) })));
                Assert.Equal("-1", checks[i](FromTank(Hex("31 00"))));
            }
        }

        // Job 14
        [Fact]
        public void Job14_FailuresAreLoggedToTheDaysFile_AndByteNoIsSafe()
        {
            // The file name comes from today's date, so it is the file the WriteTxt calls below
            // have just appended to.
            string log = "c:\\" + string.Format("{0:yyyy-MM-dd}ErrorMsg.log", DateTime.Today);
            WriteLogs.WriteTxt("t14-text");
            WriteLogs.WriteTxt("t14-bytes", Hex("FA 00 1B"));
            WriteLogs.WriteTxt("t14-byte", (byte)0x0C);
            WriteLogs.WriteTxt("t14-list", new[] { "AB", "CD" });
            // Index 2 is in range and returns that byte. Index 4 is past the end: it returns 0 and
            // logs the frame, as "接收FA001B14" shows.
            Assert.Equal(0x1B, protocol.Byte_No(Hex("FA 00 1B"), 2));
            Assert.Equal(0, protocol.Byte_No(Hex("FA 00 1B 14"), 4));

            string text = File.ReadAllText(log);
            Assert.Contains(" t14-text", text);
            Assert.Contains("t14-bytes接收FA001B", text);
            Assert.Contains("t14-byte接收0C", text);
            Assert.Contains("t14-list接收ABCD", text);
            Assert.Contains("接收FA001B14", text);
        }

        // The conversions that no job test above reaches.
        [Fact]
        public void ConvertBCD_RulesNotReachedByAJob()
        {
            // Three digits are padded with a leading 0 to 01 23.
            Assert.Equal(Hex("0123"), ConvertBCD.ConvertFrom("123", 0));
            Assert.Equal("0045", ConvertBCD.ConvertTo(Hex("0045")));
            // Binary 46 = 0x2E in four bytes.
            Assert.Equal(Hex("0000002E"), ConvertBCD.StrToHex("46", 4));
            Assert.Equal("0", ConvertBCD.ConverHexByteToStr(new byte[4]));
            // "5" with 2 decimals becomes 0.05.
            Assert.Equal("0.05", ConvertBCD._substr("5", 2));
            // Scales by 100: 12.3 gives 1230, 3 gives 300.
            Assert.Equal("1230", ConvertBCD.DigitalDn("12.3"));
            Assert.Equal("300", ConvertBCD.DigitalDn("3"));
            // With 2 the round trip yields only the first two characters.
            Assert.Equal("欢迎", ConvertBCD.HexToGB(ConvertBCD.GBToHex("欢迎光临", "gb2312", 2), "gb2312"));
        }
    }
}
