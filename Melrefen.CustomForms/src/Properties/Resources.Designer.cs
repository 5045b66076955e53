namespace Melrefen.CustomForms.Properties {
    using System;
    
    
    /// <summary>
    ///   En sterkt typifisert ressurs for looking up lokalisert streng osv.
    /// </summary>
    // Denne klassen var automatisk generert av StronglyTypedResourceBuilder
    // -klassen via et verktøy, f.eks. ResGen eller Visual Studio.
    // For å legge til eller fjerne et medlem, kan du redigere .ResX-filen og deretter kjøre ResGen
    // igjen, eller du kan opprette VB- eller C#-prosjektet på nytt.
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
        ///   Returnerer ResourceManager-instansen som brukes av denne klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melrefen.CustomForms.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overstyrer gjeldende tråds CurrentUICulture-egenskap for alle
        ///   ressursoppslag som bruker denne sterkt typifiserte ressursen.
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
        
        /// <summary>
        ///   Finn en lokalisert ressurs som System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Attach {
            get {
                object obj = ResourceManager.GetObject("Attach", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_Checkbox {
            get {
                object obj = ResourceManager.GetObject("modern_Checkbox", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_Info {
            get {
                object obj = ResourceManager.GetObject("modern_Info", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_LeftArrow {
            get {
                object obj = ResourceManager.GetObject("modern_LeftArrow", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_lockshut {
            get {
                object obj = ResourceManager.GetObject("modern_lockshut", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_Properties {
            get {
                object obj = ResourceManager.GetObject("modern_Properties", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_Stack {
            get {
                object obj = ResourceManager.GetObject("modern_Stack", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Byte[].
        /// </summary>
        internal static byte[] modern_ViewScreen {
            get {
                object obj = ResourceManager.GetObject("modern_ViewScreen", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Finn en lokalisert ressurs som System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Pin_32 {
            get {
                object obj = ResourceManager.GetObject("Pin_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Finn en lokalisert ressurs som System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Reject_16 {
            get {
                object obj = ResourceManager.GetObject("Reject_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Finn en lokalisert ressurs som System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RejectHot_16 {
            get {
                object obj = ResourceManager.GetObject("RejectHot_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Finn en lokalisert ressurs som System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Send_mail {
            get {
                object obj = ResourceManager.GetObject("Send mail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
