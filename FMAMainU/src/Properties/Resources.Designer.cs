namespace jp.co.teldanex.fiscannerManager.Agent.Properties {
    // The tray program's own resources (Properties/Resources.resx): the tooltip and balloon texts
    // and the tray icons that FormTaskBar uses. The library's Resources class holds the same texts
    // but is internal to it.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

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
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Balloon_NetworkError {
            get {
                return ResourceManager.GetString("Balloon_NetworkError", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon non_connected {
            get {
                object obj = ResourceManager.GetObject("non_connected", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon offline {
            get {
                object obj = ResourceManager.GetObject("offline", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon online_state {
            get {
                object obj = ResourceManager.GetObject("online_state", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ToolTip_NetworkError {
            get {
                return ResourceManager.GetString("ToolTip_NetworkError", resourceCulture);
            }
        }
        
        internal static string ToolTip_NotScannerConnect {
            get {
                return ResourceManager.GetString("ToolTip_NotScannerConnect", resourceCulture);
            }
        }
        
        internal static string ToolTip_ScannerConnect {
            get {
                return ResourceManager.GetString("ToolTip_ScannerConnect", resourceCulture);
            }
        }
    }
}
