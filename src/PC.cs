/*
 * Plain structs of string, bool and int fields, one or two per command code from 0x30 to 0x36.
 * Structure fills the _31H to _34H _byPC types from byte-field structs, and reads the _30H, _32H,
 * _33H and _34H _PCby types to build byte-field structs, converting each field with ConvertBCD.
 */
namespace JallaVo
{
    /// <summary>
    /// Structure turns _BL_VER into two bytes and the other three versions into one byte each.
    /// Every field must be non-null, because ToString is called on it there.
    /// </summary>
    public struct _30H_PCby
    {
        public string _BL_VER;                     //前三个字典文件版本
        public string _WH_VER;                     //黑名单版本
        public string _PRC_VER;                    //单价表版本
        public string _Sta_VER;                    //工作状态字典文件版本
    }
    /// <summary>
    /// St0 sets only _St, St1 also sets the 0x01 group, and St2 sets _St, _NZN and the 0x02 group.
    /// Any field that is not set stays null.
    /// </summary>
    public struct _31H_byPC
    {
        //0x00
        public string _St;
        //0x01
        public string _NZN;
        public string _LEN;
        public string _ASN;
        public string _CardSt;
        public string _BAL;
        //0x02
        public string _P_UNIT;
        public string _AMN;
        public string _VOL;
        public string _PRC;
    }
    public struct _32H_PCby
    {
        public bool _RESULT;                             //流水上传结果
    }
    /// <summary>
    /// Each field is the string form of the matching _32H_TANKby field. _POST_TTC comes from
    /// POSP_TTC, and the _PASM_ fields come from PSAM_ fields.
    /// </summary>
    public struct _32H_byPC
    {
        public string _POST_TTC;                 //终端交易计数器
        public string _T_TYPE;                   //终端机类型
        public string _TIME;                     //终端机时间
        public string _ASN;                      //用户卡号
        public string _BAL;                      //余额
        public string _AMN;                      //本次扣款金额
        public string _CTC;                      //用户卡交易计数器
        public string _TAC;                      //终端验证码
        public string _GMAC;                      //用户卡脱机交易验证码
        public string _PASM_TAC;                      //用户验证码
        public string _PASM_ASN;                      //安全模块号
        public string _PASM_TID;                      //安全模块终端号
        public string _PASM_TTC;                      //安全模块交易计数器
        public string _DS;                      //交易日期
        public string _UNIT;                      //交易加油机桩号
        public string _C_TYPE;                      //油品品牌
        public string _VER;                      //油品牌号
        public string _NZN;                      //枪序号
        public string _G_CODE;                      //油品编号
        public string _VOL;                      //加油量
        public string _PRC;                      //油品单价
        public string _EMP;                      //加油枪帐面余量
        public string _V_TOT;                      //加油枪累计加油量
        public string _RFU;                      //保留字节
        public string _T_MAC;                      //终端验证码
    }
    public struct _33H_PCby
    {
        /// <summary>
        /// This is the only int field here. Structure passes its decimal text to StrToHex to get
        /// four bytes.
        /// </summary>
        public int _BL_LEN;                      //黑名单长度
    }
    public struct _33H_byPC
    {
        public string _IBL_VER;                      //增加的黑名单版本
    }
    /// <summary>
    /// Structure packs these four strings into the 0x34 byte struct; _DATA_Content goes through
    /// ConvertFrom rather than StrToHex.
    /// </summary>
    public struct _34H_PCby
    {
        public string _Content;                  //数据内容（0基本信息，1黑名单，2工作状态）
        public string _S_OFFSET;                 //起始偏移
        public string _SEG;                      //本次传输长度
        public string _DATA_Content;                      //传输数据
    }
    /// <summary>
    /// Filled from the 0x34 byte struct; unlike _34H_PCby, it has no data field.
    /// </summary>
    public struct _34H_byPC
    {
        public string _Content;                  //数据内容（0基本信息，1黑名单，2工作状态）
        public string _S_OFFSET;                 //起始偏移
        public string _SEG;                      //本次传输长度
    }
    public struct _35H_PCby
    {
        public string _M_FLAG;                   //结果标志
        public string _ASN;                      //卡号
        public string _BAL;                      //余额
        public string _AMN;                      //本次扣款金额
        public string _CTC;                      //用户卡交易计数器
        public string _DS;                      //交易日期
        public string _TIME;                      //交易时间
        public string _GMAC;                      //用户卡脱机交易验证码
        public string _PSAM_TID;                      //安全模块终端号
        public string _PSAM_TTC;                      //安全模块交易计数器
    }
    public struct _35H_byPC
    {
        public string _ASN;                      //卡号
        public string _BAL;                      //余额
        public string _CTC;                      //用户卡交易计数器
        public string _DS;                      //交易日期
        public string _TIME;                      //交易时间
    }
    public struct _36H_PCby
    {
        public string _ASN;                      //卡号
        public string _M_FLAG;                   //结果标识
    }
    public struct _36H_byPC
    {
        public string _ASN;                      //卡号
    }
}
