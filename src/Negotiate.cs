/*
 * Frames and unframes messages made of a 0xFA lead byte, a five-byte header (destination, source,
 * frame number, two length bytes), a payload and a two-byte CRC over header and payload. WrapCmd
 * builds a frame and doubles each 0xFA that comes after the header. ParsarData undoes the
 * doubling, checks the length field and the CRC, and returns the unescaped frame. Both methods
 * return null instead of throwing when any step fails.
 */
using System;
using System.Collections.Generic;

namespace JallaVo
{
    public class Negotiate
    {
        /// <summary>
        /// 按照规范封装消息
        /// </summary>
        /// <returns>封装后的消息（byte数组形式）</returns>
        public static byte[] WrapCmd(byte _PosPDst, byte _PosPSrc, byte _FrameNO, byte[] OriginData)
        {
             try
            {
                byte[] ActualData = new byte[OriginData.Length + 5];
                ActualData[0] = _PosPDst;                                              //PosPDst
                ActualData[1] = _PosPSrc;                                             //PosPSrc
                // Above 127, only bits 0x30 are kept and 0x40 is set, because & binds before |.
                // For example, 0x9F becomes 0x10 | 0x40 = 0x50; values up to 127 pass through
                // unchanged.
                if (_FrameNO > 127)
                {
                    ActualData[2] = (byte)(_FrameNO & 0x30 | 0x40);                 //FrameNo
                }
                else
                {
                    ActualData[2] = _FrameNO;
                }
                int _num;
                // The length bytes come from ConvertBCD.ConvertFrom on the payload length as
                // decimal text. A one-byte result gets a leading 0x00; a longer result supplies
                // its first two bytes. ParsarData reads these same two bytes back.
                _num = ConvertBCD.ConvertFrom(OriginData.Length.ToString(), 0).Length;
                if (_num < 2)
                {
                    ActualData[3] = 0x00;
                    ActualData[4] = ConvertBCD.ConvertFrom(OriginData.Length.ToString(), 1)[0];                      //Length
                }
                else
                {
                    System.Array.Copy(ConvertBCD.ConvertFrom(OriginData.Length.ToString(), 0), 0, ActualData, 3, 2);
                }
                OriginData.CopyTo(ActualData, 5);
                byte CRCHi, CRCLo;
                CRCHash ch = new CRCHash();
                ch.CalculateCrc16(ActualData, out CRCHi, out CRCLo);
                int orignDataLen = OriginData.Length;
                // Resize assigns a new array to the parameter, so the caller's array is not
                // changed. The CRC is appended to the payload here so that both are escaped alike.
                Array.Resize(ref OriginData, orignDataLen + 2);
                OriginData[orignDataLen] = CRCHi;                //加CRC[Hi]
                OriginData[orignDataLen + 1] = CRCLo;            //加CRC[Low]
                // The size is lead byte, header, payload and CRC, plus one byte per 0xFA. A
                // payload {0x01, 0xFA} with no 0xFA in the CRC needs 6 + 4 + 1 = 11 bytes. The
                // header is copied unescaped.
                byte[] WrappedCmd = new byte[OriginData.Length + Array.FindAll(OriginData, IsReserve).Length + 6];
                WrappedCmd[0] = 0xFA;                           //ESC
                System.Array.Copy(ActualData, 0, WrappedCmd, 1, 5);
                int len = 6;
                foreach(Byte b in OriginData)
                {
                    WrappedCmd[len] = b;
                    ++len;
                    if (b == 0xFA)
                    {
                        WrappedCmd[len] = b;
                        ++len;
                    }
                }
                return WrappedCmd;
            }
            catch
            {
                return null;
            }
        }
        private static bool IsReserve(Byte b)
        { 
            return b == 0xFA;
        }
        /// <summary>
        /// Returns lead byte, header, payload and CRC with the doubling removed. It returns null
        /// for an empty or null frame, a missing 0xFA lead byte, fewer bytes than the length field
        /// needs, or a CRC mismatch.
        /// </summary>
        public static byte[] ParsarData(byte[] OriginData)
        {
            try
            {
                byte[] _BackData = null;
                if (OriginData.Length <= 0)
                {
                    return null;
                }
                if (OriginData[0] != 0xFA)
                {
                    return null;
                }
                byte[] _OriginData = new byte[OriginData.Length - 1];
                System.Array.Copy(OriginData, 1, _OriginData, 0, 5);
                int _DataNum = 0;
                bool _IsESC = false;
                // i writes after the five copied header bytes, and j reads after the lead byte and
                // header. A first 0xFA only sets _IsESC. A second 0xFA writes one 0xFA and counts
                // in _DataNum. Any other byte after a single 0xFA first writes that 0xFA back.
                for (int i = 5, j = 6; j < OriginData.Length; j++)
                {
                    if (OriginData[j] == 0xFA)
                    {
                        if (_IsESC)
                        {
                            _OriginData[i] = OriginData[j];
                            _DataNum++;
                            i++;
                            _IsESC = false;
                        }
                        else
                        {
                            _IsESC = true;
                            continue;
                        }
                    }
                    else
                    {
                        if (_IsESC)
                        {
                            _OriginData[i] = OriginData[j - 1];
                            i++;
                            _IsESC = false;
                        }
                        _OriginData[i] = OriginData[j];
                        i++;
                    }
                }
                // For example, frame 0xFA, header, {0x01, 0xFA, 0xFA}, CRC is 11 bytes with
                // _DataNum 1, which leaves 11 - 1 - 1 = 9 bytes.
                Array.Resize(ref _OriginData, OriginData.Length - _DataNum - 1);        //调整数组尺寸
                byte[] DataLen_byte_2 = new byte[2];
                // Raw offsets 4 and 5 hold the length bytes that WrapCmd wrote as header bytes 3
                // and 4.
                System.Array.Copy(OriginData, 4, DataLen_byte_2, 0, 2);
                int DataLen = Convert.ToInt32(ConvertBCD.ConvertTo(DataLen_byte_2));
                byte[] _SourceData = new byte[DataLen + 7];
                // DataLen + 7 spans header, payload and CRC. Surplus trailing bytes are cut off;
                // too few bytes give null.
                if (DataLen != _OriginData.Length - 7)
                {
                    if (DataLen < _OriginData.Length - 7)
                    {
                        System.Array.Copy(_OriginData, 0, _SourceData, 0, DataLen + 7);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    System.Array.Copy(_OriginData, 0, _SourceData, 0, DataLen + 7);
                }
                CRCHash ch = new CRCHash();
                byte[] _NoCRCByte = new byte[_SourceData.Length - 2];
                System.Array.Copy(_SourceData, 0, _NoCRCByte, 0, _SourceData.Length - 2);
                byte CRCHi, CRCLo;
                ch.CalculateCrc16(_NoCRCByte, out CRCHi, out CRCLo);      //重新计算CRC校验位
                if (CRCHi != _SourceData[_SourceData.Length - 2] || CRCLo != _SourceData[_SourceData.Length - 1])
                {
                    return null;                                           //校验出错退出
                }
                Array.Resize(ref _BackData, DataLen + 8);
                _BackData[0] = 0xFA;
                System.Array.Copy(_SourceData, 0, _BackData, 1, DataLen + 7);
                return _BackData;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }


}
