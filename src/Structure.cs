/*
 * Moves data between byte arrays and marshalled structs through unmanaged memory, and maps the
 * message structs in PC.cs to and from byte-field structs. The _TANKbyPC methods turn byte-field
 * structs into string structs with ConvertBCD.ConverHexToStr or ConverHexByteToStr. The _PCbyTANK
 * methods go the other way with StrToHex or ConvertFrom and set Handle to the command code.
 * Nothing here catches exceptions, so conversion failures reach the caller.
 */
using System;
using System.Runtime.InteropServices;
namespace JallaVo
{
    public class Structure
    {
        /// <summary>
        /// Reads only the first Marshal.SizeOf(type) bytes, so bytes past the struct's size are
        /// ignored. The caller casts the returned object to type.
        /// </summary>
        public static object BytesToStuct(byte[] bytes, Type type)
        {
            //1.首先用system.runtime.interopservices中Marshal类中的SizeOf方法得到该结构在内存中的大小　　
            int size = Marshal.SizeOf(type);
            //2.原始数据报的包长度小于定义结构的长度，就返回null
            if (size > bytes.Length)
            {
                return null;
            }
            //3.分配结构大小的内存空间
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //4.将节数组拷贝到分配好的内存空间
            Marshal.Copy(bytes, 0, structPtr, size);
            //5.将内存空间转换为目标结构
            object obj = Marshal.PtrToStructure(structPtr, type);
            //6.释放内存空间
            Marshal.FreeHGlobal(structPtr);
            //7.返回结构
            return obj;
        }

        /// <summary>
        /// Works as the inverse of BytesToStuct: it marshals the struct into an unmanaged block of
        /// its SizeOf size and copies the block out. Passing false skips freeing old contents,
        /// which a freshly allocated block does not have.
        /// </summary>
        public static byte[] StructToBytes(object structObj)
        {
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);
            Marshal.FreeHGlobal(structPtr);
            return bytes;
        }
        /// <summary>
        /// PC_TIME is the current local time as the 14 digits yyyyMMddHHmmss, passed to ConvertFrom
        /// with 7. BL_VER gets two StrToHex bytes; WH_VER, PRC_VER and Sta_VER each take the first
        /// byte of a one-byte result. ADD_BL_VER, DEL_BL_VER, SELF_D_VER and SOFT_FLAG are set to
        /// 0.
        /// </summary>
        public static _30H_byTANK _30H_PCbyTANK(_30H_PCby _30h_List)
        {
            return new _30H_byTANK(1)
            {
                Handle = 0x30,
                PC_TIME = ConvertBCD.ConvertFrom(string.Format("{0:yyyyMMddHHmmss}",DateTime.Now), 7),
                BL_VER = ConvertBCD.StrToHex(_30h_List._BL_VER.ToString(),2),
                ADD_BL_VER = 0x0,
                DEL_BL_VER = 0x0,
                WH_VER = ConvertBCD.StrToHex(_30h_List._WH_VER.ToString(),1)[0],
                PRC_VER = ConvertBCD.StrToHex(_30h_List._PRC_VER.ToString(),1)[0],
                Sta_VER = ConvertBCD.StrToHex(_30h_List._Sta_VER.ToString(),1)[0],
                SELF_D_VER = 0x0,
                SOFT_FLAG = 0x0
            };
            
        }
        /// <summary>
        /// Overload for the St0 struct: only _St is set, and every other field stays null.
        /// </summary>
        public static _31H_byPC _31H_TANKbyPC_st1(_31H_TANKby_St0 _31h_st0)
        {
            return new _31H_byPC()
            {
                _St = ConvertBCD.ConverHexToStr(_31h_st0.St)
            };
        }
        /// <summary>
        /// Same name, for the St1 struct: fills _St, _NZN, _LEN, _ASN, _CardSt and _BAL, and nulls
        /// the four 0x02 fields.
        /// </summary>
        public static _31H_byPC _31H_TANKbyPC_st1(_31H_TANKby_St1 _31h_st1)
        {
            return new _31H_byPC()
            {
               _St = ConvertBCD.ConverHexToStr(_31h_st1.St),
                _NZN = ConvertBCD.ConverHexToStr(_31h_st1.NZN),
                _LEN = ConvertBCD.ConverHexToStr(_31h_st1.LEN),
                _ASN = ConvertBCD.ConverHexByteToStr(_31h_st1.ASN),
                _CardSt = ConvertBCD.ConverHexByteToStr(_31h_st1.CardSt),
                _BAL = ConvertBCD.ConverHexByteToStr(_31h_st1.BAL),
                _P_UNIT = null,
                _AMN = null,
                _VOL = null,
                _PRC = null
            };
        }
        /// <summary>
        /// _LEN and _CardSt are nulled explicitly, while _ASN and _BAL stay null by default.
        /// </summary>
        public static _31H_byPC _31H_TANKbyPC_st2(_31H_TANKby_St2 _31h_st2)
        {
            return new _31H_byPC()
            {
                _St = ConvertBCD.ConverHexToStr(_31h_st2.St),
                _NZN = ConvertBCD.ConverHexToStr(_31h_st2.NZN),
                _LEN = null,
                _CardSt = null,
                _P_UNIT = ConvertBCD.ConverHexToStr(_31h_st2.P_UNIT),
                _AMN = ConvertBCD.ConverHexByteToStr(_31h_st2.AMN),
                _VOL = ConvertBCD.ConverHexByteToStr(_31h_st2.VOL),
                _PRC = ConvertBCD.ConverHexByteToStr(_31h_st2.PRC)
            };
        }
        /// <summary>
        /// T_TYPE, DS, UNIT, C_TYPE, VER and NZN go through ConverHexToStr; all other fields go
        /// through ConverHexByteToStr.
        /// </summary>
        public static _32H_byPC _32H_TANKbyPC(_32H_TANKby _32h)
        {
            return new _32H_byPC()
            {
                _POST_TTC = ConvertBCD.ConverHexByteToStr(_32h.POSP_TTC),
                _T_TYPE = ConvertBCD.ConverHexToStr(_32h.T_TYPE),
                _TIME = ConvertBCD.ConverHexByteToStr(_32h.TIME),
                _ASN = ConvertBCD.ConverHexByteToStr(_32h.ASN),
                _BAL = ConvertBCD.ConverHexByteToStr(_32h.BAL),
                _AMN = ConvertBCD.ConverHexByteToStr(_32h.AMN),
                _CTC = ConvertBCD.ConverHexByteToStr(_32h.CTC),
                _TAC = ConvertBCD.ConverHexByteToStr(_32h.TAC),
                _GMAC = ConvertBCD.ConverHexByteToStr(_32h.GMAC),
                _PASM_TAC = ConvertBCD.ConverHexByteToStr(_32h.PSAM_TAC),
                _PASM_ASN = ConvertBCD.ConverHexByteToStr(_32h.PSAM_ASN),
                _PASM_TID = ConvertBCD.ConverHexByteToStr(_32h.PSAM_TID),
                _PASM_TTC = ConvertBCD.ConverHexByteToStr(_32h.PSAM_TTC),
                _DS = ConvertBCD.ConverHexToStr(_32h.DS),
                _UNIT = ConvertBCD.ConverHexToStr(_32h.UNIT),
                _C_TYPE = ConvertBCD.ConverHexToStr(_32h.C_TYPE),
                _VER = ConvertBCD.ConverHexToStr(_32h.VER),
                _NZN = ConvertBCD.ConverHexToStr(_32h.NZN),
                _G_CODE = ConvertBCD.ConverHexByteToStr(_32h.G_CODE),
                _VOL = ConvertBCD.ConverHexByteToStr(_32h.VOL),
                _PRC = ConvertBCD.ConverHexByteToStr(_32h.PRC),
                _RFU = ConvertBCD.ConverHexByteToStr(_32h.RFU),
                _T_MAC = ConvertBCD.ConverHexByteToStr(_32h.T_MAC)
            };
        }
        /// <summary>
        /// Uses the parameterless constructor, unlike the other _PCbyTANK methods. RESULT is
        /// inverted: true gives 0x00 and false gives 0x01.
        /// </summary>
        public static _32H_byTANK _32H_PCbyTANK(_32H_PCby _32h_2List)
        {
            _32H_byTANK _list = new _32H_byTANK();
            _list.Handle = 0x32;
            if (_32h_2List._RESULT == true)
            {
                _list.RESULT = 0x00;
            }
            else
            {
                _list.RESULT = 0x01;
            }
            return _list;
        }
        public static _33H_byPC _33H_TANKbyPC(_33H_TANKby _33h)
        {
            return new _33H_byPC()
            {
                _IBL_VER = ConvertBCD.ConverHexToStr(_33h.IBL_VER)
            };
        }
        public static _33H_byTANK _33H_PCbyTANK(_33H_PCby _33h_List)
        {
            _33H_byTANK _tank = new _33H_byTANK(1);
            _tank.Handle = 0x33;
            // For _BL_LEN 1200, the string passed to StrToHex is "1200".
            _tank.BL_LEN = ConvertBCD.StrToHex(_33h_List._BL_LEN.ToString(), 4);
            return _tank;
        }
        public static _34H_byPC _34H_TANKbyPC(_34H_TANKby _34h)
        {
            return new _34H_byPC()
            {
                _Content = ConvertBCD.ConverHexToStr(_34h.Content),
                _S_OFFSET = ConvertBCD.ConverHexByteToStr(_34h.S_OFFSET),
                _SEG = ConvertBCD.ConverHexToStr(_34h.SEG)
            };
        }
        /// <summary>
        /// _Content and _SEG keep only the first byte of a one-byte StrToHex result, and _S_OFFSET
        /// takes two bytes. _DATA_Content uses ConvertFrom with 16.
        /// </summary>
        public static _34H_byTANK _34H_PCbyTANK(_34H_PCby _34h_List)
        {
            _34H_byTANK _tank = new _34H_byTANK(1);
            _tank.Handle = 0x34;
            _tank.Content = ConvertBCD.StrToHex(_34h_List._Content, 1)[0];
            _tank.S_OFFSET = ConvertBCD.StrToHex(_34h_List._S_OFFSET, 2);
            _tank.SEG = ConvertBCD.StrToHex(_34h_List._SEG, 1)[0];
            _tank.DATA_Content = ConvertBCD.ConvertFrom(_34h_List._DATA_Content, 16);
            return _tank;
        }
    }
}
