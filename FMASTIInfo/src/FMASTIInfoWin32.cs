using System;
using System.Runtime.InteropServices;
using System.Text;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    /// <summary>
    /// Declarations for the Windows Still Image COM interfaces; the order of methods in each
    /// interface must match the native vtable order, so members must not be reordered, inserted or
    /// removed.
    /// </summary>
    internal class FMASTIInfoWin32
    {
        #region constant
        /// <summary>
        /// Passed to StiCreateInstanceW and Initialize; the STI_VERSION_3 value switches on the 3.0
        /// status fields such as those in STI_ONLINESTATE.
        /// </summary>
        public const uint STI_VERSION = 0x01000002;      // The version number for the current implementation is 0x01000002.
        public const uint STI_VERSION_3 = 0x01000003;     // STI 3.0 

        /// <summary>
        /// S_FALSE is a success HRESULT with a value of 1, not a failure code, so a check like
        /// "result != S_OK" also treats it as failed.
        /// </summary>
        public const uint S_FALSE = 0x00000001; // Operation failed
        public const uint S_OK = 0x00000000; // Operation successful

        /// <summary>
        /// These are HRESULTs with the high bit set, so a signed int returned from
        /// StiCreateInstanceW has to be cast to uint before it is compared with them.
        /// </summary>
        public const uint STIERR_NO_MATCH = 0x80070491;      // There is no match with a device identifier.
        public const uint STIERR_DEVICE_NOT_READY = 0x80070015; // A device installed in the system is not ready for use. 
        // COMException.ErrorCode of a device list with no matching device
        public const int STI_E_NODEVICE = unchecked((int)STIERR_NO_MATCH);
        public const int StiDeviceTypeScanner = (int)STI_DEVICE_TYPE.StiDeviceTypeScanner;

        /// <summary>
        /// These are bit flags; BOTH is STATUS | DATA, that is 1 | 2 = 3, and DATA gives exclusive
        /// access to the device.
        /// </summary>
        public const uint STI_DEVICE_CREATE_STATUS = 0x00000001;
        public const uint STI_DEVICE_CREATE_DATA = 0x00000002;
        public const uint STI_DEVICE_CREATE_BOTH = 0x00000003;
        #endregion


        #region enum
        /// <summary>
        /// The STI_DEVICE_TYPE enumeration defines values representing the types of still image devices that are supported.
        /// </summary>
        public enum STI_DEVICE_TYPE
        {
            /// <summary>
            /// The still image device type is unknown.
            /// </summary>
            StiDeviceTypeDefault = 0,

            /// <summary>
            /// The still image device is a type of scanner.
            /// </summary>
            StiDeviceTypeScanner = 1,

            /// <summary>
            /// The still image device is a type of digital camera.
            /// </summary>
            StiDeviceTypeDigitalCamera = 2,

            /// <summary>
            /// The still image device is a type of video camera that is capable of continuously capturing and transferring video data to the host.
            /// </summary>
            StiDeviceTypeStreamingVideo = 3
        }

        /// <summary>
        /// HwConfig Status
        /// </summary>
        public enum STI_HW_CONFIG : uint
        {
            /// <summary>
            /// Hardware Configuration is Unknown
            /// </summary>
            STI_HW_CONFIG_UNKNOWN = 0x00000001,

            /// <summary>
            /// Hardware Configuration is SCSI
            /// </summary>
            STI_HW_CONFIG_SCSI = 0x00000002,

            /// <summary>
            /// Hardware Configuration is Universal Serial Bus
            /// </summary>
            STI_HW_CONFIG_USB = 0x00000004,

            /// <summary>
            /// Hardware Configuration is Serial
            /// </summary>
            STI_HW_CONFIG_SERIAL = 0x00000008,

            /// <summary>
            /// Hardware Configuration is Parallel
            /// </summary>
            STI_HW_CONFIG_PARALLEL = 0x00000010,
        }

        /// <summary>
        /// STI 3.0 ステータス属性
        /// </summary>
        public enum STI_ONLINESTATE : uint
        {
            /// <summary>Scanner is operational</summary>
            STI_ONLINESTATE_OPERATIONAL = 0x00000001,

            /// <summary>Last command not completed. (i.e. prev. download has not completed) </summary>
            STI_ONLINESTATE_PENDING = 0x00000002,

            /// <summary>Scanner is in an error state.</summary>
            STI_ONLINESTATE_ERROR = 0x00000004,

            /// <summary>Data xfer has stopped without completion (out of memory/disk space)</summary>
            STI_ONLINESTATE_PAUSED = 0x00000008,

            /// <summary>Scanner has a paper jam, attention is flashing</summary>
            STI_ONLINESTATE_PAPER_JAM = 0x00000010,

            /// <summary>Scanner has a paper problem</summary>
            STI_ONLINESTATE_PAPER_PROBLEM = 0x00000020,

            /// <summary>Scanner has gone offline</summary>
            STI_ONLINESTATE_OFFLINE = 0x00000040,

            /// <summary>Scanner is currently reading or writing IO</summary>
            STI_ONLINESTATE_IO_ACTIVE = 0x00000080,

            /// <summary>Scanner is currently busy</summary>
            STI_ONLINESTATE_BUSY = 0x00000100,

            /// <summary>when we are actually xferring data</summary>
            STI_ONLINESTATE_TRANSFERRING = 0x00000200,

            /// <summary>Scanner being turned online (any mech. motion)</summary>
            STI_ONLINESTATE_INITIALIZING = 0x00000400,

            /// <summary>Scanner lamp warming up (before optical motion)</summary>
            STI_ONLINESTATE_WARMING_UP = 0x00000800,

            /// <summary>If scanner has no buttons, then this means the user has  pressed the (2ndary) button on the scanner itself indicating  that they would like to initiate a scan. Also, this status will cause  the GetNotificationData api to return scan available even if there  are no app clients open. (SANE uses this concept) </summary>
            STI_ONLINESTATE_USER_INTERVENTION = 0x00001000,

            /// <summary>Scanner is in power save mode. </summary>
            STI_ONLINESTATE_POWER_SAVE = 0x00002000,
        }
        #endregion


        #region DllImport
        /// <summary>
        /// Typically called with null to get the current module handle, which is then passed as
        /// hinst to StiCreateInstanceW.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr GetModuleHandleW(
             [MarshalAs(UnmanagedType.LPWStr)] string lpModuleName
            );

        /// <summary>
        /// Returns an HRESULT as an int instead of throwing, so the caller has to check it; ppSti
        /// is only usable when it succeeds.
        /// </summary>
        [DllImport("Sti.dll", CharSet = CharSet.Unicode)]
        public static extern int StiCreateInstanceW(IntPtr hinst, uint dwVer, [MarshalAs(UnmanagedType.Interface)]out IStillImage ppSti, IntPtr punkOuter);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReleaseMutex(IntPtr hMutex);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr hMem);
        #endregion


        #region Utility
        /// <summary>
        /// Sign-extends when bit 31 is set: 0x80010000 gives -32767 (0xFFFF8001) instead of 0x8001;
        /// for non-negative input, 0x00120034 gives 0x12.
        /// </summary>
        public static int HIWORD(int number)
        {
            // (int)((((DWORD)(dw)) & 0x80000000) == 0x80000000 ? (dw >> 16) : ((dw >> 16) & 0xffff)))
            if ((number & 0x80000000) == 0x80000000)
            {
                // For a negative int, the >> operator is already an arithmetic shift, so the upper
                // bits stay set.
                return (number >> 16);
            }
            else
            {
                // The mask clears any sign bits, so the result is always between 0 and 0xFFFF
                // here.
                return ((number >> 16) & 0xffff);
            }
        }

        /// <summary>
        /// Always returns a value between 0 and 0xFFFF; for example 0x00120034 gives 0x34.
        /// </summary>
        public static int LOWORD(int number)
        {
            // #define LOWORD(l)  (0x0000FFFF & (l))
            return (number & 0x0000FFFF);
        }
        #endregion


        #region struct, interface


        /// <summary>
        /// Only the generic capability field is declared, so the managed size of this struct
        /// follows from that one int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct STI_DEV_CAPS
        {
            public int dwGeneric;
        }

        /// <summary>
        /// This structure contains the device information for a specified scanning device.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct STI_DEVICE_INFORMATIONW
        {
            /// <summary>
            /// The internal name is an inline fixed buffer of 128 UTF-16 characters, and longer
            /// names are cut off when marshalled; this length sets the struct size, so dwSize must
            /// be set from Marshal.SizeOf of this type.
            /// </summary>
            private const int STI_MAX_INTERNAL_NAME_LENGTH = 128;

            /// <summary>
            /// The size of the STI_DEVICE_INFORMATIONW structure.
            /// </summary>
            public uint dwSize;

            /// <summary>
            /// The type of device as defined in the STI_DEVICE_TYPE enumeration.
            /// </summary>
            public STI_DEVICE_TYPE DeviceType;


            /// <summary>
            /// The device internal name.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = STI_MAX_INTERNAL_NAME_LENGTH)]
            public string szDeviceInternalName;


            /// <summary>
            /// The dev caps.
            /// </summary>
            public STI_DEV_CAPS DeviceCapabilities;

            /// <summary>
            /// The hardware configuration.
            /// </summary>
            public uint dwHardwareConfiguration;

            /// <summary>
            /// The vendor description
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszVendorDescription;

            /// <summary>
            /// The device description
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszDeviceDescription;

            /// <summary>
            /// The port name
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszPortName;

            /// <summary>
            /// The prop provider.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszPropProvider;

            /// <summary>
            /// The local name.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pszLocalName;
        }


        /// <summary>
        /// Exposes methods that a still image class driver uses to control a specific class device instance.  
        /// </summary>
        [ComImport, Guid("641bd880-2dc8-11d0-90ea-00aa0060f86c")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IStillImage
        {
            /// <summary>
            /// Call this method to initialize a still image object before calling any other methods in the object.
            /// </summary>
            /// <param name="hinst">The instance handle passed into WinMain, or NULL if not available.</param>
            /// <param name="dwVersion">The STI version number.</param>
            /// <exception cref="COMException">0x80070006 - Handle is invalid.</exception>
            /// <exception cref="COMException">0x80210000 - No device matching the specified device identifier can be located.</exception>
            /// <exception cref="COMException">0x80210001 - A device installed in the system is not ready for use.</exception>
            /// <exception cref="COMException">0x8007000E - A memory allocation failed during the operation.</exception>
            void Initialize([In]IntPtr hinst, [In]int dwVersion);


            /// <summary>
            /// Use GetDeviceList to enumerate a list of currently installed still image devices that match a specific device type.
            /// </summary>
            /// <param name="dwType">The type of device as defined in the STI_DEVICE_TYPE enumeration type.</param>
            /// <param name="dwFlags">Reserved. This value must be zero.</param>
            /// <param name="pdwItemsReturned">A pointer to a location that contains the number of STI_DEVICE_INFORMATION structures that the ppBuffer parameter contains when this method returns. If the ppBuffer parameter is NULL when GetDeviceList is called, the pdwItemsReturned parameter contains the number of STI_DEVICE_INFORMATION structures a call to GetDeviceList should request to enumerate all available still image devices that match the device type specified in the dwType parameter.</param>
            /// <param name="ppBuffer">A buffer that contains an array of STI_DEVICE_INFORMATION structures if the function is successful.</param>
            /// <exception cref="COMException">0x80070057 - Invalid parameter.</exception>
            /// <exception cref="COMException">0x8007000E - No more memory.</exception>
            void GetDeviceList([In] int dwType, [In] int dwFlags, out int pdwItemsReturned, [In, Out] ref IntPtr ppBuffer);


            /// <summary>
            /// GetDeviceInfo obtains device configuration information used to install a still image device.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to the device name used by the WIA architecture.</param>
            /// <param name="ppBuffer">A pointer to a pointer that contains device configuration information under normal operation. When ppBuffer is NULL, and GetDeviceInfo returns S_OK or E_POINTER, the installation operation should have been successful.</param>
            /// <exception cref="COMException">0x80210000 - No match with the specified device name has been found.</exception>
            /// <exception cref="COMException">0x80210001	- A device installed in the system is not ready for use.</exception>
            void GetDeviceInfo([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In, Out] IntPtr ppBuffer);


            /// <summary>
            /// An application uses CreateDevice to obtain an IStiDevice interface to control still image scanning operations.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID for the scanner with which to create the device object.</param>
            /// <param name="dwMode">A STI_DEVICE_CREATE_xxx value or a combination value. If STI_DEVICE_CREATE_BOTH is passed in dwMode, CreateDevice returns an IStiDevice interface for exclusive access of the device. If STI_DEVICE_CREATE_STATUS is passed in dwMode, CreateDevice returns an IStiDevice interface for nonexclusive access of the device for status monitoring only.</param>
            /// <param name="pStiDev">Receives an IStiDevice interface pointer that the application can use to control still image scanning operations.</param>
            /// <param name="punkOuter">Reserved.</param>
            void CreateDevice([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In] uint dwMode, [Out, MarshalAs(UnmanagedType.Interface)] out IStiDevice pStiDev, [In, Out, MarshalAs(UnmanagedType.IUnknown)] object punkOuter);


            /// <summary>
            /// GetDeviceValue retrieves a still image device parameter value. A device parameter is a datum that persists in the device configuration.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID of the scanning device.</param>
            /// <param name="pValueName">A pointer to a string value identifying a device parameter value to return.</param>
            /// <param name="pType">Receives the data type of the device parameter value pData points to.</param>
            /// <param name="pData">Receives the data for the device parameter value. If pData is NULL when GetDeviceValue is called, the pcbData parameter receives the size of the buffer required to transfer the device parameter to the location pointed to by pbData.</param>
            /// <param name="cbData">A pointer to an unsigned long containing the size, in bytes, of the buffer the pbData parameter points to. GetDeviceValue first checks the size of the buffer pointed to by pbInfo to avoid buffer overrun. If pbInfo is not long enough to contain the device parameter information, pbData points to contains the required size, in bytes, of the buffer needed to retrieve the device parameter value.</param>
            void GetDeviceValue([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In, MarshalAs(UnmanagedType.LPWStr)] string pValueName, [In, Out] ref int pType, [In, Out] StringBuilder pData, [In, Out] ref int cbData);


            /// <summary>
            /// SetDeviceValue sets a device parameter value. A device parameter is a cached datum that persists in the device configuration.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID of the scanning dvice.</param>
            /// <param name="pValueName">A pointer to a string value identifying a device parameter.</param>
            /// <param name="Type">The data type of the device parameter value the pbData parameter points to.</param>
            /// <param name="pData">A pointer to a data buffer containing the value to set the device parameter value to.</param>
            /// <param name="cbData">The size, in bytes, of the data buffer containing the value to set the device parameter value to.</param>
            void SetDeviceValue([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In, MarshalAs(UnmanagedType.LPWStr)] string pValueName, [In] int Type, [In, Out] IntPtr pData, [In] int cbData);


            /// <summary>
            /// GetSTILaunchInformation obtains information cached by the still image event process when a still image event occurs.
            /// </summary>
            /// <param name="pwszDeviceName">A caller-supplied buffer (STI_MAX_INTERNAL_NAME_LENGTH characters) that receives the device ID of the still image device on which a still image event was triggered. If NULL, the device ID is not returned.</param>
            /// <param name="pdwEventCode">A pointer to the still image event type that the event parameter of both the STINotify structure and the DLLEntryPoint function identifies. A NULL value indicates that the event type is not returned.</param>
            /// <param name="pwszEventName">A caller-supplied buffer that receives the name of the still image event that launched the still image event process. If NULL, the string name is not returned.</param>
            void GetSTILaunchInformation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszDeviceName, [In, Out] ref int pdwEventCode, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwszEventName);


            /// <summary>
            /// Registers an application to handle a specified still image event.
            /// </summary>
            /// <param name="pwszAppName">A pointer to a string containing the friendly name for the event that displays in the Windows Still Image Control Panel.</param>
            /// <param name="pwszCommandLine">A pointer to a string containing the path, file name, and any additional parameters for the application to launch. If the command line includes any command line arguments, they must be specified within this string, because the lpCmdLine parameter in the application's WinMain function cannot be used to pass this information to the application.</param>
            /// <exception cref="COMException">0x00000005 - Writing a specified entry to the registry has failed. Retrieving a specified entry from the registry has failed. Deleting a specified entry from the registry has failed.</exception>
            void RegisterLaunchApplication([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAppName, [In, MarshalAs(UnmanagedType.LPWStr)] string pwszCommandLine);

            /// <summary>
            /// Unregisters an application to handle a specified still image event.
            /// </summary>
            /// <param name="pwszAppName">A pointer to a string containing the friendly name for the event that displays in the Windows Still Image Control Panel.</param>
            /// <exception cref="COMException">0x00000005 - Writing a specified entry to the registry has failed. Retrieving a specified entry from the registry has failed. Deleting a specified entry from the registry has failed.</exception>
            void UnregisterLaunchApplication([In, MarshalAs(UnmanagedType.LPWStr)] string pwszAppName);

            /// <summary>
            /// EnableHwNotifications enables or disables hardware event notifications for the specified device type.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID of the device to use. To enable or disable event notifications for all still image devices of class STI, pass NULL or an empty string.</param>
            /// <param name="bNewState">If TRUE, enables hardware event notifications. If FALSE, disables hardware event notifications.</param>
            void EnableHwNotifications([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In] bool bNewState);


            /// <summary>
            /// GetHwNotificationState retrieves the current state of the hardware event notification mechanism.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID of the device to use. To enable or disable event notifications for all still image devices of class STI, pass NULL or an empty string.</param>
            /// <param name="pbCurrentState">Indirectly receives a value indicating whether hardware event notifications are enabled. A value of TRUE indicates hardware event notifications are enabled. A value of FALSE indicates hardware event notifications are disabled.</param>
            void GetHwNotificationState([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName, [In, Out, MarshalAs(UnmanagedType.Bool)] ref bool pbCurrentState);


            /// <summary>
            /// An application calls the RefreshDeviceBus method to refresh the still image devices currently on the still image device bus.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID of the device to use.</param>
            /// <exception cref="COMException">0x80004001 - The function is not supported for UNICODE.</exception>
            void RefreshDeviceBus([In, MarshalAs(UnmanagedType.LPWStr)] string pwszDeviceName);

            /// <summary>
            /// Launches the still image event process to handle a still image event from a specified device.
            /// </summary>
            /// <param name="pwszDeviceName">A pointer to a string containing the device identifier of the device that should receive the event. This device identifier must match the identifier of a currently installed still image device, otherwise the operation will fail.</param>
            /// <param name="pwszAppName">A pointer to a string containing a human-readable name that identifies the device event.</param>
            /// <param name="pStiNofify">A pointer to a STINotify structure that contains information about the device event.</param>
            void LaunchApplicationForDevice([In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName, [In, MarshalAs(UnmanagedType.LPWStr)]string pwszAppName, [In, Out]IntPtr pStiNofify);


            /// <summary>
            /// An application can call the SetupDeviceParameters method only during the installation of a still image device. The method starts the installation of a specified still image device. 
            /// </summary>
            /// <param name="pDeviceInfo">Still image device information used for installation.</param>
            void SetupDeviceParameters([In, Out]ref STI_DEVICE_INFORMATIONW pDeviceInfo);

            /// <summary>
            /// An application uses WriteToErrorLog to write a message to the NT event log. This method is only supported under NT for debug builds. 
            /// </summary>
            /// <param name="dwMessageType">Indicates whether the message is informative or describes an error.</param>
            /// <param name="pszMessage">Pointer to the still image driver log message string. The log message must include a terminating NULL.</param>
            void WriteToErrorLog([In]int dwMessageType, [In, MarshalAs(UnmanagedType.LPWStr)]string pszMessage);
        }

        /// <summary>
        /// The IStiDevice interface is used to control still image scanning operations.
        /// </summary>
        [ComImport, Guid("6CFA5A80-2DC8-11D0-90EA-00AA0060F86C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IStiDevice
        {
            /// <summary>
            /// The Initialize method initializes a device and opens it for access.
            /// </summary>
            /// <param name="hinst">The instance handle passed into WinMain, or NULL if not available.</param>
            /// <param name="pwszDeviceName">A pointer to a string containing the device ID for the scanner with which to create the device object.</param>
            /// <param name="dwVersion">The STI version number that should be passed in this parameter is STI_VERSION. </param>
            /// <param name="dwMode">How the device is to be opened. This parameter may be STI_DEVICE_CREATE_STATUS to open device for statusing, or STI_DEVICE_CREATE_BOTH (which is defined as 0x03) to open device for meaningful access. Other STI_DEVICE_CREATE_xxx value conditions can be used as needed.</param>
            /// <exception cref="COMException">0x80070006 - Handle is invalid.</exception>
            /// <exception cref="COMException">0x80210000 - No device matching the specified device identifier has been found.</exception>
            /// <exception cref="COMException">0x80210001 - A device installed in the system is not ready for use.</exception>
            /// <exception cref="COMException">0x8007000E - Information of more than 16K is to be transferred to the pointer.</exception>
            void Initialize([In]IntPtr hinst, [In, MarshalAs(UnmanagedType.LPWStr)]string pwszDeviceName, [In]int dwVersion, [In]int dwMode);


            /// <summary>
            /// The GetCapabilities method retrieves the scanning device capabilities.
            /// </summary>
            /// <param name="pDevCaps">A pointer to a buffer in which the STI_DEV_CAPS structure should be stored.</param>
            /// <exception cref="COMException">0x00000006 - The specified resource is not open.</exception>
            void GetCapabilities([In, Out]IntPtr pDevCaps);


            /// <summary>
            /// The GetStatus method retrieves the current scanning device status.
            /// </summary>
            /// <param name="pDevStatus">A pointer to a buffer in which the STI_DEVICE_STATUS structure should be stored. </param>
            /// <exception cref="COMException">0x00000006 - The specified resource is not open.</exception>
            void GetStatus([In, Out]IntPtr pDevStatus);


            /// <summary>
            /// The DeviceReset method resets the scanning device. All device configuration parameters are restored to their default values. Any pending scanning operations are terminated.
            /// </summary>
            void DeviceReset();


            /// <summary>
            /// The Diagnostic method obtains scanning device diagnostics.
            /// </summary>
            /// <param name="pBuffer">A VARIANT pointer to diagnostic information returned from the device driver. </param>
            void Diagnostic([In, Out]IntPtr pBuffer);


            /// <summary>
            /// The Escape method allows the still image driver to perform unique device functions.
            /// </summary>
            /// <param name="EscapeFunction">The unique code that specifies the operation the device is to perform. If there are multiple escape sequences the device is to perform, they can be specified by combining them together using the bitwise OR operator.</param>
            /// <param name="lpInData">A pointer to a buffer that contains the information the driver will need to perform the specified escape sequence.</param>
            /// <param name="cbInDataSize">The size, in bytes, of the buffer pointed to by the lpInData parameter.</param>
            /// <param name="lpOutData">A pointer to a buffer that receives the data that the device returns in response to the application's request.</param>
            /// <param name="dwOutDataSize">The size, in bytes, of the lpOutData buffer.</param>
            /// <param name="pdwActualData">The address of the variable that is to receive the size, in bytes, of the returned data written to the buffer pointed to by the lpOutData parameter.</param>
            void Escape([In]int EscapeFunction, [In]IntPtr lpInData, [In]int cbInDataSize, [In]IntPtr lpOutData, [In]int dwOutDataSize, [Out]IntPtr pdwActualData);

            /// <summary>
            /// The GetLastError method obtains the last error condition for the still image device.
            /// </summary>
            /// <param name="pdwLastDeviceError">A pointer to a DWORD in which the last device specific error is returned.</param>
            void GetLastError([In, Out]IntPtr pdwLastDeviceError);


            /// <summary>
            /// The LockDevice method obtains a lock for the device.
            /// </summary>
            /// <param name="dwTimeOut">The amount of time, in milliseconds, to wait for the lock.</param>
            /// <exception cref="COMException">0x80070005 - A deadlock is possible.</exception>
            /// <exception cref="COMException">0x000003E5 - An overlapped operation has been made before the lock is unlocked.</exception>
            void LockDevice([In]int dwTimeOut);


            /// <summary>
            /// The UnLockDevice method releases a device lock obtained by a LockDevice call.
            /// </summary>
            /// <exception cref="COMException">0x00000005 - The specified process does not own the device's lock.</exception>
            void UnLockDevice();


            /// <summary>
            /// The RawReadData method reads data from the device. If the device is attached to a parallel cable data is sent using the data phase protocol.
            /// </summary>
            /// <param name="lpBuffer"> A pointer to the buffer that receives the data read from the file. </param>
            /// <param name="lpdwNumberOfBytes">A pointer to a DWORD that receives the number of bytes read using a BIDI protocol. </param>
            /// <param name="lpOverlapped"> A pointer to an OVERLAPPED structure. </param>
            void RawReadData([In, Out]IntPtr lpBuffer, [In, Out]IntPtr lpdwNumberOfBytes, [In, Out]IntPtr lpOverlapped);

            /// <summary>
            /// The RawWriteData method writes data to the device. If the device is attached to a parallel cable data is sent using the peripheral mode data phase.
            /// </summary>
            /// <param name="lpBuffer"> A pointer to the buffer containing the data to be written. </param>
            /// <param name="nNumberOfBytes">The number of bytes to be written.</param>
            /// <param name="lpOverlapped"> A pointer to an OVERLAPPED structure. </param>
            void RawWriteData([In, Out]IntPtr lpBuffer, [In]int nNumberOfBytes, [In, Out]IntPtr lpOverlapped);


            /// <summary>
            /// The RawReadCommand method reads the StatusPort-DeviceSelect status of the device driver attached to a parallel cable.
            /// </summary>
            /// <param name="lpBuffer"> A pointer to the buffer that receives the data read from the file. </param>
            /// <param name="lpdwNumberOfBytes">A pointer to a DWORD that receives the number of bytes read. </param>
            /// <param name="lpOverlapped"> A pointer to an OVERLAPPED structure. </param>
            void RawReadCommand([In, Out]IntPtr lpBuffer, [In, Out]IntPtr lpdwNumberOfBytes, [In, Out]IntPtr lpOverlapped);


            /// <summary>
            /// The RawWriteCommand method sends data to the device attached to a parallel cable using the command out mode as defined in IEEE 1284.
            /// </summary>
            /// <param name="lpBuffer"> A pointer to the buffer containing the data to be written to the device. </param>
            /// <param name="nNumberOfBytes">The number of bytes to be written. </param>
            /// <param name="lpOverlapped"> A pointer to an OVERLAPPED structure. </param>
            void RawWriteCommand([In, Out]IntPtr lpBuffer, [In]int nNumberOfBytes, [In, Out]IntPtr lpOverlapped);


            /// <summary>
            /// An application calls the Subscribe method to subscribe to the event notification capability of a device.
            /// </summary>
            /// <param name="lpSubscribe">A pointer to a STISUBSCRIBE structure. </param>
            /// <exception cref="COMException">0x80070002 - Event notification is not supported for Window NT.</exception>
            void Subscribe([In, Out]IntPtr lpSubscribe);


            /// <summary>
            /// An application calls the GetLastNotificationData method to retrieve the event notification data of the most recent device event.
            /// </summary>
            /// <param name="lpNotify">A pointer to a STINOTIFY structure that receives event notification information from the device.</param>
            /// <exception cref="COMException">0x80070002 - Event notification is not supported for Window NT.</exception>
            void GetLastNotificationData([In, Out]IntPtr lpNotify);


            /// <summary>
            /// An application calls the UnSubscribe method to unsubscribe from event notifications.
            /// </summary>
            /// <exception cref="COMException">0x80070002 - Event notification is not supported for Window NT.</exception>
            void UnSubscribe();


            /// <summary>
            /// An application calls the GetLastErrorInfo method to obtain the last error condition for a still image device.
            /// </summary>
            /// <param name="pLastErrorInf"> A pointer to an STI_ERROR_INFO structure that contains the most recent error condition value as specified by the STI device driver. </param>
            void GetLastErrorInfo([In, Out]IntPtr pLastErrorInf);
        }

        #endregion
    }
}
