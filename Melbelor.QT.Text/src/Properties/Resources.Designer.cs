namespace Melbelor.QT.Text.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melbelor.QT.Text.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての文字列に対する
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   回答の重複 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strAnswerDupplication {
            get {
                return ResourceManager.GetString("strAnswerDupplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   回答がまだ受信していない に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strAnswerMissing {
            get {
                return ResourceManager.GetString("strAnswerMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自動質問する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strAutomaticAsking {
            get {
                return ResourceManager.GetString("strAutomaticAsking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strConnected {
            get {
                return ResourceManager.GetString("strConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続している に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strConnecting {
            get {
                return ResourceManager.GetString("strConnecting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続が失敗しました に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strConnectionFailed {
            get {
                return ResourceManager.GetString("strConnectionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Duplication に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strDuplication {
            get {
                return ResourceManager.GetString("strDuplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   回答者を設定する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strEditQuestionTitle {
            get {
                return ResourceManager.GetString("strEditQuestionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   質問表示のエラー に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strErrorShowQuestion {
            get {
                return ResourceManager.GetString("strErrorShowQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リッカート尺度 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strLikertScale {
            get {
                return ResourceManager.GetString("strLikertScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   手動質問する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strManualAsking {
            get {
                return ResourceManager.GetString("strManualAsking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全部質問する に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strManualAskingAll {
            get {
                return ResourceManager.GetString("strManualAskingAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multi Choice に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strMultiChoice {
            get {
                return ResourceManager.GetString("strMultiChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続されていません。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNoConnection {
            get {
                return ResourceManager.GetString("strNoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現在開放されたアンケート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNoOpenedQuestionnaire {
            get {
                return ResourceManager.GetString("strNoOpenedQuestionnaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No Question に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNoQuestion {
            get {
                return ResourceManager.GetString("strNoQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   切断の に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNotConnected {
            get {
                return ResourceManager.GetString("strNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   入力は数値以外です に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNotNumeric {
            get {
                return ResourceManager.GetString("strNotNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Out of Range に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strNoValue {
            get {
                return ResourceManager.GetString("strNoValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   オープンエンド に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strOpenEnded {
            get {
                return ResourceManager.GetString("strOpenEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   回答者のリスト に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strOpenQuestionListTitle {
            get {
                return ResourceManager.GetString("strOpenQuestionListTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   質問者属性の変更のエラー に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionEditError {
            get {
                return ResourceManager.GetString("strQuestionEditError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   質問によって、質問回数が超えてはなりません に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionLimit {
            get {
                return ResourceManager.GetString("strQuestionLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すべてのファイル|*.* に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionListExtension {
            get {
                return ResourceManager.GetString("strQuestionListExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   対象ファイル|*.qtt;*.qtb に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionListFilter {
            get {
                return ResourceManager.GetString("strQuestionListFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アンケート に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionnaire {
            get {
                return ResourceManager.GetString("strQuestionnaire", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アンケート管理 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionnaireManager {
            get {
                return ResourceManager.GetString("strQuestionnaireManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アンケートとObserva­tionの関連付け に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strQuestionnareBehGroup {
            get {
                return ResourceManager.GetString("strQuestionnareBehGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   受話ができた に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strReceivedAnswers {
            get {
                return ResourceManager.GetString("strReceivedAnswers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   該当マシン上に既に稼動中のアンケートサービスがあります。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strSecondInstanceError {
            get {
                return ResourceManager.GetString("strSecondInstanceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全部質問表示 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strShowAllQuestion {
            get {
                return ResourceManager.GetString("strShowAllQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   質問表示 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strShowQuestion {
            get {
                return ResourceManager.GetString("strShowQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   システムフォント に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strSystemFont {
            get {
                return ResourceManager.GetString("strSystemFont", resourceCulture);
            }
        }
        
        /// <summary>
        ///   未回答 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strTooFew {
            get {
                return ResourceManager.GetString("strTooFew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   回答数が多い に類似しているローカライズされた文字列を検索します。
        /// </summary>
        public static string strTooManyAnswer {
            get {
                return ResourceManager.GetString("strTooManyAnswer", resourceCulture);
            }
        }
    }
}
