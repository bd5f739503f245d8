/*
 * Turns a binary status record, given either as a hyphen-separated hex string or as raw bytes,
 * into one object whose dtype says which group of fields is valid. Both constructors hand the
 * bytes to FillMyData, which reads a 16-byte product name and then a four-byte identifier at
 * offset 16 that selects the error, change or count layout from offset 20 on. Any exception while
 * parsing is caught by the constructors and turns the object into SOPDATA_INVAL, so callers check
 * dtype before reading the other fields.
 */
using System;
using System.Text;
using jp.co.teldanex.AriesManager.AriesUtil;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Info情報クラス
    /// </summary>
    public class Bin2SOPObj
    {
        /// <summary>
        /// 16進データ格納クラス
        /// </summary>

        public const byte FROM_TWAIN_BIT = 127;

        /// <remarks>
        /// SOP情報構造体 固定値
        /// </remarks>
        private const uint STRUCT_ERROR = 0;
        /// <summary>
        /// Identifier values matched by the switch in FillMyData against the four bytes at offset
        /// 16.
        /// </summary>
        private const uint STRUCT_CHNGE = 0x534F5043;
        private const uint STRUCT_COUNT = 0x45524731;

        /// <remarks>
        /// 共通プロパティ
        /// </remarks>
        public string sPid;
        public uint dwParam;

        /// <remarks>
        /// ERRORの場合のプロパティ
        /// </remarks>
        public byte bSense;
        public byte bASC;
        public byte bASCQ;
        public byte bHwStatus;
        public uint dwSerialNumber;
        public string logFileName;


        /// <remarks>
        /// CHNGEの場合のプロパティ
        /// </remarks>
        public uint dwChanged;

        /// <remarks>
        /// COUNTの場合のプロパティ
        /// </remarks>
        public uint dwFunction;
        public uint dwPageCount;

        /// <remarks>
        /// 判定メンバ
        /// </remarks>
        public TYPE dtype ;
        /// <summary>
        /// A one-element char array holds only '\0', so TrimEnd strips trailing NUL padding from
        /// the 16-byte product name.
        /// </summary>
        private char[] chTrims = new char[1];

        [FlagsAttribute]
        //Flag属性は2倍の倍数でのみ指定可能のためUnsigned32型を使用
        public enum READSTAT : System.UInt32
        {
            /// <summary>
            /// Each member is a single bit, so states combine with OR; for example 0x0001 | 0x0004
            /// gives 0x0005, meaning job start and job end together.
            /// </summary>
            FT_FNC_STARTREADJOB = 0x0001,  // 0000 0000 0000 0001
            FT_FNC_READONEPAPER = 0x0002,  // 0000 0000 0000 0010
            FT_FNC_ENDREADJOB = 0x0004,  // 0000 0000 0000 0100
            FT_FNC_MFOCCURRED = 0x0008  // 0000 0000 0000 1000
        }

        /// <summary>
        /// 判定用列挙型
        /// </summary>
        public enum TYPE : int
        {
            SOPDATA_INVAL = 0,
            SOPDATA_ERROR = 1,
            SOPDATA_CHNGE = 2,
            SOPDATA_COUNT = 3
        }

        /// <summary>
        /// 16進データ格納
        /// </summary>
        public Bin2SOPObj(string strSrcBin, AMTrace trace)
        {
            String logHeader = "Bin2SOPObj.Bin2SOPObj(string)";
            trace.Detail(logHeader, "start.");

            // Expects the form BitConverter.ToString produces, such as "0A-FF-10", and each piece
            // becomes one byte. Splitting happens before the try, so a null string throws out of
            // the constructor instead of giving SOPDATA_INVAL.
            String[] sz16Bin = strSrcBin.Split('-');
            byte[] byBin = new byte[sz16Bin.Length];

            try
            {
                //16進文字列⇒バイナリデータにパース
                for (int i = 0; i < sz16Bin.Length; i++)
                {
                    // A piece that is not valid hex, or is above FF such as "100", throws and is
                    // caught below.
                    byBin[i] = Convert.ToByte(sz16Bin[i], 16);
                }

                FillMyData(byBin, trace);
            }
            catch
            {
                // Fields assigned before the failure keep their values; only dtype marks them
                // unusable.
                trace.Info(logHeader, "Bin2SOPObj(string) catch Exception...return SOPDATA_INVAL");
                this.dtype = TYPE.SOPDATA_INVAL;
            }
            finally
            {
                trace.Detail(logHeader, "end.");
            }
        }

        /// <summary>
        /// Same as the string form without the hex parsing; a null array fails inside FillMyData
        /// and ends as SOPDATA_INVAL.
        /// </summary>
        public Bin2SOPObj(byte[] bySrcBin, AMTrace trace)
        {
            String logHeader = "Bin2SOPObj.Bin2SOPObj(byte[])";
            trace.Detail(logHeader, "start.");

            try
            {
                FillMyData(bySrcBin, trace);
            }
            catch
            {
                trace.Info(logHeader, "Bin2SOPObj(byte[]) catch Exception...return SOPDATA_INVAL");
                this.dtype = TYPE.SOPDATA_INVAL;
            }
            finally
            {
                trace.Detail(logHeader, "end.");
            }
        }

        private void FillMyData(byte[] byData, AMTrace trace) 
        {
            String logHeader = "Bin2SOPObj.FillMyData";

            //データ量が足りなかったら無効データ
            if (byData.Length < 20)
            {
                // Twenty bytes cover only the 16-byte name plus the four-byte identifier; each
                // layout's payload length is checked only by the reads below, which throw when the
                // array is short.
                this.dtype = TYPE.SOPDATA_INVAL;
                trace.Detail(logHeader, "Datasize is too short");
                return;
            }
            
            //機種名のパース
            this.sPid = Encoding.ASCII.GetString(byData, 0, 16);
            this.sPid = this.sPid.TrimEnd(this.chTrims);
            // A name made only of NUL bytes trims to empty and marks the record invalid.
            if (this.sPid.Length == 0)
            {
                this.dtype = TYPE.SOPDATA_INVAL;
                trace.Detail(logHeader, "Lost Product name");
                return;
            }

            //識別子のパース
            this.dwParam = BitConverter.ToUInt32(byData, 16);
            // BitConverter reads in the machine's byte order, so the identifier constants are
            // compared with the four bytes as laid out on this platform.
            switch (this.dwParam)
            {
                //エラー時情報構造体
                case STRUCT_ERROR: 
                    // dtype is set before the payload reads; the error layout needs 28 bytes, and
                    // with fewer a read throws, so the constructors overwrite dtype with
                    // SOPDATA_INVAL.
                    this.dtype = TYPE.SOPDATA_ERROR;

                    //エラー時情報のパース
                    this.bSense = byData[20];
                    this.bASC = byData[21];
                    this.bASCQ = byData[22];
                    this.bHwStatus = byData[23];
                    this.dwSerialNumber = BitConverter.ToUInt32(byData, 24);
                    return;

                //交換通知構造体
                case STRUCT_CHNGE: 
                    // The change layout needs 24 bytes for dwChanged at offset 20.
                    this.dtype = TYPE.SOPDATA_CHNGE;

                    //交換通知情報のパース
                    this.dwChanged = BitConverter.ToUInt32(byData, 20);
                    return;

                //カウント通知構造体
                case STRUCT_COUNT: 
                    this.dtype = TYPE.SOPDATA_COUNT;

                    //カウント通知情報のパース
                    this.dwFunction = BitConverter.ToUInt32(byData, 20);
                    // dwPageCount follows dwFunction at offset 24, so a count record shorter than
                    // 28 bytes throws here after dwFunction is already set.
                    this.dwPageCount = BitConverter.ToUInt32(byData, 24);
                    return;

                //上記以外は不明扱い
                default:
                    // Unknown identifiers leave sPid and dwParam filled but mark the record
                    // invalid.
                    this.dtype = TYPE.SOPDATA_INVAL;
                    return;
            }
        }
    }
}
