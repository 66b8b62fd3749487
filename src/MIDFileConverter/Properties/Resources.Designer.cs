namespace MIDFileConverter.Properties {
    /// <summary>
    ///   厳密に型指定されたリソースなどを検索するためのリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MIDFileConverter.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        
        internal static string ABOUT_URL {
            get {
                return ResourceManager.GetString("ABOUT_URL", resourceCulture);
            }
        }
        internal static string ABOUT_VERSION {
            get {
                return ResourceManager.GetString("ABOUT_VERSION", resourceCulture);
            }
        }
        internal static string DIALOG_2 {
            get {
                return ResourceManager.GetString("DIALOG_2", resourceCulture);
            }
        }
        internal static string DIALOG_NAME_0 {
            get {
                return ResourceManager.GetString("DIALOG_NAME_0", resourceCulture);
            }
        }
        internal static string DIALOG_NAME_1 {
            get {
                return ResourceManager.GetString("DIALOG_NAME_1", resourceCulture);
            }
        }
        internal static string EXT_FSC {
            get {
                return ResourceManager.GetString("EXT_FSC", resourceCulture);
            }
        }
        internal static string EXT_MID {
            get {
                return ResourceManager.GetString("EXT_MID", resourceCulture);
            }
        }
        internal static string EXT_VSQ {
            get {
                return ResourceManager.GetString("EXT_VSQ", resourceCulture);
            }
        }
        internal static string FILTER_READ {
            get {
                return ResourceManager.GetString("FILTER_READ", resourceCulture);
            }
        }
        internal static string FILTER_READ2 {
            get {
                return ResourceManager.GetString("FILTER_READ2", resourceCulture);
            }
        }
        internal static string FILTER_WRITE {
            get {
                return ResourceManager.GetString("FILTER_WRITE", resourceCulture);
            }
        }
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap solsanix {
            get {
                object obj = ResourceManager.GetObject("solsanix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string MSG_CONF_DONESAVE {
            get {
                return ResourceManager.GetString("MSG_CONF_DONESAVE", resourceCulture);
            }
        }
        internal static string MSG_CONF_OVERLENGTH {
            get {
                return ResourceManager.GetString("MSG_CONF_OVERLENGTH", resourceCulture);
            }
        }
        internal static string MSG_ERR_FILEERROR {
            get {
                return ResourceManager.GetString("MSG_ERR_FILEERROR", resourceCulture);
            }
        }
        internal static string MSG_WARN_NO_NAME {
            get {
                return ResourceManager.GetString("MSG_WARN_NO_NAME", resourceCulture);
            }
        }
        internal static string MSG_WARN_NO_NOTES {
            get {
                return ResourceManager.GetString("MSG_WARN_NO_NOTES", resourceCulture);
            }
        }
        internal static string MSG_WARN_NO_TARGET {
            get {
                return ResourceManager.GetString("MSG_WARN_NO_TARGET", resourceCulture);
            }
        }
        internal static string MSG_WARN_SELECTPLZ {
            get {
                return ResourceManager.GetString("MSG_WARN_SELECTPLZ", resourceCulture);
            }
        }
        internal static string PRODUCT_NAME {
            get {
                return ResourceManager.GetString("PRODUCT_NAME", resourceCulture);
            }
        }
        internal static string STATIC_UNKNOWN_TRACKNAME {
            get {
                return ResourceManager.GetString("STATIC_UNKNOWN_TRACKNAME", resourceCulture);
            }
        }
    }
}
