namespace Rcb4.Resources {
    using System;
    
    
    /// <summary>
    ///   指定されたカルチャに対してローカライズされた文字列などを検索する、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Rcb4.Resources.Messages", typeof(Messages).Assembly);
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
        
        /// <summary>
        ///   チェックサムに失敗しました。送信したデータに誤りがあります。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionCheckSum {
            get {
                return ResourceManager.GetString("ExceptionCheckSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーボ台数オーバ。ネットワーク上のデバイス数の限界を超えています。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionDeviceOutOfReference {
            get {
                return ResourceManager.GetString("ExceptionDeviceOutOfReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   無効なコマンド。未定義のコマンドが送られました。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionInvalidCommand {
            get {
                return ResourceManager.GetString("ExceptionInvalidCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   無効なフォーマット。未定義または不正のフォーマットです。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionInvalidDataLength {
            get {
                return ResourceManager.GetString("ExceptionInvalidDataLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   引数が有効な範囲を超えています。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionOutOfRange {
            get {
                return ResourceManager.GetString("ExceptionOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   RAMアドレスオーバ。RAMのアドレス以外が指定されました。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionRamOutOfReference {
            get {
                return ResourceManager.GetString("ExceptionRamOutOfReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ROMアドレスオーバ。ROMのアドレス以外が指定されました。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionRomOutOfReference {
            get {
                return ResourceManager.GetString("ExceptionRomOutOfReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォーマット不一致。Index-Byte, Data-Byte, Length-Byteから算定したフォーマットサイズとの不一致があります。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExceptionTypeMissMatch {
            get {
                return ResourceManager.GetString("ExceptionTypeMissMatch", resourceCulture);
            }
        }
    }
}
