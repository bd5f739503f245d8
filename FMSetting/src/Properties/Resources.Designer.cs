namespace jp.co.teldanex.fiscannerManager.Agent.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("jp.co.teldanex.fiscannerManager.Agent.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AskDeleteMailAddress {
            get {
                return ResourceManager.GetString("AskDeleteMailAddress", resourceCulture);
            }
        }
        
        internal static string AskOverWriteFile {
            get {
                return ResourceManager.GetString("AskOverWriteFile", resourceCulture);
            }
        }
        
        internal static string AskRebootSnmpAgent {
            get {
                return ResourceManager.GetString("AskRebootSnmpAgent", resourceCulture);
            }
        }
        
        internal static string AskUpdateMailSettings {
            get {
                return ResourceManager.GetString("AskUpdateMailSettings", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap B01_64 {
            get {
                object obj = ResourceManager.GetObject("B01_64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string ErrorAlreadyUpdateStart {
            get {
                return ResourceManager.GetString("ErrorAlreadyUpdateStart", resourceCulture);
            }
        }
        
        internal static string ErrorFromSettings {
            get {
                return ResourceManager.GetString("ErrorFromSettings", resourceCulture);
            }
        }
        
        internal static string ExpInf_PaperStreamCapture {
            get {
                return ResourceManager.GetString("ExpInf_PaperStreamCapture", resourceCulture);
            }
        }
        
        internal static string ExpInf_PaperStreamIP_ISIS {
            get {
                return ResourceManager.GetString("ExpInf_PaperStreamIP_ISIS", resourceCulture);
            }
        }
        
        internal static string ExpInf_PaperStreamIP_TWAIN {
            get {
                return ResourceManager.GetString("ExpInf_PaperStreamIP_TWAIN", resourceCulture);
            }
        }
        
        internal static string ExpInf_SCAAgent {
            get {
                return ResourceManager.GetString("ExpInf_SCAAgent", resourceCulture);
            }
        }
        
        internal static string ExpInf_ScandAll {
            get {
                return ResourceManager.GetString("ExpInf_ScandAll", resourceCulture);
            }
        }
        
        internal static string ExpInf_SOP {
            get {
                return ResourceManager.GetString("ExpInf_SOP", resourceCulture);
            }
        }
        
        internal static string ExpInf_TWAIN {
            get {
                return ResourceManager.GetString("ExpInf_TWAIN", resourceCulture);
            }
        }
        
        internal static string SaveAgentEnvOK {
            get {
                return ResourceManager.GetString("SaveAgentEnvOK", resourceCulture);
            }
        }
        
        internal static string SaveEnvOK {
            get {
                return ResourceManager.GetString("SaveEnvOK", resourceCulture);
            }
        }
        
        internal static string SendTestMailOK {
            get {
                return ResourceManager.GetString("SendTestMailOK", resourceCulture);
            }
        }
        
        internal static string SendTestMailSubject {
            get {
                return ResourceManager.GetString("SendTestMailSubject", resourceCulture);
            }
        }
        
        internal static string SendTestMailTitle {
            get {
                return ResourceManager.GetString("SendTestMailTitle", resourceCulture);
            }
        }
        
        internal static string SendTestTrapOK {
            get {
                return ResourceManager.GetString("SendTestTrapOK", resourceCulture);
            }
        }
        
        internal static string ServerRegistered {
            get {
                return ResourceManager.GetString("ServerRegistered", resourceCulture);
            }
        }
        
        internal static string ServerUnregistered {
            get {
                return ResourceManager.GetString("ServerUnregistered", resourceCulture);
            }
        }
        
        internal static string SNMP_Linkage {
            get {
                return ResourceManager.GetString("SNMP_Linkage", resourceCulture);
            }
        }
        
        internal static string VersionInf_Copyright {
            get {
                return ResourceManager.GetString("VersionInf_Copyright", resourceCulture);
            }
        }
    }
}
