using System.Runtime.InteropServices;

namespace JallaVo
{
    /// <summary>
    /// 0x30 reply payload: command byte, then the clock and the list versions (17 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _30H_byTANK
    {
        /// <summary>
        /// Pack = 1 with Sequential keeps each field at its wire offset with no padding: 1 + 7 + 2
        /// + seven one-byte versions = 17 bytes.
        /// </summary>
        public byte Handle;                      //命令字
        /// <summary>
        /// Seven BCD bytes read as yyyyMMddHHmmss, for example 20 26 12 13 10 20 30.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] PC_TIME;                   //PC机时间
        /// <summary>
        /// Binary big-endian, so list version 300 goes out as 01 2C.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] BL_VER;                    //基础黑名单版本
        public byte ADD_BL_VER;                  //新增黑名单版本
        public byte DEL_BL_VER;                  //新删黑名单版本
        public byte WH_VER;                      //白名单版本
        public byte PRC_VER;                     //油品油价版本
        public byte Sta_VER;                     //油站通用信息版本
        public byte SELF_D_VER;                  //私有数据版本
        public byte SOFT_FLAG;                   //软件下载标志
        /// <summary>
        /// The int argument is not read. It only selects this constructor, which sizes both arrays
        /// to their SizeConst lengths. The default value of the struct leaves them null.
        /// </summary>
        public _30H_byTANK(int i)
        {
            PC_TIME = new byte[7];
            BL_VER = new byte[2];
        }
    }
    /// <summary>
    /// 0x31 record of status 0 (no card), from frame offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _31H_TANKby_St0
    {
        public byte St;                          //状态
    }
    /// <summary>
    /// 0x31 record of status 1 (card inserted), from frame offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _31H_TANKby_St1
    {
        public byte St;                          //状态
        public byte NZN;                         //枪号
        /// <summary>
        /// Counts the bytes after this field: 16 fixed (ASN 10, CardSt 2, BAL 4) plus any extra.
        /// 0x14 means 4 extra bytes, which this 19-byte struct stops before. protocol._31H_1 gives
        /// null below 16.
        /// </summary>
        public byte LEN;                         //长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] ASN;                       //卡号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] CardSt;                    //卡状态
        /// <summary>
        /// Binary big-endian in hundredths: 00 00 27 10 is 10000 and is shown as 100.00.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] BAL;                       //余额
    }
    /// <summary>
    /// 0x31 record of status 2 (fueling), from frame offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _31H_TANKby_St2
    {
        /// <summary>
        /// 1 + 1 + 1 + 3 + 3 + 2 = 11 bytes. BytesToStuct gives null for a shorter slice.
        /// </summary>
        public byte St;                          //状态
        public byte NZN;                         //枪号
        /// <summary>
        /// 00 is reported as 元 by protocol._31H_1.
        /// </summary>
        public byte P_UNIT;                      //结算单位
        /// <summary>
        /// AMN, VOL and PRC are binary big-endian. 00 12 34 is 4660 and reads 46.60. VOL 00 01 D2
        /// is 466 and reads 46.6. PRC 00 64 stays 100.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] AMN;                       //金额
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] VOL;                       //升数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] PRC;                       //单价
    }
    /// <summary>
    /// 0x32 transaction record: frame bytes 7-101 (95 bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _32H_TANKby
    {
        /// <summary>
        /// Sizes sum to 95. With the 6 header bytes and the command byte before them and the 2 CRC
        /// bytes after, a full frame is 104 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] POSP_TTC;                  //终端交易计数器
        public byte T_TYPE;                      //终端机类型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] TIME;                      //终端机时间
        /// <summary>
        /// protocol._32H_1 shows these as 20 hex digits. Structure reads them as one big-endian
        /// integer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] ASN;                       //用户卡号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] BAL;                       //余额
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] AMN;                       //本次扣款金额
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] CTC;                       //用户卡交易计数器
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] TAC;                       //终端验证码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] GMAC;                      //用户卡脱机交易验证码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] PSAM_TAC;                  //用户验证码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] PSAM_ASN;                  //安全模块号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] PSAM_TID;                  //安全模块终端号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] PSAM_TTC;                  //安全模块交易计数器
        public byte DS;                          //交易日期
        public byte UNIT;                        //交易加油机桩号
        public byte C_TYPE;                      //油品品牌
        public byte VER;                         //油品牌号
        public byte NZN;                         //枪序号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] G_CODE;                    //油品编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] VOL;                       //加油量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] PRC;                       //油品单价
        public byte EMP;                         //加油枪帐面余量
        /// <summary>
        /// V_TOT 00 0F 42 40 is 1000000 and is read with three decimals as 1000.000.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] V_TOT;                     //加油枪累计加油量
        /// <summary>
        /// protocol._32H_1 reads an amount from inside these bytes: 00 00 01 86 A0 is 100000 and
        /// gives 1000.00.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
        public byte[] RFU;                       //保留字节
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] T_MAC;                     //终端验证码
    }
    /// <summary>
    /// 0x32 reply payload: command byte and upload result.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _32H_byTANK
    {
        public byte Handle;                      //命令字
        /// <summary>
        /// 00 when the upload succeeded, 01 when it failed.
        /// </summary>
        public byte RESULT;                      //流水上传结果
    }
    /// <summary>
    /// 0x33 request record: the byte that the reply echoes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _33H_TANKby
    {
        /// <summary>
        /// The 0x33 reply repeats this byte after BL_LEN.
        /// </summary>
        public byte IBL_VER;                     //增加的黑名单版本
    }
    /// <summary>
    /// 0x33 reply payload: command byte and the list's length.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _33H_byTANK
    {
        public byte Handle;                      //命令字
        /// <summary>
        /// Big-endian byte count of the list, for example 00 00 00 24 for 36 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] BL_LEN;                    //黑名单长度
        /// <summary>
        /// Sizes BL_LEN to 4 bytes, as the constructor of _30H_byTANK does for its arrays.
        /// </summary>
        public _33H_byTANK(int i)
        {
            BL_LEN = new byte[4];
        }
    }
    /// <summary>
    /// 0x34 request record: frame bytes 7-10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _34H_TANKby
    {
        public byte Content;                     //数据内容
        /// <summary>
        /// Big-endian byte offset into the list: 00 20 starts at byte 32.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] S_OFFSET;                  //起始偏移
        /// <summary>
        /// Counts 16-byte segments, so 2 from offset 0 covers bytes 0-31.
        /// </summary>
        public byte SEG;                         //本次传输段数
    }
    /// <summary>
    /// 0x34 reply payload of one 16-byte segment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct _34H_byTANK
    {
        public byte Handle;                      //命令字
        public byte Content;                     //数据内容
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] S_OFFSET;                  //起始偏移
        public byte SEG;                         //本次传输段数
        /// <summary>
        /// Fixed at 16 bytes, so this struct is 21 bytes and carries one full segment. A shorter
        /// tail, such as the last 4 bytes of a 36-byte list, does not fit it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] DATA_Content;              //传输数据
        public _34H_byTANK(int i)
        {
            S_OFFSET = new byte[2];
            DATA_Content = new byte[16];
        }
    }
}
