/*
 * Holds the old and new details for a scanner replacement, each side parsed from one
 * comma-separated string.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// スキャナ交換通知クラス
    /// </summary>
    public class ScannerSwapObj
    {
        public string OldName;
        public string OldSerial; 
        public string OldDest; 
        public string NewName;
        public string NewSerial;
        public string NewDest;

        public ScannerSwapObj(string OldInfo, string NewInfo)
        { 
            //スキャナ名、スキャナシリアル、仕向け地はカンマ区切りで渡ってくる
            //1,2,3,4,5,6 に分割する
            string[] strOld = OldInfo.Split(',');
            string[] strNew = NewInfo.Split(',');

            // Fields are name, serial and destination in that order, so "A,123,X" gives OldName A,
            // OldSerial 123 and OldDest X; parts past the third are ignored, and fewer than three
            // throws IndexOutOfRangeException out of the constructor.
            this.OldName = strOld[0];
            this.OldSerial = strOld[1];
            this.OldDest = strOld[2];
            this.NewName = strNew[0];
            this.NewSerial = strNew[1];
            this.NewDest = strNew[2]; 
        }

    }
}
