namespace DeviceUpdater.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("DeviceUpdater.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap background {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("background")));
            }
        }
        
        internal static global::System.Drawing.Bitmap background1 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("background1")));
            }
        }
        
        internal static global::System.Drawing.Bitmap banshee {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("banshee")));
            }
        }
        
        internal static global::System.Drawing.Bitmap button {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("button")));
            }
        }
        
        internal static global::System.Drawing.Bitmap Close {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Close")));
            }
        }
        
        internal static global::System.Drawing.Bitmap usb1 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("usb1")));
            }
        }
        
        internal static byte[] EUROSTI {
            get {
                return ((byte[])(ResourceManager.GetObject("EUROSTI")));
            }
        }
    }
}
