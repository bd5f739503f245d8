/*
 * Keeps the settings of one update module as text values in a Hashtable keyed by their prefix,
 * such as "updatevl=", and converts them to and from a comma-separated list of quoted
 * "prefix+value" fields. The string constructor parses such a list, and ToString writes one back.
 * Typed properties read and write the same table through SetValue and GetValue. Numbers are stored
 * as text and parsed on each read, and string setters check lengths before storing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    //UpdateModulesで使用する変数をまとめたクラス
    # region AMUpdateModuleInfo

    public class AMUpdateModuleInfo
    {
        /// <summary>
        /// Each key keeps its trailing '=', so it serves both as the prefix matched during parsing
        /// and as the Hashtable key and ToString label.
        /// </summary>
        private const string KEY_UPDATE_TYPE = "releasetype=";
        private const string KEY_UPDATE_VL = "updatevl=";
        private const string KEY_UPDATE_DSP_VL = "updatedspvl=";
        private const string KEY_UPDATE_ENV = "updateenv=";
        private const string KEY_UPDATE_SUPPORTSTATUS = "updateSupportStatus=";
        private const string KEY_UPDATE_EXTERNALINFO = "updateExternalInfo=";


        //メンバ変数
        Hashtable updateModuleInfoValue;

        /// <summary>
        /// Leaves the table null, so getters return "" or 0 and ToString returns "" until a value
        /// is set.
        /// </summary>
        public AMUpdateModuleInfo()
        {
        }

        public AMUpdateModuleInfo(string modulesInfo)
        {
            if(modulesInfo != null && modulesInfo != "")
            {
                //前後のスペース等を自動的にカットして分解する。
                modulesInfo.Trim();
                // TextFieldParser comes from Microsoft.VisualBasic.FileIO and handles quoted
                // fields, so a field like "updateExternalInfo=a,b" keeps its comma.
                using (TextReader textReader = new StringReader(modulesInfo))
                {
                    using (TextFieldParser txtBuffer = new TextFieldParser(textReader))
                    {
                        //Parseの方法を設定する
                        txtBuffer.TextFieldType = FieldType.Delimited;
                        txtBuffer.SetDelimiters(",");

                        //quotesはtrueにしておく
                        txtBuffer.HasFieldsEnclosedInQuotes = true;

                        //空白などの削除を自動的に行う
                        txtBuffer.TrimWhiteSpace = true;

                        // ReadFields returns one record per input line, so input spread over
                        // several lines is merged into the same table.
                        while (txtBuffer.EndOfData != true)
                        {
                            string[] txtLine;
                            txtLine = txtBuffer.ReadFields();
                            foreach (string buff in txtLine)
                            {
                                // Empty fields, such as one left by a trailing comma, are skipped.
                                if (buff != null &&  buff != "")
                                {
                                    // Prefixes are tested in order and only at position 0. A field
                                    // matching no prefix is ignored, and a repeated key keeps its
                                    // last value. "updatedspvl=" is not caught by the "updatevl="
                                    // test because the two differ at their eighth character.
                                    if (buff.IndexOf(KEY_UPDATE_TYPE) == 0)
                                    {
                                        // Values parsed here go straight to SetValue, so the
                                        // property setters' length checks and numeric conversions
                                        // are not applied.
                                        SetValue(KEY_UPDATE_TYPE, buff.Substring(KEY_UPDATE_TYPE.Length));
                                    }
                                    else if (buff.IndexOf(KEY_UPDATE_VL) == 0)
                                    {
                                        SetValue(KEY_UPDATE_VL, buff.Substring(KEY_UPDATE_VL.Length));
                                    }
                                    else if (buff.IndexOf(KEY_UPDATE_DSP_VL) == 0)
                                    {
                                        SetValue(KEY_UPDATE_DSP_VL, buff.Substring(KEY_UPDATE_DSP_VL.Length));
                                    }
                                    else if (buff.IndexOf(KEY_UPDATE_ENV) == 0)
                                    {
                                        SetValue(KEY_UPDATE_ENV, buff.Substring(KEY_UPDATE_ENV.Length));
                                    }
                                    else if (buff.IndexOf(KEY_UPDATE_SUPPORTSTATUS) == 0)
                                    {
                                        SetValue(KEY_UPDATE_SUPPORTSTATUS, buff.Substring(KEY_UPDATE_SUPPORTSTATUS.Length));
                                    }
                                    else if (buff.IndexOf(KEY_UPDATE_EXTERNALINFO) == 0)
                                    {
                                        SetValue(KEY_UPDATE_EXTERNALINFO, buff.Substring(KEY_UPDATE_EXTERNALINFO.Length));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns all six values through the properties, so an overlong string raises AMException
        /// before the remaining values are set.
        /// </summary>
        public AMUpdateModuleInfo(int parentReleaseType, string parentUpdateVL, string parentUpdateDspVL, string parentEnv, int parentSupportStatus, string parentExternalInfo)
        {
            ReleaseType = parentReleaseType;
            UpdateVL = parentUpdateVL;
            UpdateDspVL = parentUpdateDspVL;
            UpdateEnv = parentEnv;
            SupportStatus = parentSupportStatus;
            ExternalInfo = parentExternalInfo;
        }

        public int ReleaseType
        {
            get {
                // A missing key reads as 0. A stored non-numeric text, possible after parsing,
                // makes int.Parse throw on every read.
                string rType = GetValue(KEY_UPDATE_TYPE);
                if (rType == null || rType == "")
                {
                    return 0;
                }
                return int.Parse(rType);
            }
            set { SetValue(KEY_UPDATE_TYPE, value.ToString()); }
        }

        public string UpdateVL
        {
            get { return GetValue(KEY_UPDATE_VL); }
            // Null is stored as "". Lengths up to 512 characters are accepted, and 513 or more
            // throws AMException as a Warning.
            set {
                if (value == null || value == "")
                {
                    value = "";
                }
                else if (512 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                       "UpdateVL " + value + " has invalid length.");
                }
                SetValue(KEY_UPDATE_VL, value);
            }
        }

        public string UpdateDspVL
        {
            get { return GetValue(KEY_UPDATE_DSP_VL);}
            set {
                if (value == null || value == "")
                {
                    value = "";
                }
                else if (512 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                       "UpdateDspVL " + value + " has invalid length.");
                }
                SetValue(KEY_UPDATE_DSP_VL, value);
            }
        }

        public string UpdateEnv
        {
            get { return GetValue(KEY_UPDATE_ENV);}
            set {
                if (value == null || value == "")
                {
                    value = "";
                }
                else if (512 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                       "UpdateEnv " + value + " has invalid length.");
                }
                SetValue(KEY_UPDATE_ENV, value);
            }
        }

        public int SupportStatus
        {
            get {
                string supstat = GetValue(KEY_UPDATE_SUPPORTSTATUS);
                if (supstat == null || supstat == "")
                {
                    return 0;
                }
                return int.Parse(supstat);
            }
            set { SetValue(KEY_UPDATE_SUPPORTSTATUS, value.ToString()); }
        }

        public string ExternalInfo
        {
            get { return GetValue(KEY_UPDATE_EXTERNALINFO);}
            set
            {
                if (value == null || value == "")
                {
                    value = "";
                }
                else if (1024 < value.Length)
                {
                    throw new AMException(AMExceptionType.Warning, AMExceptionCause.InvalidValue,
                       "ExternalInfo " + value + " has invalid length.");
                }
                SetValue(KEY_UPDATE_EXTERNALINFO, value);
            }
        }

        /// <summary>
        /// The table is created on the first write. Remove followed by Add replaces an existing
        /// value instead of letting Add throw on a duplicate key.
        /// </summary>
        private void SetValue(string key, string value)
        {
            if (updateModuleInfoValue == null)
            {
                updateModuleInfoValue = new Hashtable();
            }

            if (updateModuleInfoValue.ContainsKey(key))
            {
                updateModuleInfoValue.Remove(key);
            }
            updateModuleInfoValue.Add(key, value);
        }

        /// <summary>
        /// Callers must pass the key with its '='. A null table, a missing key and a stored "" all
        /// return "", so callers cannot tell them apart.
        /// </summary>
        public string GetValue(string key)
        {
            if (updateModuleInfoValue == null)
            {
                return "";
            }
            string value = (string)updateModuleInfoValue[key];
            if (value == null || value == "")
            {
                return "";
            }
            return value;
        }

        /// <summary>
        /// Copying through the properties always fills all six keys. A source parsed from only
        /// "updatevl=1.0" yields a clone whose ToString also includes "releasetype=0" and
        /// "updateSupportStatus=0". The setters' limits also apply here, so an overlong value taken
        /// in by the parser makes Clone throw.
        /// </summary>
        public AMUpdateModuleInfo Clone()
        {
            AMUpdateModuleInfo clone = new AMUpdateModuleInfo();
            clone.ReleaseType = this.ReleaseType;
            clone.UpdateVL = this.UpdateVL;
            clone.UpdateDspVL = this.UpdateDspVL;
            clone.UpdateEnv = this.UpdateEnv;
            clone.SupportStatus = this.SupportStatus;
            clone.ExternalInfo = this.ExternalInfo;

            return clone;
        }

        public override string ToString()
        {
            if (updateModuleInfoValue == null)
            {
                return "";
            }
            ArrayList infolist = new ArrayList();
            string buff = "";
            // Hashtable key order is not defined, so the field order of the output may differ from
            // the input.
            foreach (string de in updateModuleInfoValue.Keys)
            {
                // Each field is wrapped in quotes, e.g. "\"updatevl=1.0\"", which lets the string
                // constructor read it back even when the value contains commas.
                buff = "\"" + de + GetValue(de) + "\"";
                infolist.Add(buff);
            }

            return String.Join(",", (string[])infolist.ToArray(typeof(String)));

        }
    }
#endregion


}
