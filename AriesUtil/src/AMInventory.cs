/*
 * Converts a scanner inventory between two forms: an array of "key=value" strings and five typed
 * parts (base data, update data, consumables, statistics and extra scanner entries). The
 * string-array constructor first builds empty parts. It then matches each line by key prefix and
 * stores the parsed value, collecting repeated statistics and extra-scanner lines. Finally it
 * derives a few fields and calls Validate, which enforces the required fields for each scanner
 * type. ToStringArray writes the parts back as key lines, sending a non-Network scanner's module
 * data through helpers keyed by release type; Export and ToString are built on it.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Management;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
  /// <summary>
  /// インベントリクラスです。
  /// </summary>
  public class AMInventory
  {
    /// <summary>
    /// スキャナ基本情報。
    /// </summary>
    public InventoryBase invBase;
    /// <summary>
    /// アップデート情報。
    /// </summary>
    public InventoryUpdate invUpdate;
    /// <summary>
    /// 消耗品情報。
    /// </summary>
    public InventoryConsumable invConsumable;
    /// <summary>
    /// 稼働状況情報。
    /// </summary>
    public InventoryStatistics invStatistics;
    /// <summary>
    /// 拡張スキャナ情報。
    /// </summary>
    public InventoryExternalScannerInfoList invExternalScannerInfoList;

    #region "AMInventory"

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    public AMInventory()
    {
      // The parameterless constructor only allocates the five parts, so each field starts with
      // whatever default its class gives it. The parsing constructor chains here first so every
      // branch of its loop can assign into an existing part without a null check. The fields are
      // public, so callers can also fill or replace parts directly and then call Export, which
      // validates before writing.
      invBase = new InventoryBase();
      invUpdate = new InventoryUpdate();
      invConsumable = new InventoryConsumable();
      invStatistics = new InventoryStatistics();
      invExternalScannerInfoList = new InventoryExternalScannerInfoList();
    }

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="inventory">スキャナから収集されたインベントリ</param>
    /// <exception cref="AMException">スキャナから収集されたインベントリの情報が不正な場合。</exception>
    public AMInventory(String[] inventory)
      : this()
    {
      // A null array is reported as AMException with cause InvalidData. An empty array passes this
      // check and runs no loop iterations. It then fails in Validate, because no MAC address was
      // set. Elements are not checked for null; a null element makes the first IndexOf call throw
      // NullReferenceException.
      if (inventory == null)
      {
        throw new AMException(AMExceptionType.Warning,
            AMExceptionCause.InvalidData, "inventory is null.");
      }

      // Collects one AMStatistics per statisticslist line, in the order the lines arrive. It is
      // assigned to invStatistics only after the loop, so the result is an empty list rather than
      // null when no such line exists.
      ArrayList statisticsArray = new ArrayList();
	  // Maps the integer index written before the second '=' of each externalScannerInfo line to
	  // one AMExternalScannerInfo, so several lines with the same index add data to a single
	  // object. Keys are boxed int values, and Hashtable compares them by value, which lets the
	  // later ContainsKey(int) calls find them.
	  Hashtable ExtraScannInfoHashtable = new Hashtable();
		  
          // Each line goes to the first branch whose key prefix it starts with; a line matching no
          // prefix is skipped without error. A key that appears twice overwrites the earlier value
          // for scalar fields, while addin, statisticslist and externalScannerInfo lines
          // accumulate. Any exception thrown inside a branch ends the whole constructor, so one
          // bad value rejects the inventory.
          for (int i = 0; i < inventory.Length; i++)
          {
              String data = inventory[i];
			  // IndexOf(...) == 0 tests whether the line begins with the key.
			  // Substring(key.Length) then takes everything after it, including any further '='
			  // characters; for example "unique=AB=C" gives "AB=C". The keys are matched with the
			  // letter case shown, so "Unique=" reaches no branch and is ignored.
			  if (data.IndexOf("unique=") == 0)
              {
                  invBase.UniqueID = data.Substring("unique=".Length);
			  }
              else if (data.IndexOf("mac=") == 0)
              {
                  invBase.MacAddress = data.Substring("mac=".Length);
              }
              else if (data.IndexOf("ip=") == 0)
              {
                  // The text after "ip=" is handed to AMUtil.DotToIPAddress. Any exception it
                  // raises on malformed text is not wrapped here and leaves the constructor
                  // unchanged. Validate later rejects the inventory if IpAddress is still null.
                  invBase.IpAddress =
                    AMUtil.DotToIPAddress(data.Substring("ip=".Length));
              }
              else if (data.IndexOf("mask=") == 0)
              {
                  // Same pattern for the netmask: it is converted by AMUtil.ToNetmask, errors are
                  // not wrapped, and Validate requires a non-null result.
                  invBase.Netmask =
                    AMUtil.ToNetmask(data.Substring("mask=".Length));
              }
              else if (data.IndexOf("proto=") == 0)
              {
                  String protocolStr = data.Substring("proto=".Length);
                  // Only the exact lowercase strings "http" and "https" are accepted. "HTTP", or
                  // "https" with a trailing space, reaches the else branch and raises
                  // InvalidValue. GetProtocolString writes back exactly these two spellings.
                  if (protocolStr.Equals("http"))
                  {
                      invBase.Protocol = AMProtocol.HTTP;
                  }
                  else if (protocolStr.Equals("https"))
                  {
                      invBase.Protocol = AMProtocol.HTTPS;
                  }
                  else
                  {
                    // The message includes the rejected text, e.g. "Invalid Protocol ftp.", and
                    // the cause is InvalidValue, unlike the enum-valued keys further down, which
                    // use InvalidData.
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                      "Invalid Protocol " + protocolStr + ".");
                  }
              }
              else if (data.IndexOf("port=") == 0)
              {
                  String portStr = data.Substring("port=".Length);
                  try
                  {
                      // int.Parse accepts an optional sign and surrounding white space, so "port=
                      // 8080" yields 8080. "port=80a" (FormatException) and "port=99999999999"
                      // (OverflowException, beyond int range) are both caught and turned into
                      // AMException "Invalid Port ...". Validate treats a Port of -1 as missing
                      // for Network scanners, so an explicit "port=-1" parses here but fails
                      // there.
                      invBase.Port = int.Parse(portStr);
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                    "Invalid Port " + portStr + ".");
                  }
              }
              else if (data.IndexOf("name=") == 0)
              {
                  // Stored as given, possibly empty. Validate rejects a null or empty name for
                  // every scanner type.
                  invBase.Name = data.Substring("name=".Length);
              }
              else if (data.IndexOf("type=") == 0)
              {
                  // ScannerTypeName is free text from the "type=" line and is separate from the
                  // numeric "scannertype=" line that selects the enum. For Image scanners,
                  // Validate requires it to be non-empty.
                  invBase.ScannerTypeName = data.Substring("type=".Length);
              }
              else if (data.IndexOf("system=") == 0)
              {
                  // SystemUpdateVL is written back by ToStringArray only for Network scanners, as
                  // "system=".
                  invUpdate.SystemUpdateVL = data.Substring("system=".Length);
              }
              else if (data.IndexOf("addin=") == 0)
              {
                  // Every addin line appends a new AMAddinInfo built from its text, so order and
                  // duplicates are kept; errors from the AMAddinInfo constructor are not wrapped
                  // here. ToStringArray writes these entries back for Network scanners through
                  // each entry's GetAppID.
                  AMAddinInfo addinInfo =
                    new AMAddinInfo(data.Substring("addin=".Length));
                  invUpdate.appUpdateID.Add(addinInfo);
              }
              else if (data.IndexOf("firm=") == 0)
              {
                  // For Image scanners this value does not stay in FirmVL: after the loop it is
                  // copied to update release type 20 and FirmVL is cleared.
                  invUpdate.FirmVL = data.Substring("firm=".Length);
              }
              else if (data.IndexOf("pad=") == 0)
              {
                  String padAssemblyStr = data.Substring("pad=".Length);
                  try
                  {
                      // The consumable counters follow the same parse-or-throw pattern as the
                      // port. A non-integer or out-of-range value aborts with InvalidValue and a
                      // message naming the field. ToStringArray omits the pad line when the value
                      // is -1.
                      invConsumable.PadAssembly = int.Parse(padAssemblyStr);
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                      "Invalid PadAssembly " + padAssemblyStr + ".");
                  }
              }
              else if (data.IndexOf("pick=") == 0)
              {
                  String pickRollerStr = data.Substring("pick=".Length);
                  try
                  {
                      // Same rule for the pick roller counter. Its key "pick=" does not collide
                      // with "pickrollerstatus=", because the prefix requires '=' right after
                      // "pick".
                      invConsumable.PickRoller = int.Parse(pickRollerStr);
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                      "Invalid PickRoller " + pickRollerStr + ".");
                  }
              }
              else if (data.IndexOf("tt=") == 0)
              {
                  String totalThroughputStr = data.Substring("tt=".Length);
                  try
                  {
                      // TotalThroughput is written back for both scanner types whenever it is not
                      // -1.
                      invBase.TotalThroughput = int.Parse(totalThroughputStr);
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                    "Invalid TotalThroughput " + totalThroughputStr + ".");
                  }
              }
              else if (data.IndexOf("dor=") == 0)
              {
                  String dateOfRegistrationStr =
                    data.Substring("dor=".Length);
                  try
                  {
                      // DateTime.Parse uses the current culture. If the text carries a "Z" or an
                      // offset, the result is already local time and ToLocalTime leaves it
                      // unchanged. If it has no zone at all, the kind is Unspecified, and
                      // ToLocalTime treats it as UTC and shifts it by the local offset.
                      // ToStringArray writes the value back in UTC with a zone marker, so a round
                      // trip keeps the same instant.
                      DateTime dateOfRegistration =
                        DateTime.Parse(dateOfRegistrationStr);
                      invBase.DateOfRegistration = dateOfRegistration.ToLocalTime();
                      // The flag, not the DateTime value, decides whether ToStringArray writes the
                      // "dor=" line, because a DateTime cannot be null. It is set only after
                      // parsing and conversion succeed.
                      invBase.IsSetDateOfRegistration = true;
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                    "Invalid DateOfRegistration " + dateOfRegistrationStr + ".");
                  }
              }
              else if (data.IndexOf("cot=") == 0)
              {
                  String cumulativeOnTimeStr = data.Substring("cot=".Length);
                  try
                  {
                      // CumulativeOnTime is exported only for Network scanners, and only when it
                      // is not -1.
                      invBase.CumulativeOnTime = int.Parse(cumulativeOnTimeStr);
                  }
                  catch
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                      "Invalid CumulativeOnTime " + cumulativeOnTimeStr + ".");
                  }
              }
              else if (data.IndexOf("aps=") == 0)
              {
                  String appliedSettingStr = data.Substring("aps=".Length);
                  // Unlike the bool.Parse fields further down, this comparison is exact and
                  // case-sensitive, so "True" raises InvalidValue. ToStringArray always writes
                  // "aps=true" or "aps=false" for Network scanners, matching this check.
                  if (appliedSettingStr.Equals("true"))
                  {
                      invUpdate.AppliedSetting = true;
                  }
                  else if (appliedSettingStr.Equals("false"))
                  {
                      invUpdate.AppliedSetting = false;
                  }
                  else
                  {
                    throw new AMException(AMExceptionType.Warning,
                    AMExceptionCause.InvalidValue,
                      "Invalid AppliedSetting " + appliedSettingStr + ".");
                  }
              }
              else if (data.IndexOf("fbfirm=") == 0)
              {
                  invUpdate.FbFirmVL = data.Substring("fbfirm=".Length);
              }
              else if (data.IndexOf("fbtt=") == 0)
              {
                  String fbTotalThroughputStr = data.Substring("fbtt=".Length);
                  try
                  {
                      // A malformed fbtt value does not stop parsing; FbTotalThroughput keeps its
                      // earlier value. ToStringArray leaves the line out while that value is -1.
                      invBase.FbTotalThroughput = int.Parse(fbTotalThroughputStr);
                  }
                  catch
                  {
                      // 取得できなかった場合は、デフォルト値を使用する
                  }
              }
              else if (data.IndexOf("rttt=") == 0)
              {
                  String rtTotalThroughputStr = data.Substring("rttt=".Length);
                  try
                  {
                      // Same lenient rule as fbtt, applied to the rttt counter.
                      invBase.RtTotalThroughput = int.Parse(rtTotalThroughputStr);
                  }
                  catch
                  {
                      // 取得できなかった場合は、デフォルト値を使用する
                  }
              }
              else if (data.IndexOf("fbbud=") == 0)
              {
                  String fbBeginningUseDayStr = data.Substring("fbbud=".Length);
                  try
                  {
                      DateTime beginningUseDayStr =
                        DateTime.Parse(fbBeginningUseDayStr);
                      // Converted to local time like the date of registration. A failed parse
                      // leaves IsSetFbBeginningUseDay false, so the "fbbud=" line is later omitted
                      // instead of the inventory being rejected.
                      invBase.FbBeginningUseDay = beginningUseDayStr.ToLocalTime();
                      invBase.IsSetFbBeginningUseDay = true;
                  }
                  catch
                  {
                      // 取得できなかった場合は、デフォルト値を使用する
                  }
              }
              else if (data.IndexOf("sendinventorydatetime=") == 0)
              {
                  String sendInventoryDateTimeStr = data.Substring("sendinventorydatetime=".Length);
                  try
                  {
                      DateTime sendInventoryDateTime = DateTime.Parse(sendInventoryDateTimeStr);
                      invBase.SendInventoryDateTime = sendInventoryDateTime.ToLocalTime();
                      // The IsSendInventoryDateTime flag controls export of this timestamp. It
                      // becomes true only when parsing succeeds; a bad value is ignored, as with
                      // fbbud.
                      invBase.IsSendInventoryDateTime = true;
                  }
                  catch
                  {
                      // 取得できなかった場合は、デフォルト値を使用する
                  }
              }
              else if (data.IndexOf("security=") == 0)
              {
                  invUpdate.SecurityVL = data.Substring("security=".Length);
              }
              else if (data.IndexOf("option=") == 0)
              {
                  // Option and SecurityVL are kept as raw text and written back only for Network
                  // scanners, and only when not null.
                  invUpdate.Option = data.Substring("option=".Length);
              }
              else if (data.IndexOf("addinmaxinstall=") == 0)
              {
                  String appMaxInstallStr = data.Substring("addinmaxinstall=".Length);
                  try
                  {
                      // Unlike most optional counters, AppMaxInstall is written back
                      // unconditionally for Network scanners. Whatever value it holds, parsed or
                      // initial, appears in the "addinmaxinstall=" line.
                      invBase.AppMaxInstall = int.Parse(appMaxInstallStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid AppMaxInstall " + appMaxInstallStr + ".");
                  }
              }
              else if (data.IndexOf("issupportappsettingupdate=") == 0)
              {
                  String isSupportAppSettingUpdateStr = data.Substring("issupportappsettingupdate=".Length);
                  try
                  {
                      // bool.Parse accepts "true" or "false" in any letter case, with surrounding
                      // white space; anything else raises InvalidValue. ToStringArray writes the
                      // value with bool.ToString, giving "True" or "False", which this branch
                      // reads back.
                      invBase.IsSupportAppSettingUpdate = bool.Parse(isSupportAppSettingUpdateStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid IsSupportAppSettingUpdate " + isSupportAppSettingUpdateStr + ".");
                  }
              }
              else if (data.IndexOf("autodiscovery") == 0)
              {
                  // The key has no '=', so the rest of the line after "autodiscovery" goes
                  // straight to bool.Parse; "autodiscoveryTrue" yields true. ToStringArray writes
                  // it the same way, "autodiscovery" followed by True or False, so the two sides
                  // match. Because this is a prefix test, any other key starting with these
                  // letters that reaches this point also lands here.
                  String autoDiscoveryStr = data.Substring("autodiscovery".Length);
                  try
                  {
                      invBase.AutoDiscovery = bool.Parse(autoDiscoveryStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid autoDiscovery " + autoDiscoveryStr + ".");
                  }
              }
              else if (data.IndexOf("scannertype=") == 0)
              {
                  int scannerTypeStr = -1;
                  try
                  {
                      // The number is cast to AMScannerType, and only the Network and Image
                      // members are accepted. Casting an int to an enum never fails by itself, so
                      // the default case is what rejects any other integer. The local holds an int
                      // despite its name.
                      scannerTypeStr = int.Parse(data.Substring("scannertype=".Length));
                      switch ((AMScannerType)scannerTypeStr)
                      {
                          case AMScannerType.Network:
                              invBase.ScannerType = AMScannerType.Network;
                              break;
                          case AMScannerType.Image:
                              invBase.ScannerType = AMScannerType.Image;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid ScannerType " + data.Substring("scannertype=".Length) + ".");
                      }
                  }
              	catch
              	{
                  // This catch receives both the exception from int.Parse and the AMException
                  // thrown by the default case. It throws a fresh AMException with cause
                  // InvalidData and the same message, so callers see one error form for both a
                  // non-number and an unknown type.
                  throw new AMException(AMExceptionType.Warning,
                  AMExceptionCause.InvalidData, "Invalid ScannerType " + data.Substring("scannertype=".Length) + ".");
              	}
              }
              else if (data.IndexOf("scannericontype=") == 0)
              {
                  String scannerIconTypeStr = data.Substring("scannericontype=".Length);
                  try
                  {
                      // ToStringArray writes scannericontype only when the value differs from 1,
                      // so an inventory carrying "scannericontype=1" exports without that line.
                      invBase.ScannerIconType = int.Parse(scannerIconTypeStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid ScannerIconType " + scannerIconTypeStr + ".");
                  }
              }
              else if (data.IndexOf("serialno=") == 0)
              {
                  // Plain text fields such as serialno are stored unparsed, and a later line with
                  // the same key replaces the earlier one.
                  invBase.SerialNo = data.Substring("serialno=".Length);
              }
			  else if (data.IndexOf("fbserialno=") == 0)
              {
                  // FbSerialNo is exported only in the Network block; SerialNo is exported for
                  // every scanner type.
                  invBase.FbSerialNo = data.Substring("fbserialno=".Length);
              }
              else if (data.IndexOf("osname=") == 0)
              {
                  // For Image scanners, Validate requires OSName, OSVersion and ScannerRealName to
                  // be non-empty. ToStringArray writes them only for scanners that are not
                  // Network.
                  invBase.OSName = data.Substring("osname=".Length);
              }
              else if (data.IndexOf("osversion=") == 0)
              {
                  invBase.OSVersion = data.Substring("osversion=".Length);
              }
              else if (data.IndexOf("connectioninterface=") == 0)
              {
                  // ConnectionInterface, ErgModelName and PowerSavingSetting are likewise written
                  // back only for scanners that are not Network.
                  invBase.ConnectionInterface = data.Substring("connectioninterface=".Length);
              }
              else if (data.IndexOf("powersavingsetting=") == 0)
              {
                  String powerSavingSettingStr = data.Substring("powersavingsetting=".Length);
                  try
                  {
                      // PowerSavingSetting is an integer with the usual parse-or-throw rule, and
                      // is omitted from export when it is -1.
                      invBase.PowerSavingSetting = int.Parse(powerSavingSettingStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid PowerSavingSetting " + powerSavingSettingStr + ".");
                  }
              }
              else if (data.IndexOf("scannerrealname=") == 0)
              {
                  invBase.ScannerRealName = data.Substring("scannerrealname=".Length);
              }
			  else if (data.IndexOf("fbtype=") == 0)
              {
                  // FbScannerTypeName is exported only by the Network block, as "fbtype=".
                  invBase.FbScannerTypeName = data.Substring("fbtype=".Length);
              }
              else if (data.IndexOf("ergmodelname=") == 0)
              {
                  invBase.ErgModelName = data.Substring("ergmodelname=".Length);
              }
              else if (data.IndexOf("statisticslist=") == 0)
              {
                  String statisticsStr =
                    data.Substring("statisticslist=".Length);
                  // Each statisticslist line becomes one AMStatistics parsed by its own
                  // constructor; errors there are not wrapped. ToStringArray writes the objects
                  // back through AMStatistics.ToString, one line each, in list order.
                  AMStatistics statistics = new AMStatistics(statisticsStr);
                  statisticsArray.Add(statistics);
              }
              else if (data.IndexOf("eeprominfo=") == 0)
              {
                  String eepromInfoStr = data.Substring("eeprominfo=".Length);
                  try
                  {
                      // The value is Base64 text decoded to raw bytes. Invalid Base64 raises
                      // FormatException, which becomes InvalidValue here. ToStringArray encodes
                      // the bytes back with Convert.ToBase64String whenever the array is not null.
                      invStatistics.EepromInfo =
                        Convert.FromBase64String(eepromInfoStr);;
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid EepromInfo " + eepromInfoStr + ".");
                  }
              }
              else if (data.IndexOf("eepromcollectdatetime=") == 0)
              {
                  String eepromCollectDatetimeStr = data.Substring("eepromcollectdatetime=".Length);
                  try
                  {
                      DateTime eepromCollectDatetime =
                        DateTime.Parse(eepromCollectDatetimeStr);
                      // Handled like the date of registration: converted to local time, with the
                      // flag set on success. A bad value throws InvalidValue rather than being
                      // ignored.
                      invStatistics.EepromCollectDatetime = eepromCollectDatetime.ToLocalTime();
                      invStatistics.IsSetEepromCollectDatetime = true;
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid EepromCollectDatetime " + eepromCollectDatetimeStr + ".");
                  }
              }
              else if (data.IndexOf("currenttwaindriver=") == 0)
              {
                  // The current*= lines carry version strings for numbered release types. The
                  // number passed to SetUpdateVL is the release type that
                  // AddOldUpdateVLFormatString maps back to the same key on export. This block
                  // covers 9 to 19, 21 to 24, 26 and 27. Type 20 gets its value from the "firm="
                  // line instead, and 25 has no flat key.
                  invUpdate.SetUpdateVL(9, data.Substring("currenttwaindriver=".Length));
              }
              else if (data.IndexOf("currentisisdriver=") == 0)
              {
                  invUpdate.SetUpdateVL(10, data.Substring("currentisisdriver=".Length));
              }
              else if (data.IndexOf("currentsvrsdriver=") == 0)
              {
                  invUpdate.SetUpdateVL(11, data.Substring("currentsvrsdriver=".Length));
              }
              else if (data.IndexOf("currenthvrsdriver=") == 0)
              {
                  invUpdate.SetUpdateVL(12, data.Substring("currenthvrsdriver=".Length));
              }
              else if (data.IndexOf("currentscannercontrolruntime=") == 0)
              {
                  invUpdate.SetUpdateVL(13, data.Substring("currentscannercontrolruntime=".Length));
              }
              else if (data.IndexOf("currentscandallpro=") == 0)
              {
                  invUpdate.SetUpdateVL(14, data.Substring("currentscandallpro=".Length));
              }
              else if (data.IndexOf("currentscandallprolite=") == 0)
              {
                  invUpdate.SetUpdateVL(15, data.Substring("currentscandallprolite=".Length));
              }
              else if (data.IndexOf("currentscantosps=") == 0)
              {
                  invUpdate.SetUpdateVL(16, data.Substring("currentscantosps=".Length));
              }
              else if (data.IndexOf("currenterg=") == 0)
              {
                  invUpdate.SetUpdateVL(17, data.Substring("currenterg=".Length));
              }
              else if (data.IndexOf("currentmanual=") == 0)
              {
                  invUpdate.SetUpdateVL(18, data.Substring("currentmanual=".Length));
              }
              else if (data.IndexOf("currentagentvl=") == 0)
              {
                  invUpdate.SetUpdateVL(19, data.Substring("currentagentvl=".Length));
              }
              else if (data.IndexOf("currentimprinterfirmvl=") == 0)
              {
                  invUpdate.SetUpdateVL(21, data.Substring("currentimprinterfirmvl=".Length));
              }
              else if (data.IndexOf("currentcgafirmvl=") == 0)
              {
                  invUpdate.SetUpdateVL(22, data.Substring("currentcgafirmvl=".Length));
              }
              else if (data.IndexOf("currentfiapp=") == 0)
              {
                  invUpdate.SetUpdateVL(23, data.Substring("currentfiapp=".Length));
              }
              else if (data.IndexOf("currentsopsetting=") == 0)
              {
                  invUpdate.SetUpdateVL(24, data.Substring("currentsopsetting=".Length));
              }
              else if (data.IndexOf("currentscandallprosetting=") == 0)
              {
                  invUpdate.SetUpdateVL(26, data.Substring("currentscandallprosetting=".Length));
              }
              else if (data.IndexOf("currentagentsetting=") == 0)
              {
                  invUpdate.SetUpdateVL(27, data.Substring("currentagentsetting=".Length));
              }
              else if (data.IndexOf("twaindriverdspvl=") == 0)
              {
                  // The *dspvl= lines feed SetUpdateDspVL with the same release type numbers as
                  // the current*= lines, plus 20 through "firmdspvl=". AddOldUpdateDspVLString is
                  // the exporting mirror of this block.
                  invUpdate.SetUpdateDspVL(9, data.Substring("twaindriverdspvl=".Length));
              }
              else if (data.IndexOf("isisdriverdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(10, data.Substring("isisdriverdspvl=".Length));
              }
              else if (data.IndexOf("svrsdriverdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(11, data.Substring("svrsdriverdspvl=".Length));
              }
              else if (data.IndexOf("hvrsdriverdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(12, data.Substring("hvrsdriverdspvl=".Length));
              }
              else if (data.IndexOf("scannercontrolruntimedspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(13, data.Substring("scannercontrolruntimedspvl=".Length));
              }
              else if (data.IndexOf("scandallprodspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(14, data.Substring("scandallprodspvl=".Length));
              }
              else if (data.IndexOf("scandallprolitedspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(15, data.Substring("scandallprolitedspvl=".Length));
              }
              else if (data.IndexOf("scantospsdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(16, data.Substring("scantospsdspvl=".Length));
              }
              else if (data.IndexOf("ergdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(17, data.Substring("ergdspvl=".Length));
              }
              else if (data.IndexOf("manualdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(18, data.Substring("manualdspvl=".Length));
              }
              else if (data.IndexOf("agentvldspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(19, data.Substring("agentvldspvl=".Length));
              }
              else if (data.IndexOf("firmdspvl=") == 0)
              {
                  // Release type 20 has a display-version key even though its version key is
                  // "firm=" rather than a current*= key.
                  invUpdate.SetUpdateDspVL(20, data.Substring("firmdspvl=".Length));
              }
              else if (data.IndexOf("imprinterfirmvldspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(21, data.Substring("imprinterfirmvldspvl=".Length));
              }
              else if (data.IndexOf("cgafirmvldspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(22, data.Substring("cgafirmvldspvl=".Length));
              }
              else if (data.IndexOf("fiappdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(23, data.Substring("fiappdspvl=".Length));
              }
              else if (data.IndexOf("sopsettingdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(24, data.Substring("sopsettingdspvl=".Length));
              }
              else if (data.IndexOf("scandallprosettingdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(26, data.Substring("scandallprosettingdspvl=".Length));
              }
              else if (data.IndexOf("agentsettingdspvl=") == 0)
              {
                  invUpdate.SetUpdateDspVL(27, data.Substring("agentsettingdspvl=".Length));
              }
              else if (data.IndexOf("sopsettingenv=") == 0)
              {
                  // Only release types 24, 26 and 27 carry an env value. These keys are the ones
                  // AddOldUpdateEnvString writes back.
                  invUpdate.SetUpdateEnv(24, data.Substring("sopsettingenv=".Length));
              }
              else if (data.IndexOf("scandallprosettingenv=") == 0)
              {
                  invUpdate.SetUpdateEnv(26, data.Substring("scandallprosettingenv=".Length));
              }
              else if (data.IndexOf("agentsettingenv=") == 0)
              {
                  invUpdate.SetUpdateEnv(27, data.Substring("agentsettingenv=".Length));
              }
              else if (data.IndexOf("twaindriversupportstatus=") == 0)
              {
                  // Support status exists only for release types 9 to 12.
                  String supportStatusStr = data.Substring("twaindriversupportstatus=".Length);
                  int supportStatus = 0;
                  try
                  {
                      supportStatus = int.Parse(supportStatusStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid Twain Support Status" + supportStatusStr + ".");
                  }
                  // The number is parsed before SetUpdateSupportStatus is called, so a non-integer
                  // value is reported as InvalidValue above and the setter only ever receives an
                  // int.
                  invUpdate.SetUpdateSupportStatus(9, supportStatus);
              }
              else if (data.IndexOf("isisdriversupportstatus=") == 0)
              {
                  String supportStatusStr = data.Substring("isisdriversupportstatus=".Length);
                  int supportStatus = 0;
                  try
                  {
                      supportStatus = int.Parse(supportStatusStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid ISIS Support Status" + supportStatusStr + ".");
                  }
                  invUpdate.SetUpdateSupportStatus(10, supportStatus);
              }
              else if (data.IndexOf("svrsdriversupportstatus=") == 0)
              {
                  String supportStatusStr = data.Substring("svrsdriversupportstatus=".Length);
                  int supportStatus = 0;
                  try
                  {
                      supportStatus = int.Parse(supportStatusStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid SVRS Support Status" + supportStatusStr + ".");
                  }
                  invUpdate.SetUpdateSupportStatus(11, supportStatus);
              }
              else if (data.IndexOf("hvrsdriversupportstatus=") == 0)
              {
                  String supportStatusStr = data.Substring("hvrsdriversupportstatus=".Length);
                  int supportStatus = 0;
                  try
                  {
                      supportStatus = int.Parse(supportStatusStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid HVRS Support Status" + supportStatusStr + ".");
                  }
                  invUpdate.SetUpdateSupportStatus(12, supportStatus);
              }
              else if (data.IndexOf("twaindriverexternalinfo=") == 0)
              {
                  // External info lines exist for release types 9 to 23, including 20
                  // ("firmexternalinfo="). AddOldUpdateExternalInfoString mirrors them on export.
                  invUpdate.SetUpdateExternalInfo(9, data.Substring("twaindriverexternalinfo=".Length));
              }
              else if (data.IndexOf("isisdriverexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(10, data.Substring("isisdriverexternalinfo=".Length));
              }
              else if (data.IndexOf("svrsdriverexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(11, data.Substring("svrsdriverexternalinfo=".Length));
              }
              else if (data.IndexOf("hvrsdriverexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(12, data.Substring("hvrsdriverexternalinfo=".Length));
              }
              else if (data.IndexOf("scannercontrolruntimeexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(13, data.Substring("scannercontrolruntimeexternalinfo=".Length));
              }
              else if (data.IndexOf("scandallproexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(14, data.Substring("scandallproexternalinfo=".Length));
              }
              else if (data.IndexOf("scandallproliteexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(15, data.Substring("scandallproliteexternalinfo=".Length));
              }
              else if (data.IndexOf("scantospsexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(16, data.Substring("scantospsexternalinfo=".Length));
              }
              else if (data.IndexOf("ergexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(17, data.Substring("ergexternalinfo=".Length));
              }
              else if (data.IndexOf("manualexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(18, data.Substring("manualexternalinfo=".Length));
              }
              else if (data.IndexOf("agentexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(19, data.Substring("agentexternalinfo=".Length));
              }
              else if (data.IndexOf("firmexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(20, data.Substring("firmexternalinfo=".Length));
              }
              else if (data.IndexOf("imprinterfirmexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(21, data.Substring("imprinterfirmexternalinfo=".Length));
              }
              else if (data.IndexOf("cgafirmexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(22, data.Substring("cgafirmexternalinfo=".Length));
              }
              else if (data.IndexOf("fiappexternalinfo=") == 0)
              {
                  invUpdate.SetUpdateExternalInfo(23, data.Substring("fiappexternalinfo=".Length));
              }
              else if (data.IndexOf("updatemoduleList=") == 0)
              {
                  // Release types outside the flat-key list travel as one "updatemoduleList=" line
                  // each, parsed whole by AMUpdateModuleInfo; errors from that constructor are not
                  // wrapped. The key has an uppercase L and is matched case-sensitively, the same
                  // spelling AddUpdateModuleInfoString writes.
                  AMUpdateModuleInfo updateModuleInfo = new AMUpdateModuleInfo(data.Substring("updatemoduleList=".Length));
                  invUpdate.SetUpdateModuleInfo(updateModuleInfo);
              }
              else if (data.IndexOf("brakeroller=") == 0)
              {
                  String brakeRollerStr = data.Substring("brakeroller=".Length);
                  try
                  {
                      // The brake, separator, feed and assist roller counters and the print
                      // cartridge counter follow the parse-or-throw rule. They are exported only
                      // for scanners that are not Network, and only when not -1.
                      invConsumable.BrakeRoller = int.Parse(brakeRollerStr);
                  }
                  catch
              	  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid BrakeRoller " + brakeRollerStr + ".");
                  }
              }
              else if (data.IndexOf("separatorroller=") == 0)
              {
                  String separatorRollerStr = data.Substring("separatorroller=".Length);
                  try
                  {
                      invConsumable.SeparatorRoller = int.Parse(separatorRollerStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid SeparatorRoller " + separatorRollerStr + ".");
                  }
              }
              else if (data.IndexOf("feedroller=") == 0)
              {
                  String feedRollerStr = data.Substring("feedroller=".Length);
                  try
                  {
                      invConsumable.FeedRoller = int.Parse(feedRollerStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid FeedRoller " + feedRollerStr + ".");
                  }
              }
              else if (data.IndexOf("assistroller=") == 0)
              {
                  String assistRollerStr = data.Substring("assistroller=".Length);
                  try
                  {
                      invConsumable.AssistRoller = int.Parse(assistRollerStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid AssistRoller " + assistRollerStr + ".");
                  }
              }
              else if (data.IndexOf("printcartridge=") == 0)
              {
                  String printCartridgeStr = data.Substring("printcartridge=".Length);
                  try
                  {
                      invConsumable.PrintCartridge = int.Parse(printCartridgeStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid PrintCartridge " + printCartridgeStr + ".");
                  }
              }
              else if (data.IndexOf("padassemblystatus=") == 0)
              {
                  int padAssemblyStatusStr = -1;
                  try
                  {
                      // The integer is cast to AMConsumableStatus, and only Normal, Warning and
                      // Danger are stored. The cast accepts undefined numbers, so the explicit
                      // switch is what rejects them, through its default case.
                      padAssemblyStatusStr = int.Parse(data.Substring("padassemblystatus=".Length));
                      switch ((AMConsumableStatus) padAssemblyStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.PadAssemblyStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.PadAssemblyStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.PadAssemblyStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PadAssemblyStatus " + data.Substring("padassemblystatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	// As with scannertype, this catch rewraps both the parse failure and the
                  	// default-case exception into a single InvalidData AMException with the raw
                  	// text in the message.
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PadAssemblyStatus " + data.Substring("padassemblystatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("pickrollerstatus=") == 0)
              {
                  int pickRollerStatusStr = -1;
                  try
                  {
                      pickRollerStatusStr = int.Parse(data.Substring("pickrollerstatus=".Length));
                      switch ((AMConsumableStatus) pickRollerStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.PickRollerStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.PickRollerStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.PickRollerStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PickRollerStatus " + data.Substring("pickrollerstatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PickRollerStatus " + data.Substring("pickrollerstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("brakerollerstatus=") == 0)
              {
                  int brakeRollerStatusStr = -1;
                  try
                  {
                      // The remaining roller and cartridge statuses repeat the pad assembly
                      // pattern, each writing only its own field of invConsumable.
                      brakeRollerStatusStr = int.Parse(data.Substring("brakerollerstatus=".Length));
                      switch ((AMConsumableStatus) brakeRollerStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.BrakeRollerStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.BrakeRollerStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.BrakeRollerStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid BrakeRollerStatus " + data.Substring("brakerollerstatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid BrakeRollerStatus " + data.Substring("brakerollerstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("separatorrollerstatus=") == 0)
              {
                  int separatorRolleStatusrStr = -1;
                  try
                  {
                      separatorRolleStatusrStr = int.Parse(data.Substring("separatorrollerstatus=".Length));
                      switch ((AMConsumableStatus) separatorRolleStatusrStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.SeparatorRollerStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.SeparatorRollerStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.SeparatorRollerStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid SeparatorRollerStatus " + data.Substring("separatorrollerstatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid SeparatorRollerStatus " + data.Substring("separatorrollerstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("feedrollerstatus=") == 0)
              {
                  int feedRollerStatusStr = -1;
                  try
                  {
                      feedRollerStatusStr = int.Parse(data.Substring("feedrollerstatus=".Length));
                      switch ((AMConsumableStatus) feedRollerStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.FeedRollerStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.FeedRollerStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.FeedRollerStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid FeedRollerStatus " + data.Substring("feedrollerstatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid FeedRollerStatus " + data.Substring("feedrollerstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("assistrollerstatus=") == 0)
              {
                  int assistRollerStatusStr = -1;
                  try
                  {
                      assistRollerStatusStr = int.Parse(data.Substring("assistrollerstatus=".Length));
                      switch ((AMConsumableStatus) assistRollerStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.AssistRollerStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.AssistRollerStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.AssistRollerStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid AssistRollerStatus " + data.Substring("assistrollerstatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid AssistRollerStatus " + data.Substring("assistrollerstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("printcartridgestatus=") == 0)
              {
                  int printCartridgeStatusStr = -1;
                  try
                  {
                      printCartridgeStatusStr = int.Parse(data.Substring("printcartridgestatus=".Length));
                      switch ((AMConsumableStatus) printCartridgeStatusStr)
                      {
                          case AMConsumableStatus.Normal:
                              invConsumable.PrintCartridgeStatus = AMConsumableStatus.Normal;
                              break;
                          case AMConsumableStatus.Warning:
                              invConsumable.PrintCartridgeStatus = AMConsumableStatus.Warning;
                              break;
                          case AMConsumableStatus.Danger:
                              invConsumable.PrintCartridgeStatus = AMConsumableStatus.Danger;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PrintCartridgeStatus " + data.Substring("printcartridgestatus=".Length) + ".");
                      }
                  }
                  catch
                  {
                  	throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PrintCartridgeStatus " + data.Substring("printcartridgestatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("glasscleaningstatus=") == 0)
              {
                  int glassCleaningStatusStr = -1;
                  try
                  {
                      glassCleaningStatusStr = int.Parse(data.Substring("glasscleaningstatus=".Length));
                      // Glass cleaning and cleaning cycle use a different enum, AMCleaningStatus,
                      // whose accepted members are NotSupport, Normal and Warning. Other numbers
                      // are rejected in the same way as the consumable statuses.
                      switch ((AMCleaningStatus) glassCleaningStatusStr)
                      {
                          case AMCleaningStatus.NotSupport:
                             invConsumable.GlassCleaningStatus = AMCleaningStatus.NotSupport;
                              break;
                          case AMCleaningStatus.Normal:
                              invConsumable.GlassCleaningStatus = AMCleaningStatus.Normal;
                              break;
                          case AMCleaningStatus.Warning:
                              invConsumable.GlassCleaningStatus = AMCleaningStatus.Warning;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid GlassCleaningStatus " + data.Substring("glasscleaningstatus=".Length) + ".");
                     }
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidData, "Invalid GlassCleaningStatus " + data.Substring("glasscleaningstatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("cleaningcyclestatus=") == 0)
              {
                  int cleaningCycleStatusStr = -1;
                  try
                  {
                      cleaningCycleStatusStr = int.Parse(data.Substring("cleaningcyclestatus=".Length));
                      switch ((AMCleaningStatus) cleaningCycleStatusStr)
                      {
                          case AMCleaningStatus.NotSupport:
                              invConsumable.CleaningCycleStatus = AMCleaningStatus.NotSupport;
                              break;
                          case AMCleaningStatus.Normal:
                              invConsumable.CleaningCycleStatus = AMCleaningStatus.Normal;
                              break;
                          case AMCleaningStatus.Warning:
                              invConsumable.CleaningCycleStatus = AMCleaningStatus.Warning;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid CleaningCycleStatus " + data.Substring("cleaningcyclestatus=".Length) + ".");
                     }
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidData, "Invalid CleaningCycleStatus " + data.Substring("cleaningcyclestatus=".Length) + ".");
                  }
              }
              else if (data.IndexOf("aftercleanthroughput=") == 0)
              {
                  String afterCleanThroughputStr = data.Substring("aftercleanthroughput=".Length);
                  try
                  {
                      // AfterCleanThroughput and the thresholds that follow are plain integers,
                      // exported only when not -1. Padthreshold and picthresholdk are written for
                      // every scanner; aftercleanthroughput, cleaningthreshold and the four roller
                      // thresholds go out only for scanners that are not Network.
                      invConsumable.AfterCleanThroughput = int.Parse(afterCleanThroughputStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid AfterCleanThroughput " + afterCleanThroughputStr + ".");
                  }
              }
              else if (data.IndexOf("cleaningthreshold=") == 0)
              {
                  String cleaningCycleThresholdStr = data.Substring("cleaningthreshold=".Length);
                  try
                  {
                      invConsumable.CleaningCycleThreshold = int.Parse(cleaningCycleThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid CleaningCycleThreshold " + cleaningCycleThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("padthreshold=") == 0)
              {
                  String padAssemblyThresholdStr = data.Substring("padthreshold=".Length);
                  try
                  {
                      invConsumable.PadAssemblyThreshold = int.Parse(padAssemblyThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid PadAssemblyThreshold " + padAssemblyThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("picthresholdk=") == 0)
              {
                  // The key is spelled "picthresholdk=", and ToStringArray writes the same
                  // spelling. Changing one side alone would drop PickRollerThreshold on a round
                  // trip.
                  String pickRollerThresholdStr = data.Substring("picthresholdk=".Length);
                  try
                  {
                      invConsumable.PickRollerThreshold = int.Parse(pickRollerThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid PickRollerThreshold " + pickRollerThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("brakerollerthreshold=") == 0)
              {
                  String brakeRollerThresholdStr = data.Substring("brakerollerthreshold=".Length);
                  try
                  {
                      invConsumable.BrakeRollerThreshold = int.Parse(brakeRollerThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid BrakeRollerThreshold " + brakeRollerThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("separatorrollerthreshold=") == 0)
              {
                  String separatorRollerThresholdStr = data.Substring("separatorrollerthreshold=".Length);
                  try
                  {
                      invConsumable.SeparatorRollerThreshold = int.Parse(separatorRollerThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid SeparatorRollerThreshold " + separatorRollerThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("feedrollerthreshold=") == 0)
              {
                  String feedRollerThresholdStr = data.Substring("feedrollerthreshold=".Length);
                  try
                  {
                      invConsumable.FeedRollerThreshold = int.Parse(feedRollerThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid FeedRollerThreshold " + feedRollerThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("assistrollerthreshold=") == 0)
              {
                  String assistRollerThresholdStr = data.Substring("assistrollerthreshold=".Length);
                  try
                  {
                      invConsumable.AssistRollerThreshold = int.Parse(assistRollerThresholdStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid AssistRollerThreshold " + assistRollerThresholdStr + ".");
                  }
              }
              else if (data.IndexOf("printcartridgetype=") == 0)
              {
                  int printCartridgeTypeStr = -1;
                  try
                  {
                      printCartridgeTypeStr = int.Parse(data.Substring("printcartridgetype=".Length));
                      // Five AMPrintCartridgeType members are accepted: Nothing, Post, Pre, Front
                      // and Back. ToStringArray always writes printcartridgetype for scanners that
                      // are not Network, even when no such line was received.
                      switch ((AMPrintCartridgeType) printCartridgeTypeStr)
                      {
                          case AMPrintCartridgeType.Nothing:
                              invConsumable.PrintCartridgeType = AMPrintCartridgeType.Nothing;
                              break;
                          case AMPrintCartridgeType.Post:
                              invConsumable.PrintCartridgeType = AMPrintCartridgeType.Post;
                              break;
                          case AMPrintCartridgeType.Pre:
                              invConsumable.PrintCartridgeType = AMPrintCartridgeType.Pre;
                              break;
                          case AMPrintCartridgeType.Front:
                              invConsumable.PrintCartridgeType = AMPrintCartridgeType.Front;
                              break;
                          case AMPrintCartridgeType.Back:
                              invConsumable.PrintCartridgeType = AMPrintCartridgeType.Back;
                              break;
                          default:
                              throw new AMException(AMExceptionType.Warning,
                              AMExceptionCause.InvalidData, "Invalid PrintCartridgeType " + data.Substring("printcartridgetype=".Length) + ".");
                      }
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidData, "Invalid PrintCartridgeType " + data.Substring("printcartridgetype=".Length) + ".");
                  }
              }
              else if (data.IndexOf("consumablecleardatetimelist=") == 0)
              {
                  try
                  {
                      String str = data.Substring("consumablecleardatetimelist=".Length);
                      // The whole list text is handed to SetStringToConsumableClearDatetime, and
                      // any exception from it becomes InvalidData. Export writes one
                      // consumablecleardatetimelist line per key of the table, so several such
                      // lines can appear, and each is passed here in turn.
                      invConsumable.SetStringToConsumableClearDatetime(str);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidData, "Invalid ConsumableClearDatetimeList " + data.Substring("consumablecleardatetimelist=".Length) + ".");
                  }
              }
              else if (data.IndexOf("issupportmanagedsetting=") == 0)
              {
                  String isSupportManagedSettingStr = data.Substring("issupportmanagedsetting=".Length);
                  try
                  {
                      // Parsed with bool.Parse like issupportappsettingupdate. ToStringArray
                      // writes this flag for every scanner type.
                      invBase.IsSupportManagedSetting = bool.Parse(isSupportManagedSettingStr);
                  }
                  catch
                  {
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid IsSupportManagedSetting " + isSupportManagedSettingStr + ".");
                  }
              }
              else if (data.IndexOf("externalScannerInfo=") == 0)
              {
                  String externalScannerInfoStr = data.Substring("externalScannerInfo=".Length);
                  try 
                  {
                      // The value has the form index=data: the text before the first '=' is the
                      // index and the rest is the data. For "externalScannerInfo=1=abc" the index
                      // is 1 and "abc" goes to SetData. A value without '=' makes IndexOf return
                      // -1, Substring(0, -1) throws, and the catch reports InvalidValue.
                      int esidnext = int.Parse(externalScannerInfoStr.Substring(0, externalScannerInfoStr.IndexOf('=')));
                      String setString = externalScannerInfoStr.Substring(externalScannerInfoStr.IndexOf('=') + 1);
                      // The first line with a new index creates the object. Later lines with the
                      // same index call SetData on that object, so the data for one extra scanner
                      // can be spread across several lines.
                      if (ExtraScannInfoHashtable.ContainsKey(esidnext))
                      {
                          ((AMExternalScannerInfo)ExtraScannInfoHashtable[esidnext]).SetData(setString);
                      }
                      else
                      {
                          AMExternalScannerInfo esi = new AMExternalScannerInfo();
                          esi.SetData(setString);
                          ExtraScannInfoHashtable.Add(esidnext, esi);
                      }
                  }
                  catch
                  {
                      // The catch also wraps exceptions from SetData, so any failure while filling
                      // an entry is reported as InvalidValue with the whole value text.
                      throw new AMException(AMExceptionType.Warning,
                      AMExceptionCause.InvalidValue,
                      "Invalid ExternalScannerInfo " + externalScannerInfoStr + ".");
                  }
              }
          }
          // Assigned after the loop so the list holds every statisticslist line. It replaces
          // whatever StatisticsList the part held before.
          invStatistics.StatisticsList = statisticsArray;

		  int size = ExtraScannInfoHashtable.Count;
		  // Entries are passed to SetExternalScannerInfo in index order, from 0 up to Count - 1,
		  // and only indexes in that range are looked up; the Hashtable's own enumeration order is
		  // not used. With indexes 0, 1 and 2, all three are added in that order. With indexes 0
		  // and 2 the count is 2, so only index 0 is added.
		  for (int j = 0; j < size; j++)
		  {
			  if (ExtraScannInfoHashtable.ContainsKey(j))
			  {
				  invExternalScannerInfoList.SetExternalScannerInfo((AMExternalScannerInfo)ExtraScannInfoHashtable[j]);
			  }
		  }

          // Runs after the loop because the mac, unique and scannertype lines may arrive in any
          // order. A Network scanner without a usable unique line gets its UniqueID derived from
          // the MAC address. Image scanners get no such fallback, and Validate rejects an empty
          // UniqueID for them.
          if ((invBase.ScannerType == AMScannerType.Network)
                  && string.IsNullOrEmpty(invBase.UniqueID))
          {
              invBase.UniqueID = AMUtil.MacAddressToUniqueID(invBase.MacAddress);
          }

          if (invBase.ScannerType == AMScannerType.Image)
          {
              // For Image scanners the "firm=" value moves to update release type 20 and FirmVL is
              // cleared, so ToStringArray does not write "firm=" from FirmVL. When the module
              // table holds release type 20, AddOldUpdateVLFormatString writes that version as
              // "firm=" instead, and parsing that output moves it here again.
              invUpdate.SetUpdateVL(20, invUpdate.FirmVL);
              invUpdate.FirmVL = null;
          }

          // Validation runs last, on the fully derived values. If it throws, the caller receives
          // no object.
          Validate();
    }
    #endregion

    #region "Validate"
    /// <summary>
    /// インベントリが正しく設定されているかどうかを検証します。
    /// </summary>
    /// <exception cref="AMException">正しく設定されていない場合。</exception>
    public void Validate()
    {
          // Validate checks the MAC, IP and netmask first, for every scanner type. It then checks
          // the type-specific fields and finally the name; the first missing field decides the
          // message.
          if (invBase.MacAddress == null)
          {
              throw new AMException(AMExceptionType.Warning,
                                    AMExceptionCause.InvalidData, "MAC Address is omitted.");
          }
          if (invBase.IpAddress == null)
          {
              throw new AMException(AMExceptionType.Warning,
                                    AMExceptionCause.InvalidData, "IP Address is omitted.");
          }
          if (invBase.Netmask == null)
          {
              throw new AMException(AMExceptionType.Warning,
                                    AMExceptionCause.InvalidData, "Netmask is omitted.");
          }
          
          // Any ScannerType other than Network or Image fails here. An inventory that never
          // received a scannertype line therefore passes only if InventoryBase starts with one of
          // those two values.
          switch (invBase.ScannerType)
          {
              case AMScannerType.Network:
                  // -1 is the value this class treats as no port. ToStringArray uses the same
                  // marker to omit the port line.
                  if (invBase.Port == -1)
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "Port is omitted.");
                  }
                  break;

              case AMScannerType.Image:
                  // Image scanners need five non-empty strings. Unlike the MAC, IP and netmask
                  // checks above, which test only for null, an empty string also fails here.
                  if (string.IsNullOrEmpty(invBase.UniqueID))
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "UniqueID is empty.");
                  }
                  if (string.IsNullOrEmpty(invBase.ScannerTypeName))
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "ScannerTypeName is empty.");
                  }
                  if (string.IsNullOrEmpty(invBase.OSName))
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "OSName is empty.");
                  }
                  if (string.IsNullOrEmpty(invBase.OSVersion))
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "OSVersion is empty.");
                  }
                  if (string.IsNullOrEmpty(invBase.ScannerRealName))
                  {
                      throw new AMException(AMExceptionType.Warning,
                                            AMExceptionCause.InvalidData, "ScannerRealName is empty.");
                  }
                  break;

              default:
                  throw new AMException(AMExceptionType.Warning,
                                        AMExceptionCause.InvalidData, "ScannerType is invalid.");
          }

          // The name is checked after the type-specific block, so a Network inventory missing both
          // port and name reports the port.
          if (string.IsNullOrEmpty(invBase.Name))
          {
              throw new AMException(AMExceptionType.Warning,
                                    AMExceptionCause.InvalidData, "Name is empty.");
          }
    }
    #endregion

    #region "Export"

    /// <summary>
    /// インベントリを文字列型配列に変換します。
    /// </summary>
    /// <returns>インベントリ文字列配列。</returns>
    /// <exception cref="AMException">
    /// <c>AMException<c> クラスのラップされた例外。
    /// 次の条件の場合、例外がスローされます。
    /// <list type="bullet">
    /// <item>
    /// <description>正しく設定されていない場合。</description>
    /// </item>
    /// </list>
    /// </exception>
    public String[] Export()
    {
        // Export validates before writing. ToStringArray and ToString do not, so they can produce
        // lines for an incomplete inventory.
        Validate();
        return ToStringArray();
    }

    /// <summary>
    /// インベントリを文字列配列として取得します。
    /// </summary>
    /// <returns>インベントリ文字列配列。</returns>
    public String[] ToStringArray()
    {
        // Lines are appended in a fixed order: common fields first, then either the non-Network
        // block or the Network block. Most optional values are written only when not null, not -1,
        // or when their IsSet flag is true, matching the parse side so that absent keys stay
        // absent on a round trip.
        ArrayList arr = new ArrayList();

        if (null != invBase.UniqueID)
        {
            arr.Add("unique=" + invBase.UniqueID);
        }

        if (null != invBase.MacAddress)
        {
            arr.Add("mac=" + invBase.MacAddress);
        }

        if (null != invBase.IpAddress)
        {
            arr.Add("ip=" + invBase.IpAddress);
        }

        if (null != invBase.Netmask)
        {
            arr.Add("mask=" + invBase.Netmask);
        }

        if (null != invBase.Name)
        {
            arr.Add("name=" + invBase.Name);
        }

        if (null != invBase.ScannerTypeName)
        {
           arr.Add("type=" + invBase.ScannerTypeName);
        }

        // scannertype, padassemblystatus, pickrollerstatus and issupportmanagedsetting are written
        // unconditionally, so the array is never empty; ToString depends on that. Enums are
        // written as their integer value, which the parser casts back.
        arr.Add("scannertype=" + ((int)invBase.ScannerType));

        if (null != invUpdate.FirmVL)
        {
            arr.Add("firm=" + invUpdate.FirmVL);
        }

        // For counters, -1 marks "not received". A real value of -1 sent by a scanner would
        // therefore not survive a round trip.
        if (-1 != invConsumable.PadAssembly)
        {
            arr.Add("pad=" + invConsumable.PadAssembly);
        }

        if (-1 != invConsumable.PickRoller)
        {
            arr.Add("pick=" + invConsumable.PickRoller);
        }

        if (-1 != invBase.TotalThroughput)
        {
            arr.Add("tt=" + invBase.TotalThroughput);
        }

        if (invBase.IsSetDateOfRegistration)
        {
            // The local value is converted back to UTC and formatted with the invariant culture.
            // The F digits drop trailing zeros of the fraction, and K appends "Z" for a UTC value;
            // this is text that DateTime.Parse in the constructor reads back.
            arr.Add("dor=" + invBase.DateOfRegistration.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture));
        }

        if (-1 != invBase.FbTotalThroughput)
        {
            arr.Add("fbtt=" + invBase.FbTotalThroughput);
        }

        if (-1 != invBase.RtTotalThroughput)
        {
            arr.Add("rttt=" + invBase.RtTotalThroughput);
        }

        if (invBase.IsSendInventoryDateTime)
        {
            // Uses the same UTC format as the registration date; the same format is used for fbbud
            // and eepromcollectdatetime.
            arr.Add("sendinventorydatetime=" + invBase.SendInventoryDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture));
        }

        if (1 != invBase.ScannerIconType)
        {
            arr.Add("scannericontype=" + invBase.ScannerIconType);
        }

        if (null != invBase.SerialNo)
        {
            arr.Add("serialno=" + invBase.SerialNo);
        }

        // Both statuses are written even when they were never received, using whatever the enum
        // field holds.
        arr.Add("padassemblystatus=" + ((int)invConsumable.PadAssemblyStatus));

        arr.Add("pickrollerstatus=" + ((int)invConsumable.PickRollerStatus));

        if (-1 != invConsumable.PadAssemblyThreshold)
        {
            arr.Add("padthreshold=" + invConsumable.PadAssemblyThreshold);
        }
        if (-1 != invConsumable.PickRollerThreshold)
        {
            arr.Add("picthresholdk=" + invConsumable.PickRollerThreshold);
        }

        // 交換日時リストを文字列配列型に変換し、ArrayListに加える
        ConsumableClearDatetimeToString(ref arr);


        // After parsing, StatisticsList is an empty list rather than null, so this loop writes
        // nothing when no statistics arrived. The null check covers a part filled by other code.
        if (null != invStatistics.StatisticsList)
        {
            foreach (AMStatistics statistics in invStatistics.StatisticsList)
            {
                arr.Add("statisticslist=" + statistics.ToString());
            }
        }

        if (null != invStatistics.EepromInfo)
        {
            // EepromInfo is written whenever the byte array is not null; an empty array gives
            // "eeprominfo=" with no text.
            arr.Add("eeprominfo=" + Convert.ToBase64String(invStatistics.EepromInfo));
        }

        if (invStatistics.IsSetEepromCollectDatetime)
        {
            arr.Add("eepromcollectdatetime=" + invStatistics.EepromCollectDatetime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture));
        }
        
        // Written as "True" or "False" via bool.ToString, for every scanner type.
        arr.Add("issupportmanagedsetting=" + invBase.IsSupportManagedSetting);

        // Scanners that are not Network get OS, consumable, cleaning, module and extra-scanner
        // lines; after Validate only Image reaches this block. Network scanners get protocol,
        // port, add-in and firmware lines instead.
        if (AMScannerType.Network != invBase.ScannerType)
        {
            if (null != invBase.OSName)
            {
                arr.Add("osname=" + invBase.OSName);
            }
            if (null != invBase.OSVersion)
            {
                arr.Add("osversion=" + invBase.OSVersion);
            }
            if (null != invBase.ConnectionInterface)
            {
                arr.Add("connectioninterface=" + invBase.ConnectionInterface);
            }
            if (-1 != invBase.PowerSavingSetting)
            {
                arr.Add("powersavingsetting=" + invBase.PowerSavingSetting);
            }
            if (null != invBase.ScannerRealName)
            {
                arr.Add("scannerrealname=" + invBase.ScannerRealName);
            }
            if (null != invBase.ErgModelName)
            {
                arr.Add("ergmodelname=" + invBase.ErgModelName);
            }
            // 各モジュール情報リストをStringに変換、ArrayListに加える
            UpdateModuleListToString(ref arr);

            if (-1 != invConsumable.BrakeRoller)
            {
                arr.Add("brakeroller=" + invConsumable.BrakeRoller);
            }
            if (-1 != invConsumable.SeparatorRoller)
            {
                arr.Add("separatorroller=" + invConsumable.SeparatorRoller);
            }
            if (-1 != invConsumable.FeedRoller)
            {
                arr.Add("feedroller=" + invConsumable.FeedRoller);
            }
            if (-1 != invConsumable.AssistRoller)
            {
                arr.Add("assistroller=" + invConsumable.AssistRoller);
            }
            if (-1 != invConsumable.PrintCartridge)
            {
                arr.Add("printcartridge=" + invConsumable.PrintCartridge);
            }

            // The five consumable statuses and the two cleaning statuses are written on every
            // export for this scanner type, as integers.
            arr.Add("brakerollerstatus=" + ((int)invConsumable.BrakeRollerStatus));
            arr.Add("separatorrollerstatus=" + ((int)invConsumable.SeparatorRollerStatus));
            arr.Add("feedrollerstatus=" + ((int)invConsumable.FeedRollerStatus));
            arr.Add("assistrollerstatus=" + ((int)invConsumable.AssistRollerStatus));
            arr.Add("printcartridgestatus=" + ((int)invConsumable.PrintCartridgeStatus));
            arr.Add("glasscleaningstatus=" + ((int)invConsumable.GlassCleaningStatus));
            arr.Add("cleaningcyclestatus=" + ((int)invConsumable.CleaningCycleStatus));

            if (-1 != invConsumable.AfterCleanThroughput)
            {
                arr.Add("aftercleanthroughput=" + invConsumable.AfterCleanThroughput);
            }
            if (-1 != invConsumable.CleaningCycleThreshold)
            {
                arr.Add("cleaningthreshold=" + invConsumable.CleaningCycleThreshold);
            }
            if (-1 != invConsumable.BrakeRollerThreshold)
            {
                arr.Add("brakerollerthreshold=" + invConsumable.BrakeRollerThreshold);
            }
            if (-1 != invConsumable.SeparatorRollerThreshold)
            {
                arr.Add("separatorrollerthreshold=" + invConsumable.SeparatorRollerThreshold);
            }
            if (-1 != invConsumable.FeedRollerThreshold)
            {
                arr.Add("feedrollerthreshold=" + invConsumable.FeedRollerThreshold);
            }
            if (-1 != invConsumable.AssistRollerThreshold)
            {
                arr.Add("assistrollerthreshold=" + invConsumable.AssistRollerThreshold);
            }
            // Always written here, even if no printcartridgetype line was ever parsed.
            arr.Add("printcartridgetype=" + ((int)invConsumable.PrintCartridgeType));

            // 拡張スキャナ情報をStringに変換、ArrayListに加える
            AddExternalScannerInfoString(ref arr);
        }
        else
        {
            // proto is always written; GetProtocolString turns anything other than HTTP into
            // "https".
            arr.Add("proto=" + GetProtocolString());

            // Validate requires a port other than -1 for Network scanners, so after Export's check
            // this line is always present.
            if (-1 != invBase.Port)
            {
                arr.Add("port=" + invBase.Port);
            }

            if (null != invUpdate.SystemUpdateVL)
            {
                arr.Add("system=" + invUpdate.SystemUpdateVL);
            }

            if (null != invUpdate.AppUpdateID)
            {
                foreach (AMAddinInfo aminfo in invUpdate.AppUpdateID)
                {
                    // Each add-in is written through GetAppID, and the parsing constructor
                    // rebuilds an AMAddinInfo from that text.
                    arr.Add("addin=" + aminfo.GetAppID());
                }
            }

            if (-1 != invBase.CumulativeOnTime)
            {
                arr.Add("cot=" + invBase.CumulativeOnTime);
            }
            // Uses exact lowercase spellings to match the case-sensitive check in the parser.
            if (invUpdate.AppliedSetting)
            {
                arr.Add("aps=true");
            }
            else
            {
                arr.Add("aps=false");
            }

            if (null != invUpdate.FbFirmVL)
            {
                arr.Add("fbfirm=" + invUpdate.FbFirmVL);
            }

            if (invBase.IsSetFbBeginningUseDay)
            {
                // Written only when the parse flag was set, so a bad fbbud value that was ignored
                // on input stays absent on output.
                arr.Add("fbbud=" + invBase.FbBeginningUseDay.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.FFFFFFFK", CultureInfo.InvariantCulture));
            }

            if (null != invUpdate.SecurityVL)
            {
                arr.Add("security=" + invUpdate.SecurityVL);
            }
            if (null != invUpdate.Option)
            {
                arr.Add("option=" + invUpdate.Option);
            }
            if (null != invBase.FbSerialNo)
            {
                arr.Add("fbserialno=" + invBase.FbSerialNo);
            }

            arr.Add("addinmaxinstall=" + invBase.AppMaxInstall);

            // Always written, as "True" or "False", which bool.Parse reads back.
            arr.Add("issupportappsettingupdate=" + invBase.IsSupportAppSettingUpdate);
            // Written without '=' to match the parser's "autodiscovery" prefix, giving for example
            // "autodiscoveryTrue".
            arr.Add("autodiscovery" + invBase.AutoDiscovery);


                // The fbtype line belongs to the Network block and is written only when
                // FbScannerTypeName is not null.
                if (null != invBase.FbScannerTypeName)
                {
                arr.Add("fbtype=" + invBase.FbScannerTypeName);
            }
        }
        // ArrayList.ToArray(typeof(String)) copies the lines into a typed string array, in the
        // order they were added.
        return (String[]) arr.ToArray(typeof (String));
    }

    /// <summary>
    /// インベントリを文字列でを取得します。
    /// </summary>
    /// <returns>インベントリ文字列。</returns>
    public override String ToString()
    {
        // Joins the lines with commas; for example, lines "unique=A" and "mac=B" give
        // "unique=A,mac=B". No validation happens on this path.
        String[] strinfo = ToStringArray();
        StringBuilder sbinfo = new StringBuilder();

        for (int i = 0; i < strinfo.Length; i++)
        {
            sbinfo.Append(strinfo[i]);
            sbinfo.Append(",");
        }
        // Removes the comma added after the last line. ToStringArray always returns at least one
        // line, so Length - 1 is never negative.
        sbinfo.Remove(sbinfo.Length - 1, 1);

        return sbinfo.ToString();
    }
    
    /// <summary>
    /// プロトコルを文字列で取得します。
    /// </summary>
    /// <returns>プロトコル文字列。</returns>
    public String GetProtocolString()
    {
        // HTTP gives "http"; HTTPS and any other value fall to default and give "https".
        switch (invBase.Protocol)
        {
        case AMProtocol.HTTP:
            return "http";
        case AMProtocol.HTTPS:
        default:
            return "https";
        }
    }

    /// <summary>
    /// 更新モジュール情報をStringに変換、ArrayListに加えます。
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void UpdateModuleListToString(ref ArrayList arr)
    {
        // Emits the update module table, and is only called for scanners that are not Network. A
        // null or empty table adds nothing.
        Hashtable table = invUpdate.UpdateModuleInfoList;
        if (table == null || table.Count == 0)
        {
            return;
        }
        foreach (DictionaryEntry dic in table)
        {
          // Keys are unboxed with (int), so they must be boxed int values. Each key is looked up
          // again through GetUpdateModuleInfo, and a null result is skipped. Hashtable enumeration
          // order is unspecified, so module lines may come out in any order.
          AMUpdateModuleInfo moduleInfo = invUpdate.GetUpdateModuleInfo((int)dic.Key);
          if (moduleInfo != null)
          {
            // Release types with flat keys are written as several separate lines; every other
            // type, including 25, is written whole as one updatemoduleList line. For example,
            // release type 9 produces currenttwaindriver, twaindriverdspvl,
            // twaindriversupportstatus and twaindriverexternalinfo, but no env line.
            if (IsOldReleaseType(moduleInfo.ReleaseType))
            {
              AddOldUpdateVLFormatString(moduleInfo, ref arr);
              AddOldUpdateDspVLString(moduleInfo, ref arr);
              AddOldUpdateEnvString(moduleInfo, ref arr);
              AddOldUpdateSupportStatusFormatString(moduleInfo, ref arr);
              AddOldUpdateExternalInfoString(moduleInfo, ref arr);
            }
            else
            {
              AddUpdateModuleInfoString(moduleInfo, ref arr);
            }
          }
        }
    }

    /// <summary>
    /// スキャナで定義されているリリースタイプを判断します。<br />
    /// 対象外のリリースタイプは<c>false</c>を返します。
    /// </summary>
    /// <param name="releaseType">リリースタイプ。</param>
    /// <returns>リリースタイプが正当な場合は<c>true</c>。</returns>
    private bool IsOldReleaseType(int releaseType)
    {
      // Returns true for 9 to 24, 26 and 27, the types that have flat keys in the parser; 25 and
      // all others return false.
      switch (releaseType)
      {
      case 9:
      case 10:
      case 11:
      case 12:
      case 13:
      case 14:
      case 15:
      case 16:
      case 17:
      case 18:
      case 19:
      case 20:
      case 21:
      case 22:
      case 23:
      case 24:
      case 26:
      case 27:
        return true;
      case 25:
      default:
        return false;
      }
    }

    /// <summary>
    /// 指定バージョン情報をフォーマット文字列に変換します。（バージョン情報用）
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddOldUpdateVLFormatString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
      int releaseType = moduleInfo.ReleaseType;
      string version = moduleInfo.UpdateVL;
      // Release type 20 is written as "firm=" rather than a current*= key. The parsing constructor
      // reads it into FirmVL and, for Image scanners, moves it back to type 20. A null UpdateVL is
      // written as an empty value after the '='.
      if (releaseType == 20)  // FIRM
      {
        arr.Add("firm=" + version);
      }
      else if (releaseType == 9)  // TWAINドライバ
      {
        arr.Add("currenttwaindriver=" + version);
      }
      else if (releaseType == 10)  // ISISドライバ
      {
        arr.Add("currentisisdriver=" + version);
      }
      else if (releaseType == 11)  // SVRS
      {
        arr.Add("currentsvrsdriver=" + version);
      }
      else if (releaseType == 12)  // HVRS
      {
        arr.Add("currenthvrsdriver=" + version);
      }
      else if (releaseType == 13)  // Scanner Control Runtime
      {
        arr.Add("currentscannercontrolruntime=" + version);
      }
      else if (releaseType == 14)  // ScandAllPro
      {
        arr.Add("currentscandallpro=" + version);
      }
      else if (releaseType == 15)  // ScandAllPro Lite
      {
        arr.Add("currentscandallprolite=" + version);
      }
      else if (releaseType == 16)  // ScanToPS
      {
        arr.Add("currentscantosps=" + version);
      }
      else if (releaseType == 17)  // ERG
      {
        arr.Add("currenterg=" + version);
      }
      else if (releaseType == 18)  // マニュアル
      {
        arr.Add("currentmanual=" + version);
      }
      else if (releaseType == 19)  // エージェント
      {
        arr.Add("currentagentvl=" + version);
      }
      else if (releaseType == 21)  // 印字ユニットファーム
      {
        arr.Add("currentimprinterfirmvl=" + version);
      }
      else if (releaseType == 22)  // CGAファーム
      {
        arr.Add("currentcgafirmvl=" + version);
      }
      else if (releaseType == 23)  // FIアプリケーション
      {
        arr.Add("currentfiapp=" + version);
      }
      else if (releaseType == 24)  // スキャナ基本アプリ設定ファイル(USB専用)
      {
        arr.Add("currentsopsetting=" + version);
      }
      else if (releaseType == 26)  // ScandAll PROのアプリ設定ファイル(CU専用)
      {
        arr.Add("currentscandallprosetting=" + version);
      }
      else if (releaseType == 27)  // エージェントのアプリ設定ファイル
      {
        arr.Add("currentagentsetting=" + version);
      }
    }

    /// <summary>
    /// 指定バージョン表示情報をフォーマット文字列に変換します。（バージョン表示情報用）
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddOldUpdateDspVLString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
      int releaseType = moduleInfo.ReleaseType;
      string version = moduleInfo.UpdateDspVL;
      // Mirrors the *dspvl= branches of the parser; each release type listed, 20 included, has
      // exactly one key.
      if (releaseType == 20)  // FIRM
      {
        arr.Add("firmdspvl=" + version);
      }
      else if (releaseType == 9)  // TWAINドライバ
      {
        arr.Add("twaindriverdspvl=" + version);
      }
      else if (releaseType == 10)  // ISISドライバ
      {
        arr.Add("isisdriverdspvl=" + version);
      }
      else if (releaseType == 11)  // SVRS
      {
        arr.Add("svrsdriverdspvl=" + version);
      }
      else if (releaseType == 12)  // HVRS
      {
        arr.Add("hvrsdriverdspvl=" + version);
      }
      else if (releaseType == 13)  // Scanner Control Runtime
      {
        arr.Add("scannercontrolruntimedspvl=" + version);
      }
      else if (releaseType == 14)  // ScandAllPro
      {
        arr.Add("scandallprodspvl=" + version);
      }
      else if (releaseType == 15)  // ScandAllPro Lite
      {
        arr.Add("scandallprolitedspvl=" + version);
      }
      else if (releaseType == 16)  // ScanToPS
      {
        arr.Add("scantospsdspvl=" + version);
      }
      else if (releaseType == 17)  // ERG
      {
        arr.Add("ergdspvl=" + version);
      }
      else if (releaseType == 18)  // マニュアル
      {
        arr.Add("manualdspvl=" + version);
      }
      else if (releaseType == 19)  // エージェント
      {
        arr.Add("agentvldspvl=" + version);
      }
      else if (releaseType == 21)  // 印字ユニットファーム
      {
        arr.Add("imprinterfirmvldspvl=" + version);
      }
      else if (releaseType == 22)  // CGAファーム
      {
        arr.Add("cgafirmvldspvl=" + version);
      }
      else if (releaseType == 23)  // FIアプリケーション
      {
        arr.Add("fiappdspvl=" + version);
      }
      else if (releaseType == 24)  // スキャナ基本アプリ設定ファイル(USB専用)
      {
        arr.Add("sopsettingdspvl=" + version);
      }
      else if (releaseType == 26)  // ScandAll PROのアプリ設定ファイル(CU専用)
      {
        arr.Add("scandallprosettingdspvl=" + version);
      }
      else if (releaseType == 27)  // エージェントのアプリ設定ファイル
      {
        arr.Add("agentsettingdspvl=" + version);
      }
    }

    /// <summary>
    /// 指定動作環境情報をフォーマット文字列に変換します。（動作環境情報用）
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddOldUpdateEnvString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
      int releaseType = moduleInfo.ReleaseType;
      string version = moduleInfo.UpdateEnv;
      // Only 24, 26 and 27 have an env key; other release types add nothing here.
      if (releaseType == 24) // スキャナ基本アプリ設定ファイル(USB専用)
      {
        arr.Add("sopsettingenv=" + version);
      }
      else if (releaseType == 26) // ScandAll PROのアプリ設定ファイル(CU専用)
      {
        arr.Add("scandallprosettingenv=" + version);
      }
      else if (releaseType == 27) // エージェントのアプリ設定ファイル
      {
        arr.Add("agentsettingenv=" + version);
      }
    }

    /// <summary>
    /// ドライバサポート状態情報をフォーマット文字列に変換します。（ドライバサポート状態情報用）
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddOldUpdateSupportStatusFormatString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
      int releaseType = moduleInfo.ReleaseType;
      int supportStatus = moduleInfo.SupportStatus;
      // Only 9 to 12 have a support status key. The int is written with ToString, which the
      // parser's int.Parse reads back.
      if (releaseType == 9) // TWAINドライバ
      {
        arr.Add("twaindriversupportstatus=" + supportStatus.ToString());
      }
      else if (releaseType == 10) // ISISドライバ
      {
        arr.Add("isisdriversupportstatus=" + supportStatus.ToString());
      }
      else if (releaseType == 11) // SVRS
      {
        arr.Add("svrsdriversupportstatus=" + supportStatus.ToString());
      }
      else if (releaseType == 12) // HVRS
      {
        arr.Add("hvrsdriversupportstatus=" + supportStatus.ToString());
      }
    }

    /// <summary>
    /// 各モジュールの追加情報をフォーマット文字列に変換します。（追加情報用）
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddOldUpdateExternalInfoString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
      int releaseType = moduleInfo.ReleaseType;
      string externalInfo = moduleInfo.ExternalInfo;
      // Covers 9 to 23. Release types 24, 26 and 27 have no external info key, matching the
      // parser.
      if (releaseType == 20) // ファーム
      {
        arr.Add("firmexternalinfo=" + externalInfo);
      }
      else if (releaseType == 9) // TWAINドライバ
      {
        arr.Add("twaindriverexternalinfo=" + externalInfo);
      }
      else if (releaseType == 10) // ISISドライバ
      {
        arr.Add("isisdriverexternalinfo=" + externalInfo);
      }
      else if (releaseType == 11) // SVRS
      {
        arr.Add("svrsdriverexternalinfo=" + externalInfo);
      }
      else if (releaseType == 12) // HVRS
      {
        arr.Add("hvrsdriverexternalinfo=" + externalInfo);
      }
      else if (releaseType == 13) // Scanner Control Runtime
      {
        arr.Add("scannercontrolruntimeexternalinfo=" + externalInfo);
      }
      else if (releaseType == 14) // ScandAllPro
      {
        arr.Add("scandallproexternalinfo=" + externalInfo);
      }
      else if (releaseType == 15) // ScandAllPro Lite
      {
        arr.Add("scandallproliteexternalinfo=" + externalInfo);
      }
      else if (releaseType == 16) // ScanToPS
      {
        arr.Add("scantospsexternalinfo=" + externalInfo);
      }
      else if (releaseType == 17) // ERG
      {
        arr.Add("ergexternalinfo=" + externalInfo);
      }
      else if (releaseType == 18) // マニュアル
      {
        arr.Add("manualexternalinfo=" + externalInfo);
      }
      else if (releaseType == 19) // エージェント
      {
        arr.Add("agentexternalinfo=" + externalInfo);
      }
      else if (releaseType == 21) // 印字ユニットファーム
      {
        arr.Add("imprinterfirmexternalinfo=" + externalInfo);
      }
      else if (releaseType == 22) // CGAファーム
      {
        arr.Add("cgafirmexternalinfo=" + externalInfo);
      }
      else if (releaseType == 23) // FIアプリケーション
      {
        arr.Add("fiappexternalinfo=" + externalInfo);
      }
    }

    /// <summary>
    /// 更新モジュール情報を取得します。
    /// </summary>
    /// <param name="moduleInfo">AMUpdateModuleInfo。</param>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddUpdateModuleInfoString(AMUpdateModuleInfo moduleInfo, ref ArrayList arr)
    {
        if (moduleInfo != null)
        {
            // The module's own ToString output is the text that AMUpdateModuleInfo's string
            // constructor parses when the updatemoduleList line is read back.
            arr.Add("updatemoduleList=" + moduleInfo.ToString());
        }
    }

    /// <summary>
    /// 交換日時リスト文字列型を取得します。
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void ConsumableClearDatetimeToString(ref ArrayList arr)
    {
        Hashtable cdtable = invConsumable.ConsumableClearDatetimeList;
        if (cdtable == null || cdtable.Count == 0)
        {
            return;
        }
        foreach (DictionaryEntry dict in cdtable)
        {
            // Each key of the clear-date table becomes its own line through
            // GetConsumableClearDatetimeToString. Keys must be boxed int values, and a null or
            // empty string skips that key.
            String strcdinfo = invConsumable.GetConsumableClearDatetimeToString((int)dict.Key);
            if (!String.IsNullOrEmpty(strcdinfo))
            {
                arr.Add("consumablecleardatetimelist=" + strcdinfo);
            }
        }
    }

    /// <summary>
    /// 拡張スキャナ情報を取得します。
    /// </summary>
    /// <param name="arr">ArrayList。</param>
    /// <returns>無し。</returns>
    private void AddExternalScannerInfoString(ref ArrayList arr)
    {
		// Writes nothing when the list is null. Otherwise each list position becomes part of the
		// prefix.
		ArrayList extscannerinfo = invExternalScannerInfoList.ExternalScannerInfoList;
		if (extscannerinfo == null)
        {
            return;
        }
        int size = invExternalScannerInfoList.ExternalScannerInfoList.Count;
        for (int i = 0; i < size; i++)
        {
            AMExternalScannerInfo esi = (AMExternalScannerInfo)invExternalScannerInfoList.ExternalScannerInfoList[i];
            // Position 2, for example, gives the prefix "externalScannerInfo=2=", and each
            // AMExternalScannerInfo adds its own lines under it; the parser splits the prefix back
            // into index 2 and data. Because positions are used, indexes are renumbered from 0 on
            // every export.
            esi.AddExternalScannerInfoString(string.Format("{0}{1}=", "externalScannerInfo=", i), ref arr);
        }
    }
    #endregion
  }
}
