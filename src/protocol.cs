/*
 * Builds and parses command frames for a device addressed by a communication number and a
 * position. Each outgoing body starts with a command code byte and goes to Negotiate.WrapCmd; each
 * parser first checks that code at frame offset 6 and then reads fields at fixed offsets. Reply
 * builders reuse bytes 1, 2 and 3 of the received request as the position, the stored command
 * number and the third WrapCmd argument, and return the decoded number and position through out
 * parameters. _33H and _34H must be given the same list: Pro turns it into one byte block, _33H
 * reports its length and _34H returns a slice of it. Except the one-line _5xH_2 checks, every
 * method catches its own exceptions, logs them through WriteLogs and returns null (Byte_No returns
 * 0).
 */
using System;
namespace JallaVo
{
	public class protocol
	{
		/// <summary>
		/// Hands the raw bytes to Negotiate.ParsarData; any exception there becomes a null result,
		/// with the raw input logged.
		/// </summary>
		public static byte[] Recv(byte[] Byte_Recv)
		{
			byte[] result;
			try
			{
				result = Negotiate.ParsarData(Byte_Recv);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Recv:" + ex.Message, Byte_Recv);
			}
			return result;
		}
		/// <summary>
		/// Reads one byte without throwing: an index out of range or a null array is logged and
		/// yields 0, so a caller cannot tell that case apart from a real zero byte.
		/// </summary>
		public static byte Byte_No(byte[] Bytes, int IntNo)
		{
			byte result;
			try
			{
				result = Bytes[IntNo];
			}
			catch (Exception ex)
			{
				result = 0;
				WriteLogs.WriteTxt("Byte_No:" + ex.Message, Bytes);
			}
			return result;
		}
		/// <summary>
		/// Builds a 17-byte body with code 48 (0x30): bytes 1-7 hold the local time, bytes 8-9
		/// B_VER, bytes 10-11 zero, bytes 12-15 one byte each from W_VER, P_VER, PP_VER and
		/// SELF_D_VER, and byte 16 zero.
		/// </summary>
		public static byte[] Send(byte Byte_Com, byte Byte_Pos, string B_VER, string W_VER, string P_VER, string PP_VER, string SELF_D_VER, byte Con)
		{
			byte[] result;
			try
			{
				byte[] BL_VER = ConvertBCD.StrToHex(B_VER, 2);
				byte[] WH_VER = ConvertBCD.StrToHex(W_VER, 1);
				byte[] PRC_VER = ConvertBCD.StrToHex(P_VER, 1);
				byte[] Sta_VER = ConvertBCD.StrToHex(PP_VER, 1);
				byte[] SELF_D_VER_byte = ConvertBCD.StrToHex(SELF_D_VER, 1);
				// The 14-digit yyyyMMddHHmmss string is packed into the 7 bytes copied to offsets
				// 1-7.
				byte[] PC_TIME = ConvertBCD.ConvertFrom(string.Format("{0:yyyyMMddHHmmss}", DateTime.Now), 7);

                byte[] array = new byte[17];
                array[0] = 48;
				Array.Copy(PC_TIME, 0, array, 1, 7);
				Array.Copy(BL_VER, 0, array, 8, 2);
				array[10] = 0;
				array[11] = 0;
				Array.Copy(WH_VER, 0, array, 12, 1);
				Array.Copy(PRC_VER, 0, array, 13, 1);
				Array.Copy(Sta_VER, 0, array, 14, 1);
				Array.Copy(SELF_D_VER_byte, 0, array, 15, 1);
				array[16] = 0;
				// The communication number goes out with 224 (0xE0) added; the reply builders
				// below subtract 224 from byte 2 to recover it.
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Send:" + ex.Message);
			}
			return result;
		}
		/// <summary>
		/// Decodes a 0x31 frame into a string array whose first slot gives the case. Input that is
		/// null, has another code or has an unknown sub-type at byte 8 returns null. Byte 7 equal
		/// to 0 gives just ["00"]. Sub-type 1 gives "01" plus card fields, and sub-type 2 gives
		/// "02" plus amount, volume and price.
		/// </summary>
		public static string[] _31H_1(byte[] str31H_1)
		{
			string[] array = null;
			string[] result;
			try
			{
				if (str31H_1 != null)
				{
					if (str31H_1[6] == 49)
					{
						if (str31H_1[7] == 0)
						{
							// The array starts as null and is only sized inside a recognised
							// branch, so any sub-type other than 1 or 2 falls through and returns
							// null.
							Array.Resize<string>(ref array, 1);
							array[0] = "00";
						}
						else
						{
							if (str31H_1[8] == 1)
							{
								// Eleven slots are allocated but only slots 0-6 are filled; slots
								// 7-10 stay null.
								Array.Resize<string>(ref array, 11);
								// Byte 10 counts the bytes from offset 11 onward: 10 bytes ASN, 2
								// bytes status and 4 bytes balance make the fixed 16, and the rest
								// is the tail. For example, 20 gives a 4-byte tail at offsets
								// 27-30.
								int len = Convert.ToInt32(ConvertBCD.ConverHexToStr(str31H_1[10]));
								byte[] ASN = new byte[10];
								byte[] CardSt = new byte[2];
								byte[] BAL = new byte[4];
								// A count below 16 would make the tail length negative, so the
								// method returns null before allocating it.
								if (len - 16 < 0)
								{
									result = null;
									return result;
								}
								byte[] tail = new byte[len - 16];
								Array.Copy(str31H_1, 11, ASN, 0, 10);
								Array.Copy(str31H_1, 21, CardSt, 0, 2);
								Array.Copy(str31H_1, 23, BAL, 0, 4);
								Array.Copy(str31H_1, 27, tail, 0, len - 16);
								array[0] = "01";
								array[1] = ConvertBCD.ConverHexToStr(str31H_1[9]);
								array[2] = ConvertBCD.ConverHexToStr(str31H_1[10]);
								array[3] = ConvertBCD.ConvertTo(ASN);
								array[4] = ConvertBCD.ConvertTo(CardSt);
								// The second argument to _substr differs per field: 2 for balance
								// and amount, 1 for volume, 0 for price.
								string balance = ConvertBCD.ConverHexByteToStr(BAL);
                                array[5] = ConvertBCD._substr(balance, 2);
								array[6] = ConvertBCD.ConvertTo(tail);
							}
							else
							{
								if (str31H_1[8] == 2)
								{
									Array.Resize<string>(ref array, 11);
									byte[] AMN = new byte[3];
									byte[] VOL = new byte[3];
									byte[] PRC = new byte[2];
									Array.Copy(str31H_1, 11, AMN, 0, 3);
									Array.Copy(str31H_1, 14, VOL, 0, 3);
									Array.Copy(str31H_1, 17, PRC, 0, 2);
									array[1] = ConvertBCD.ConverHexToStr(str31H_1[9]);
									array[0] = "02";
									// Only the low two bits of byte 10 choose the unit label: 1
									// picks the first label, 0 the second, and 2 or 3 leave slot 2
									// null.
									if ((str31H_1[10] & 3) == 1)
									{
										array[2] = "点";
									}
									else
									{
										if ((str31H_1[10] & 3) == 0)
										{
											array[2] = "元";
										}
									}
									string amount = ConvertBCD.ConverHexByteToStr(AMN);
                                    array[3] = ConvertBCD._substr(amount, 2);
									string volume = ConvertBCD.ConverHexByteToStr(VOL);
									string price = ConvertBCD.ConverHexByteToStr(PRC);
                                    array[4] = ConvertBCD._substr(volume, 1);
									array[5] = ConvertBCD._substr(price, 0);
								}
							}
						}
					}
					else
					{
						result = null;
						return result;
					}
				}
				else
				{
					array = null;
				}
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_31H_1:" + ex.Message, str31H_1);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Decodes a 0x32 frame into 27 strings read at fixed offsets 7 to 101, so the frame must
		/// be at least 102 bytes long. A shorter frame throws inside the try and returns null.
		/// </summary>
		public static string[] _32H_1(byte[] Byte_32H)
		{
			string[] array = new string[27];
			string[] result;
			try
			{
				if (Byte_32H[6] != 50)
				{
					result = null;
					return result;
				}
				byte[] array2 = new byte[4];
				Array.Copy(Byte_32H, 7, array2, 0, 4);
				// Slot 0 is the constant "10", not a byte from the frame.
				array[0] = "10";
				array[1] = ConvertBCD.ConverHexByteToStr(array2);
				byte[] array3 = new byte[1];
				Array.Copy(Byte_32H, 11, array3, 0, 1);
				array[2] = ConvertBCD.BinToStr(array3);
				byte[] array4 = new byte[7];
				Array.Copy(Byte_32H, 12, array4, 0, 7);
				array[3] = ConvertBCD.ConvertTo(array4);
				byte[] array5 = new byte[10];
				Array.Copy(Byte_32H, 19, array5, 0, 10);
				array[4] = ConvertBCD.ConvertTo(array5);
				byte[] array6 = new byte[4];
				Array.Copy(Byte_32H, 29, array6, 0, 4);
				string text = ConvertBCD.ConverHexByteToStr(array6);
                array[5] = ConvertBCD._substr(text, 2);
				byte[] array7 = new byte[3];
				Array.Copy(Byte_32H, 33, array7, 0, 3);
				string text2 = ConvertBCD.ConverHexByteToStr(array7);
                array[6] = ConvertBCD._substr(text2, 2);
				byte[] array8 = new byte[2];
				Array.Copy(Byte_32H, 36, array8, 0, 2);
				array[7] = ConvertBCD.ConverHexByteToStr(array8);
				byte[] array9 = new byte[4];
				Array.Copy(Byte_32H, 38, array9, 0, 4);
				array[8] = ConvertBCD.BinToStr(array9);
				byte[] array10 = new byte[4];
				Array.Copy(Byte_32H, 42, array10, 0, 4);
				array[9] = ConvertBCD.BinToStr(array10);
				byte[] array11 = new byte[4];
				Array.Copy(Byte_32H, 46, array11, 0, 4);
				array[10] = ConvertBCD.BinToStr(array11);
				byte[] array12 = new byte[10];
				Array.Copy(Byte_32H, 50, array12, 0, 10);
				array[11] = ConvertBCD.ConvertTo(array12);
				byte[] array13 = new byte[6];
				Array.Copy(Byte_32H, 60, array13, 0, 6);
				array[12] = ConvertBCD.BinToStr(array13);
				byte[] array14 = new byte[4];
				Array.Copy(Byte_32H, 66, array14, 0, 4);
				array[13] = ConvertBCD.ConverHexByteToStr(array14);
				array[14] = ConvertBCD.ConverHexToStr(Byte_32H[70]);
				byte[] array15 = new byte[1];
				Array.Copy(Byte_32H, 71, array15, 0, 1);
				array[15] = ConvertBCD.BinToStr(array15);
				byte[] array16 = new byte[1];
				Array.Copy(Byte_32H, 72, array16, 0, 1);
				array[16] = ConvertBCD.BinToStr(array16);
				byte[] array17 = new byte[1];
				Array.Copy(Byte_32H, 73, array17, 0, 1);
				array[17] = ConvertBCD.BinToStr(array17);
				byte[] array18 = new byte[1];
				Array.Copy(Byte_32H, 74, array18, 0, 1);
				array[18] = ConvertBCD.ConverHexByteToStr(array18);
				byte[] array19 = new byte[2];
				Array.Copy(Byte_32H, 75, array19, 0, 2);
				array[19] = ConvertBCD.ConvertTo(array19);
				byte[] array20 = new byte[3];
				Array.Copy(Byte_32H, 77, array20, 0, 3);
				string text3 = ConvertBCD.ConverHexByteToStr(array20);
                array[20] = ConvertBCD._substr(text3, 1);
				byte[] array21 = new byte[2];
				Array.Copy(Byte_32H, 80, array21, 0, 2);
				text = ConvertBCD.ConverHexByteToStr(array21);
                array[21] = ConvertBCD._substr(text, 0);
				array[22] = ConvertBCD.ConverHexToStr(Byte_32H[82]);
				byte[] array22 = new byte[4];
				Array.Copy(Byte_32H, 83, array22, 0, 4);
				text = ConvertBCD.ConverHexByteToStr(array22);
                array[23] = ConvertBCD._substr(text, 3);
				byte[] array23 = new byte[11];
				Array.Copy(Byte_32H, 87, array23, 0, 11);
				array[24] = ConvertBCD.BinToStr(array23);
				byte[] array24 = new byte[4];
				Array.Copy(Byte_32H, 98, array24, 0, 4);
				array[25] = ConvertBCD.BinToStr(array24);
				// Slot 26 is not read from the frame directly: it takes bytes 5-9 of the 11-byte
				// block already copied from offset 87, that is frame bytes 92-96.
				byte[] array25 = new byte[5];
				Array.Copy(array23, 5, array25, 0, 5);
				text = ConvertBCD.ConverHexByteToStr(array25);
				array[26] = ConvertBCD._substr(text, 2);
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_32H_1:" + ex.Message, Byte_32H);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Same layout and slot order as _32H_1. The one difference is slot 3: the 7 bytes at
		/// offset 12 go through BinToStr here instead of ConvertTo.
		/// </summary>
		public static string[] _32H_1_ER(byte[] Byte_32H)
		{
			string[] array = new string[27];
			string[] result;
			try
			{
				if (Byte_32H[6] != 50)
				{
					result = null;
					return result;
				}
				byte[] array2 = new byte[4];
				Array.Copy(Byte_32H, 7, array2, 0, 4);
				array[0] = "10";
				array[1] = ConvertBCD.ConverHexByteToStr(array2);
				byte[] array3 = new byte[1];
				Array.Copy(Byte_32H, 11, array3, 0, 1);
				array[2] = ConvertBCD.BinToStr(array3);
				byte[] array4 = new byte[7];
				Array.Copy(Byte_32H, 12, array4, 0, 7);
				array[3] = ConvertBCD.BinToStr(array4);
				byte[] array5 = new byte[10];
				Array.Copy(Byte_32H, 19, array5, 0, 10);
				array[4] = ConvertBCD.ConvertTo(array5);
				byte[] array6 = new byte[4];
				Array.Copy(Byte_32H, 29, array6, 0, 4);
				string text = ConvertBCD.ConverHexByteToStr(array6);
                array[5] = ConvertBCD._substr(text, 2);
				byte[] array7 = new byte[3];
				Array.Copy(Byte_32H, 33, array7, 0, 3);
				string text2 = ConvertBCD.ConverHexByteToStr(array7);
                array[6] = ConvertBCD._substr(text2, 2);
				byte[] array8 = new byte[2];
				Array.Copy(Byte_32H, 36, array8, 0, 2);
				array[7] = ConvertBCD.ConverHexByteToStr(array8);
				byte[] array9 = new byte[4];
				Array.Copy(Byte_32H, 38, array9, 0, 4);
				array[8] = ConvertBCD.BinToStr(array9);
				byte[] array10 = new byte[4];
				Array.Copy(Byte_32H, 42, array10, 0, 4);
				array[9] = ConvertBCD.BinToStr(array10);
				byte[] array11 = new byte[4];
				Array.Copy(Byte_32H, 46, array11, 0, 4);
				array[10] = ConvertBCD.BinToStr(array11);
				byte[] array12 = new byte[10];
				Array.Copy(Byte_32H, 50, array12, 0, 10);
				array[11] = ConvertBCD.ConvertTo(array12);
				byte[] array13 = new byte[6];
				Array.Copy(Byte_32H, 60, array13, 0, 6);
				array[12] = ConvertBCD.BinToStr(array13);
				byte[] array14 = new byte[4];
				Array.Copy(Byte_32H, 66, array14, 0, 4);
				array[13] = ConvertBCD.ConverHexByteToStr(array14);
				array[14] = ConvertBCD.ConverHexToStr(Byte_32H[70]);
				byte[] array15 = new byte[1];
				Array.Copy(Byte_32H, 71, array15, 0, 1);
				array[15] = ConvertBCD.BinToStr(array15);
				byte[] array16 = new byte[1];
				Array.Copy(Byte_32H, 72, array16, 0, 1);
				array[16] = ConvertBCD.BinToStr(array16);
				byte[] array17 = new byte[1];
				Array.Copy(Byte_32H, 73, array17, 0, 1);
				array[17] = ConvertBCD.BinToStr(array17);
				byte[] array18 = new byte[1];
				Array.Copy(Byte_32H, 74, array18, 0, 1);
				array[18] = ConvertBCD.ConverHexByteToStr(array18);
				byte[] array19 = new byte[2];
				Array.Copy(Byte_32H, 75, array19, 0, 2);
				array[19] = ConvertBCD.ConvertTo(array19);
				byte[] array20 = new byte[3];
				Array.Copy(Byte_32H, 77, array20, 0, 3);
				string text3 = ConvertBCD.ConverHexByteToStr(array20);
                array[20] = ConvertBCD._substr(text3, 1);
				byte[] array21 = new byte[2];
				Array.Copy(Byte_32H, 80, array21, 0, 2);
				text = ConvertBCD.ConverHexByteToStr(array21);
                array[21] = ConvertBCD._substr(text, 0);
				array[22] = ConvertBCD.ConverHexToStr(Byte_32H[82]);
				byte[] array22 = new byte[4];
				Array.Copy(Byte_32H, 83, array22, 0, 4);
				text = ConvertBCD.ConverHexByteToStr(array22);
                array[23] = ConvertBCD._substr(text, 3);
				byte[] array23 = new byte[11];
				Array.Copy(Byte_32H, 87, array23, 0, 11);
				array[24] = ConvertBCD.BinToStr(array23);
				byte[] array24 = new byte[4];
				Array.Copy(Byte_32H, 98, array24, 0, 4);
				array[25] = ConvertBCD.BinToStr(array24);
				byte[] array25 = new byte[5];
				Array.Copy(array23, 5, array25, 0, 5);
				text = ConvertBCD.ConverHexByteToStr(array25);
				array[26] = ConvertBCD._substr(text, 2);
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_32H_1_ER:" + ex.Message, Byte_32H);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Builds the 2-byte answer to a 0x32 frame: byte 1 is 0 when Bool_32H is true and 1 when
		/// it is false.
		/// </summary>
		public static byte[] _32H_2(byte[] Byte_32H, bool Bool_32H, out byte Byte_Com, out byte Byte_Pos)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[2];
				array[0] = 50;
				if (Bool_32H)
				{
					array[1] = 0;
				}
				else
				{
					array[1] = 1;
				}
				// The byte cast wraps, so 0xE1 in byte 2 gives 1; a value below 224 gives a
				// wrapped number rather than an error.
				Byte_Com = (byte)(Byte_32H[2] - 224);
				Byte_Pos = Byte_32H[1];
				result = Negotiate.WrapCmd(Byte_32H[2], Byte_32H[1], Byte_32H[3], array);
			}
			catch (Exception ex)
			{
				Byte_Com = 0;
				Byte_Pos = 0;
				result = null;
				WriteLogs.WriteTxt("_32H_2:" + ex.Message, Byte_32H);
			}
			return result;
		}
		/// <summary>
		/// Answers a 0x33 request with the total length of the block Pro builds from strList. That
		/// length, written as a decimal string, fills 4 bytes, and byte 7 of the request is echoed
		/// at the end.
		/// </summary>
		public static byte[] _33H(byte[] Byte_33H, string[] strList, out byte Byte_Com, out byte Byte_Pos)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[6];
				array[0] = 51;
				byte[] src = null;
				// If Pro cannot serialise the list it returns null, and reading Length throws. The
				// catch then returns null and sets both out values to 0.
				src = ConvertBCD.StrToHex(protocol.Pro(strList).Length.ToString(), 4);
				Array.Copy(src, 0, array, 1, 4);
				array[5] = Byte_33H[7];
				Byte_Com = (byte)(Byte_33H[2] - 224);
				Byte_Pos = Byte_33H[1];
				result = Negotiate.WrapCmd(Byte_33H[2], Byte_33H[1], Byte_33H[3], array);
			}
			catch (Exception ex)
			{
				Byte_Com = 0;
				Byte_Pos = 0;
				result = null;
				WriteLogs.WriteTxt("_33H:" + ex.Message, strList);
			}
			return result;
		}
		/// <summary>
		/// Returns a slice of the Pro block: bytes 8-9 of the request give the start offset, and
		/// byte 10 times 16 gives the size. The first 5 bytes of the reply repeat request bytes
		/// 6-10.
		/// </summary>
		public static byte[] _34H(byte[] Byte_34H, string[] strList, out byte Byte_Com, out byte Byte_Pos)
		{
			byte[] result;
			try
			{
				byte[] list = protocol.Pro(strList);
				byte[] S_OFFSET = new byte[2];
				Array.Copy(Byte_34H, 8, S_OFFSET, 0, 2);
				int offset = Convert.ToInt32(ConvertBCD.ConverHexByteToStr(S_OFFSET));
				int length = Convert.ToInt32(ConvertBCD.ConverHexToStr(Byte_34H[10])) * 16;
				byte[] reply = new byte[5];
				Array.Copy(Byte_34H, 6, reply, 0, 5);
				// When the block ends early only the remainder is sent. For example, a 40-byte
				// block with offset 32 and count 1 asks for 16 bytes, gets 8, and the reply is 13
				// bytes long. An offset past the end of the block leads to a null result.
				if (list.Length >= length + offset)
				{
					reply = protocol.Redim(reply, length);
					Array.Copy(list, offset, reply, 5, length);
				}
				else
				{
					reply = protocol.Redim(reply, list.Length - offset);
					Array.Copy(list, offset, reply, 5, list.Length - offset);
				}
				Byte_Com = (byte)(Byte_34H[2] - 224);
				Byte_Pos = Byte_34H[1];
				result = Negotiate.WrapCmd(Byte_34H[2], Byte_34H[1], Byte_34H[3], reply);
			}
			catch (Exception ex)
			{
				Byte_Com = 0;
				Byte_Pos = 0;
				result = null;
				WriteLogs.WriteTxt("_34H:" + ex.Message, strList);
			}
			return result;
		}
		/// <summary>
		/// Decodes a 0x35 frame into five strings: a 10-byte ASN at 7, a 4-byte balance at 17, 2
		/// bytes at 21, one byte at 23 and 7 time bytes at 24. Frames shorter than 31 bytes return
		/// null.
		/// </summary>
		public static string[] _35H_1(byte[] str35H_1)
		{
			string[] array = new string[5];
			string[] result;
			try
			{
				if (str35H_1[6] != 53)
				{
					result = null;
					return result;
				}
				byte[] ASN = new byte[10];
				Array.Copy(str35H_1, 7, ASN, 0, 10);
				array[0] = ConvertBCD.ConvertTo(ASN);
				byte[] BAL = new byte[4];
				Array.Copy(str35H_1, 17, BAL, 0, 4);
				string text = ConvertBCD.ConverHexByteToStr(BAL);
                array[1] = ConvertBCD._substr(text, 2);
				byte[] CTC = new byte[2];
				Array.Copy(str35H_1, 21, CTC, 0, 2);
				array[2] = ConvertBCD.ConverHexByteToStr(CTC);
				array[3] = ConvertBCD.ConverHexToStr(str35H_1[23]);
				byte[] TIME = new byte[7];
				Array.Copy(str35H_1, 24, TIME, 0, 7);
				array[4] = ConvertBCD.ConvertTo(TIME);
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_35H_1:" + ex.Message, str35H_1);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// When strCode[0] is anything but "00", only the 2-byte refusal [0x35, 1] is sent. With
		/// "00" a 43-byte body is built from strCode[1] to strCode[9] at fixed offsets 2-42, so the
		/// array needs all ten entries.
		/// </summary>
		public static byte[] _35H_2(string[] strCode, byte[] str35H_2, out byte Byte_Com, out byte Byte_Pos)
		{
			byte[] result;
			try
			{
				byte[] array;
				if (strCode[0] != "00")
				{
					array = new byte[2];
					array[0] = 53;
					array[1] = 1;
					result = Negotiate.WrapCmd(str35H_2[2], str35H_2[1], str35H_2[3], array);
				}
				else
				{
					array = new byte[43];
					array[0] = 53;
					array[1] = 0;
					byte[] ASN = ConvertBCD.ConvertFrom(strCode[1], 10);
					Array.Copy(ASN, 0, array, 2, 10);
					byte[] BAL = ConvertBCD.StrToHex(strCode[2], 4);
					Array.Copy(BAL, 0, array, 12, 4);
					byte[] AMN = ConvertBCD.StrToHex(strCode[3], 3);
					Array.Copy(AMN, 0, array, 16, 3);
					byte[] CTC = ConvertBCD.StrToHex(strCode[4], 2);
					Array.Copy(CTC, 0, array, 19, 2);
					array[21] = ConvertBCD.StrToHex(strCode[5], 1)[0];
					byte[] TIME = ConvertBCD.ConvertFrom(strCode[6], 7);
					Array.Copy(TIME, 0, array, 22, 7);
					byte[] GMAC = ConvertBCD.ConvertFrom(strCode[7], 4);
					Array.Copy(GMAC, 0, array, 29, 4);
					byte[] PSAM_TID = ConvertBCD.ConvertFrom(strCode[8], 6);
					Array.Copy(PSAM_TID, 0, array, 33, 6);
					byte[] PSAM_TTC = ConvertBCD.ConvertFrom(strCode[9], 4);
					Array.Copy(PSAM_TTC, 0, array, 39, 4);
					result = Negotiate.WrapCmd(str35H_2[2], str35H_2[1], str35H_2[3], array);
				}
				// The out values are set only after WrapCmd succeeds; on any exception both become
				// 0.
				Byte_Com = (byte)(str35H_2[2] - 224);
				Byte_Pos = str35H_2[1];
			}
			catch (Exception ex)
			{
				Byte_Com = 0;
				Byte_Pos = 0;
				result = null;
				WriteLogs.WriteTxt("_35H_2:" + ex.Message, strCode);
			}
			return result;
		}
		/// <summary>
		/// Returns the ASN digits read from offsets 7-16 and, in slot 0, characters 4-5 of that
		/// text. A text shorter than 6 characters makes Substring throw, and the result is null.
		/// </summary>
		public static string[] _36H_1(byte[] str36H_1)
		{
			string[] array = new string[2];
			string[] result;
			try
			{
				if (str36H_1[6] != 54)
				{
					result = null;
					return result;
				}
				byte[] ASN = new byte[10];
				Array.Copy(str36H_1, 7, ASN, 0, 10);
				string text = ConvertBCD.ConvertTo(ASN);
				array[0] = text.Substring(4, 2);
				array[1] = text;
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_36H_1:" + ex.Message, str36H_1);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Builds a 12-byte reply: the status is 0 for true and 1 for false, followed by the 10
		/// bytes at request offsets 7-16 echoed unchanged.
		/// </summary>
		public static byte[] _36H_2(byte[] str36H_2, bool boolState, out byte Byte_Com, out byte Byte_Pos)
		{
			byte[] array = null;
			try
			{
				byte[] reply = new byte[12];
				reply[0] = 54;
				if (boolState)
				{
					reply[1] = 0;
				}
				else
				{
					reply[1] = 1;
				}
				Array.Copy(str36H_2, 7, reply, 2, 10);
				Byte_Com = (byte)(str36H_2[2] - 224);
				Byte_Pos = str36H_2[1];
				array = Negotiate.WrapCmd(str36H_2[2], str36H_2[1], str36H_2[3], reply);
			}
			catch (Exception ex)
			{
				Byte_Com = 0;
				Byte_Pos = 0;
				array = null;
				WriteLogs.WriteTxt("_36H_2:" + ex.Message, str36H_2);
			}
			return array;
		}
		/// <summary>
		/// Sends a body made of the single code byte 0x38.
		/// </summary>
		public static byte[] _38H_1(byte Byte_Com, byte Byte_Pos, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[1];
				array[0] = 56;
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("_38H_1:" + ex.Message);
			}
			return result;
		}
		/// <summary>
		/// Byte 7 counts 5-byte entries starting at offset 8, each a number byte followed by a
		/// 4-byte total. With count 2, the entries sit at 8-12 and 13-17.
		/// </summary>
		public static string _38H_2(byte[] _38H_2, int intGun)
		{
			// The empty default is what returns when no entry matches intGun; a wrong code or an
			// exception returns null instead.
			string result = "";
			try
			{
				if (_38H_2[6] != 56)
				{
					result = null;
				}
				else
				{
					int count = Convert.ToInt32(ConvertBCD.ConverHexToStr(_38H_2[7]));
					string[] array = new string[2 * count];
					for (int i = 0; i < count; i++)
					{
						array[2 * i] = ConvertBCD.ConverHexToStr(_38H_2[8 + 5 * i]);
						byte[] V_TOT = new byte[4];
						Array.Copy(_38H_2, 8 + 5 * i + 1, V_TOT, 0, 4);
						string text = ConvertBCD.ConverHexByteToStr(V_TOT);
                        array[2 * i + 1] = ConvertBCD._substr(text, 3);
					}
					for (int i = 0; i < count; i++)
					{
						// Numbers are compared as strings, so the text ConverHexToStr produces
						// must equal intGun.ToString() exactly. If several entries match, the last
						// one wins.
						if (array[2 * i] == intGun.ToString())
						{
							result = array[2 * i + 1];
						}
					}
				}
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_38H_2:" + ex.Message, _38H_2);
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Sends a body made of the single code byte 0x3A.
		/// </summary>
		public static byte[] _3AH_1(byte Byte_Com, byte Byte_Pos, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[1];
				array[0] = 58;
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("_3AH_1:" + ex.Message);
			}
			return result;
		}
		/// <summary>
		/// Decodes a 0x3A frame whose layout shifts with the count N in byte 36. The N single-byte
		/// items at 37 onward go to slots 12 and up, and the fields after them move by N.
		/// </summary>
		public static string[] _3AH_2(byte[] _3AH_2, int intGun)
		{
			string[] array = null;
			string[] result;
			try
			{
				if (_3AH_2[6] != 58)
				{
					result = null;
				}
				else
				{
					// The array size comes from the same byte 36 as the count below, so slots 12
					// to 11+N exactly hold the N items.
					array = new string[Convert.ToInt32(ConvertBCD.ConverHexToStr(_3AH_2[36])) + 12];
					byte[] array2 = new byte[12];
					Array.Copy(_3AH_2, 7, array2, 0, 12);
					// The first 12 bytes after the code are decoded as GB2312 text.
					array[0] = ConvertBCD.HexToGB(array2, "gb2312");
					byte[] array3 = new byte[1];
					byte[] array4 = new byte[1];
					Array.Copy(_3AH_2, 19, array3, 0, 1);
					Array.Copy(_3AH_2, 20, array4, 0, 1);
					array[1] = ConvertBCD.ConvertTo(array3);
					array[2] = ConvertBCD.ConvertTo(array4);
					byte[] array5 = new byte[4];
					Array.Copy(_3AH_2, 21, array5, 0, 4);
					array[3] = ConvertBCD.ConvertTo(array5);
					byte[] array6 = new byte[4];
					Array.Copy(_3AH_2, 25, array6, 0, 4);
					array[4] = ConvertBCD.ConvertTo(array6);
					byte[] array7 = new byte[7];
					Array.Copy(_3AH_2, 29, array7, 0, 7);
					array[5] = ConvertBCD.ConvertTo(array7);
					array[6] = ConvertBCD.ConverHexToStr(_3AH_2[36]);
					byte[] array8 = new byte[2];
					int num = Convert.ToInt32(array[6]);
					// For N equal to 3, the list fills offsets 37-39, the 2-byte field sits at
					// 40-41, and 42-43 are skipped. Single bytes are then read at 44, 45 and 46,
					// and the tail runs from 47.
					Array.Copy(_3AH_2, 37 + num, array8, 0, 2);
					array[7] = ConvertBCD.ConverHexByteToStr(array8);
					array[8] = ConvertBCD.ConverHexToStr(_3AH_2[41 + num]);
					array[9] = ConvertBCD.ConverHexToStr(_3AH_2[42 + num]);
					array[10] = ConvertBCD.ConverHexToStr(_3AH_2[43 + num]);
					// The tail stops 2 bytes before the end of the frame, so those last 2 bytes
					// are not decoded. A frame too short for this layout returns null.
					byte[] array9 = new byte[_3AH_2.Length - (44 + num + 2)];
					Array.Copy(_3AH_2, 44 + num, array9, 0, _3AH_2.Length - (44 + num + 2));
					array[11] = ConvertBCD.ConvertTo(array9);
					for (int i = 0; i < num; i++)
					{
						array[12 + i] = ConvertBCD.ConverHexToStr(_3AH_2[37 + i]);
					}
				}
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("_3AH_2:" + ex.Message, _3AH_2);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Body is 0x3E followed by 4 bytes built from the decimal text of TTC.
		/// </summary>
		public static byte[] _3EH(byte Byte_Com, byte Byte_Pos, int intGun, int TTC, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[5];
				array[0] = 62;
				byte[] src = new byte[4];
				src = ConvertBCD.StrToHex(TTC.ToString(), 4);
				Array.Copy(src, 0, array, 1, 4);
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("_3EH:" + ex.Message);
			}
			return result;
		}
		/// <summary>
		/// The number intNO becomes one byte through its decimal text; the _52H, _53H, _54H and
		/// _50H builders below encode it the same way.
		/// </summary>
		public static byte[] _51H(byte Byte_Com, byte Byte_Pos, int intNO, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[2];
				byte[] NZN = ConvertBCD.StrToHex(intNO.ToString(), 1);
				array[0] = 81;
				array[1] = NZN[0];
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_51H:" + ex.Message);
				result = null;
			}
			return result;
		}
		/// <summary>
		/// Only byte 6 is checked; there is no try, so a null or short frame throws to the caller
		/// instead of returning "-1".
		/// </summary>
		public static string _51H_2(byte[] Byte_51)
		{
			string result;
			if (Byte_51[6] == 81)
			{
				result = "0";
			}
			else
			{
				result = "-1";
			}
			return result;
		}
		public static byte[] _52H(byte Byte_Com, byte Byte_Pos, int intNO, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[2];
				byte[] NZN = ConvertBCD.StrToHex(intNO.ToString(), 1);
				array[0] = 82;
				array[1] = NZN[0];
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_52H:" + ex.Message);
				result = null;
			}
			return result;
		}
		public static string _52H_2(byte[] Byte_52)
		{
			string result;
			if (Byte_52[6] == 82)
			{
				result = "0";
			}
			else
			{
				result = "-1";
			}
			return result;
		}
		/// <summary>
		/// Body is 0x53, the one-byte number, then 4 bytes converted from the strAmount text.
		/// </summary>
		public static byte[] _53H(byte Byte_Com, byte Byte_Pos, int intNO, string strAmount, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[6];
				byte[] NZN = ConvertBCD.StrToHex(intNO.ToString(), 1);
				byte[] src = ConvertBCD.ConvertFrom(strAmount, 4);
				array[0] = 83;
				array[1] = NZN[0];
				Array.Copy(src, 0, array, 2, 4);
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_53H:" + ex.Message);
				result = null;
			}
			return result;
		}
		public static string _53H_2(byte[] Byte_53)
		{
			string result;
			if (Byte_53[6] == 83)
			{
				result = "0";
			}
			else
			{
				result = "-1";
			}
			return result;
		}
		/// <summary>
		/// Same layout as _53H with code 0x54 and strSum as the 4-byte value.
		/// </summary>
		public static byte[] _54H(byte Byte_Com, byte Byte_Pos, int intNO, string strSum, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[6];
				byte[] NZN = ConvertBCD.StrToHex(intNO.ToString(), 1);
				byte[] src = ConvertBCD.ConvertFrom(strSum, 4);
				array[0] = 84;
				array[1] = NZN[0];
				Array.Copy(src, 0, array, 2, 4);
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_54H:" + ex.Message);
				result = null;
			}
			return result;
		}
		public static string _54H_2(byte[] Byte_54)
		{
			string result;
			if (Byte_54[6] == 84)
			{
				result = "0";
			}
			else
			{
				result = "-1";
			}
			return result;
		}
		/// <summary>
		/// Body is 0x50, the one-byte number, then one byte converted from the Mode text.
		/// </summary>
		public static byte[] _50H(byte Byte_Com, byte Byte_Pos, int intNO, string Mode, byte Con)
		{
			byte[] result;
			try
			{
				byte[] array = new byte[3];
				byte[] NZN = ConvertBCD.StrToHex(intNO.ToString(), 1);
				byte[] Mode_byte = ConvertBCD.ConvertFrom(Mode, 1);
				array[0] = 80;
				array[1] = NZN[0];
				array[2] = Mode_byte[0];
				result = Negotiate.WrapCmd((byte)(Byte_Com + 224), Byte_Pos, Con, array);
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("_50H:" + ex.Message);
				result = null;
			}
			return result;
		}
		public static string _50H_2(byte[] Byte_50)
		{
			string result;
			if (Byte_50[6] == 80)
			{
				result = "0";
			}
			else
			{
				result = "-1";
			}
			return result;
		}
		/// <summary>
		/// Picks the serialiser from strList[0]: "00" and "03" share Pro_03, while "04", "05" and
		/// "06" have their own. Any other code returns null, which makes _33H and _34H fail.
		/// </summary>
		private static byte[] Pro(string[] strList)
		{
			byte[] result = null;
			try
			{
				if (strList[0] == "00" || strList[0] == "03")
				{
					result = protocol.Pro_03(strList);
				}
				else
				{
					if (strList[0] == "04")
					{
						result = protocol.Pro_04(strList);
					}
					else
					{
						if (strList[0] == "05")
						{
							result = protocol.Pro_05(strList);
						}
						else
						{
							if (strList[0] == "06")
							{
                                result = protocol.Pro_06(strList);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Pro:" + ex.Message, strList);
			}
			return result;
		}
		/// <summary>
		/// Layout is 2 + 4 + 4 bytes from strList[1..3], two bytes of 255, a 4-byte count from
		/// strList[4], then count × 10 bytes from strList[5]. A count of 2 gives 36 bytes.
		/// </summary>
		private static byte[] Pro_03(string[] strList)
		{
			byte[] result = null;
			try
			{
				int num = Convert.ToInt32(strList[4]);
				Array.Resize<byte>(ref result, 16 + num * 10);
				byte[] src = new byte[2];
				src = ConvertBCD.ConvertFrom(strList[1], 2);
				Array.Copy(src, 0, result, 0, 2);
				byte[] src2 = new byte[4];
				src2 = ConvertBCD.ConvertFrom(strList[2], 4);
				Array.Copy(src2, 0, result, 2, 4);
				byte[] src3 = new byte[4];
				src3 = ConvertBCD.ConvertFrom(strList[3], 4);
				Array.Copy(src3, 0, result, 6, 4);
				result[10] = 255;
				result[11] = 255;
				byte[] src4 = new byte[4];
				src4 = ConvertBCD.StrToHex(strList[4], 4);
				Array.Copy(src4, 0, result, 12, 4);
				byte[] array = new byte[num * 10];
				array = ConvertBCD.ConvertFrom(strList[5], num * 10);
				// With a count of 0 the header alone, 16 bytes, is returned.
				if (num != 0)
				{
					Array.Copy(array, 0, result, 16, array.Length);
				}
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Pro_03:" + ex.Message, strList);
			}
			return result;
		}
		/// <summary>
		/// Builds an 8-byte header from strList[1..3], then appends the blocks from strList[4] and
		/// strList[5] when they are non-empty. If either block fails to build, its Length throws
		/// and the whole result becomes null.
		/// </summary>
		private static byte[] Pro_04(string[] strList)
		{
			byte[] array = null;
			byte[] result;
			try
			{
				Array.Resize<byte>(ref array, 8);
				byte[] src = new byte[1];
				src = ConvertBCD.StrToHex(strList[1], 1);
				Array.Copy(src, 0, array, 0, 1);
				byte[] src2 = new byte[6];
				src2 = ConvertBCD.ConvertFrom(strList[2], 6);
				Array.Copy(src2, 0, array, 1, 6);
				array[7] = ConvertBCD.StrToHex(strList[3], 1)[0];
				if (strList[4] != "" && strList[4] != null)
				{
					byte[] array2 = protocol.Byte04_01(strList[4]);
					// The old length is saved before Redim grows the array, because the new block
					// is copied to start where the old data ended.
					int destinationIndex = array.Length;
					array = protocol.Redim(array, array2.Length);
					Array.Copy(array2, 0, array, destinationIndex, array2.Length);
				}
				if (strList[5] != "" && strList[5] != null)
				{
					byte[] array3 = protocol.Byte04_02(strList[5]);
					int destinationIndex = array.Length;
					array = protocol.Redim(array, array3.Length);
					Array.Copy(array3, 0, array, destinationIndex, array3.Length);
				}
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("Pro_04:" + ex.Message, strList);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Each ';'-separated record is split on ','. Fields 0 to 3 fill 1, 2, 4 and 1 bytes, and
		/// field 3 also counts how many 2-byte values follow from field 4 on. So a record takes 8 +
		/// 2 × count bytes, for example 12 bytes for count 2.
		/// </summary>
		private static byte[] Byte04_01(string strList4)
		{
			int num = 0;
			byte[] array = null;
			byte[] result;
			try
			{
				string[] array2 = strList4.Split(';');
				for (int i = 0; i < array2.Length; i++)
				{
					if (i == 0)
					{
						Array.Resize<byte>(ref array, 8);
					}
					else
					{
						// num is the current length before the next 8 bytes are added, so each
						// record is written right after the previous one, including its extra
						// values.
						num = array.Length;
						array = protocol.Redim(array, 8);
					}
					string[] array3 = array2[i].Split(',');
					byte[] src = new byte[1];
					src = ConvertBCD.StrToHex(array3[0], 1);
					Array.Copy(src, 0, array, num, 1);
					byte[] src2 = new byte[2];
					src2 = ConvertBCD.ConvertFrom(array3[1], 2);
					Array.Copy(src2, 0, array, num + 1, 2);
					byte[] src3 = new byte[4];
					src3 = ConvertBCD.StrToHex(array3[2], 4);
					Array.Copy(src3, 0, array, num + 3, 4);
					byte[] src4 = new byte[1];
					src4 = ConvertBCD.StrToHex(array3[3], 1);
					Array.Copy(src4, 0, array, num + 7, 1);
					int num2 = Convert.ToInt32(array3[3]);
					for (int j = 0; j < num2; j++)
					{
						byte[] src5 = new byte[2];
						src5 = ConvertBCD.StrToHex(array3[4 + j], 2);
						// The array grows by 2 bytes for each value, and the value lands at num +
						// 8 + 2j, just after the record's fixed 8 bytes.
						array = protocol.Redim(array, 2);
						Array.Copy(src5, 0, array, num + 8 + 2 * j, 2);
					}
				}
			}
			catch (Exception ex)
			{
				WriteLogs.WriteTxt("Byte04_01:" + ex.Message + "接收" + strList4);
				array = null;
				result = null;
				return result;
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Same record format and growth as Byte04_01, applied to strList[5].
		/// </summary>
		private static byte[] Byte04_02(string strList5)
		{
			int num = 0;
			byte[] array = null;
			byte[] result;
			try
			{
				string[] array2 = strList5.Split(';');
				for (int i = 0; i < array2.Length; i++)
				{
					if (i == 0)
					{
						Array.Resize<byte>(ref array, 8);
					}
					else
					{
						num = array.Length;
						array = protocol.Redim(array, 8);
					}
					string[] array3 = array2[i].Split(',');
					byte[] src = new byte[1];
					src = ConvertBCD.StrToHex(array3[0], 1);
					Array.Copy(src, 0, array, num, 1);
					byte[] src2 = new byte[2];
					src2 = ConvertBCD.ConvertFrom(array3[1], 2);
					Array.Copy(src2, 0, array, num + 1, 2);
					byte[] src3 = new byte[4];
					src3 = ConvertBCD.StrToHex(array3[2], 4);
					Array.Copy(src3, 0, array, num + 3, 4);
					byte[] src4 = new byte[1];
					src4 = ConvertBCD.StrToHex(array3[3], 1);
					Array.Copy(src4, 0, array, num + 7, 1);
					int num2 = Convert.ToInt32(array3[3]);
					for (int j = 0; j < num2; j++)
					{
						byte[] src5 = new byte[2];
						src5 = ConvertBCD.StrToHex(array3[4 + j], 2);
						array = protocol.Redim(array, 2);
						Array.Copy(src5, 0, array, num + 8 + 2 * j, 2);
					}
				}
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("Byte04_02:" + ex.Message + "接收" + strList5);
				result = null;
				return result;
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Builds a 13-byte header from strList[1..7]; strList[7] also counts the comma-separated
		/// one-byte values in strList[8], which are appended from offset 13.
		/// </summary>
		private static byte[] Pro_05(string[] strList)
		{
			byte[] array = null;
			byte[] result;
			try
			{
				Array.Resize<byte>(ref array, 13);
				byte[] src = new byte[1];
				src = ConvertBCD.StrToHex(strList[1], 1);
				Array.Copy(src, 0, array, 0, 1);
				byte[] src2 = new byte[1];
				src2 = ConvertBCD.ConvertFrom(strList[2], 1);
				Array.Copy(src2, 0, array, 1, 1);
				byte[] src3 = new byte[1];
				src3 = ConvertBCD.ConvertFrom(strList[3], 1);
				Array.Copy(src3, 0, array, 2, 1);
				byte[] src4 = new byte[4];
				src4 = ConvertBCD.ConvertFrom(strList[4], 4);
				Array.Copy(src4, 0, array, 3, 4);
				byte[] src5 = new byte[4];
				// strList[5] first goes through DigitalDn before being converted to 4 bytes.
				src5 = ConvertBCD.ConvertFrom(ConvertBCD.DigitalDn(strList[5]), 4);
				Array.Copy(src5, 0, array, 7, 4);
				byte[] src6 = new byte[1];
				// The converted byte has 224 added, matching the offset the builders use for
				// communication numbers.
				src6[0] = (byte)(ConvertBCD.StrToHex(strList[6], 1)[0] + 224);
				Array.Copy(src6, 0, array, 11, 1);
				byte[] src7 = new byte[1];
				src7 = ConvertBCD.StrToHex(strList[7], 1);
				Array.Copy(src7, 0, array, 12, 1);
				int num = Convert.ToInt32(strList[7]);
				if (strList[8] != "" && strList[8] != null)
				{
					string[] array2 = strList[8].Split(',');
					// The loop runs to the count in strList[7], not to the number of parts; fewer
					// parts than the count throws and the whole result is null. When strList[8] is
					// empty the count is ignored and only 13 bytes are returned.
					for (int i = 0; i < num; i++)
					{
						byte[] src8 = new byte[1];
						src8 = ConvertBCD.StrToHex(array2[i], 1);
						array = protocol.Redim(array, 1);
						Array.Copy(src8, 0, array, 13 + i, 1);
					}
				}
			}
			catch (Exception ex)
			{
				array = null;
				WriteLogs.WriteTxt("Pro_05:" + ex.Message + "接收" + strList);
			}
			result = array;
			return result;
		}
		/// <summary>
		/// Encodes strList[1] as GB2312, passing its character length as the size argument.
		/// </summary>
		private static byte[] Pro_06(string[] strList)
		{
			byte[] result = null;
			try
			{
				result = ConvertBCD.GBToHex(strList[1], "gb2312", strList[1].Length);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Pro_06:" + ex.Message, strList);
			}
			return result;
		}
		/// <summary>
		/// Returns a new array Size bytes longer, with the old bytes at the front and zeros after
		/// them. A null array, or a negative Size larger than the array, is logged and gives null.
		/// </summary>
		private static byte[] Redim(byte[] origArray, int Size)
		{
			byte[] result = null;
			try
			{
				result = new byte[origArray.Length + Size];
				Array.Copy(origArray, 0, result, 0, origArray.Length);
			}
			catch (Exception ex)
			{
				result = null;
				WriteLogs.WriteTxt("Redim:" + ex.Message);
			}
			return result;
		}
	}
}
