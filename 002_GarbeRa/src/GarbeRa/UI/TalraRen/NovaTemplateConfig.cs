using System.IO;
using System.Windows.Forms;

namespace GarbeRa.UI.TalraRen
{
    /// <summary>
    /// GarbeRaアプリケーションのテンプレート設定を管理するクラス。
    /// デバッグモードとリリースモードの設定値を一元管理します。
    /// </summary>
    public class NovaTemplateConfig
    {
        /// <summary>
        /// デバッグモードのフラグ。
        /// 本番環境ではfalse（デフォルト値）に固定することを推奨します。
        /// </summary>
        public bool IsDebug { get; set; } = false;

        /// <summary>
        /// デバッグモード時のAPIベースURL（ローカル開発サーバー）。
        /// </summary>
        public string DebugApiUrl { get; set; } = "http://127.0.0.1:2324/v2";

        /// <summary>
        /// デバッグモード時のReactアプリのURL。
        /// </summary>
        public string DebugReactUrl { get; set; } = "http://localhost:1005";

        /// <summary>
        /// WebView2起動時のオプション文字列。
        /// </summary>
        public string WebViewOptions { get; set; } = "--disable-web-security";

        /// <summary>
        /// 静的HTMLファイルのフォルダへの相対パス（アプリケーション起動パスからの相対）。
        /// </summary>
        public string HtmlFolderRelativePath { get; set; } = "TalraRen\\CustomControl\\MIVENORNovaForm\\html";

        /// <summary>
        /// Reactビルド済みファイルのフォルダへの相対パス（dist フォルダ）。
        /// </summary>
        public string ReactDistRelativePath { get; set; } = "TalraRen\\CustomControl\\MIVENORNovaForm\\html-react\\dist";

        /// <summary>
        /// 日本語用メインHTMLファイル名。
        /// </summary>
        public string IndexJaFileName { get; set; } = "index-ja.html";

        /// <summary>
        /// デフォルト（英語）用メインHTMLファイル名。
        /// </summary>
        public string IndexFileName { get; set; } = "index.html";

        /// <summary>
        /// テーブルフォルダを識別するマーカー文字列。
        /// ファイルパス内にこの文字列が含まれる場合、テーブルフォルダとみなされます。
        /// </summary>
        public string TableFolderMarker { get; set; } = "04_table\\";

        /// <summary>
        /// テーブルフォルダの名前（パス末尾などで使用）。
        /// </summary>
        public string TableFolderName { get; set; } = "04_table";

        /// <summary>
        /// デフォルトのページインデックス（ページネーション初期値）。
        /// </summary>
        public int DefaultPageIndex { get; set; } = 1;

        /// <summary>
        /// デフォルトのページサイズ（1ページあたりの表示件数）。
        /// </summary>
        public int DefaultPageSize { get; set; } = 10;

        /// <summary>
        /// Reactアプリのインデックスファイルの完全パスを返すプロパティ。
        /// </summary>
        public string ReactIndexPath => Path.Combine(ReactDistPath, IndexFileName);

        /// <summary>
        /// 静的HTMLフォルダのフルパスを取得。
        /// アプリケーション起動パスと相対パスを結合。
        /// </summary>
        public string HtmlFolderPath => Path.Combine(Application.StartupPath, HtmlFolderRelativePath);

        /// <summary>
        /// Reactビルドフォルダ（dist）のフルパスを取得。
        /// アプリケーション起動パスと相対パスを結合。
        /// </summary>
        public string ReactDistPath => Path.Combine(Application.StartupPath, ReactDistRelativePath);

        /// <summary>
        /// 日本語用メインHTMLの完全パスを返すプロパティ。
        /// </summary>
        public string IndexJaPath => Path.Combine(HtmlFolderPath, IndexJaFileName);

        /// <summary>
        /// デフォルト（英語）用メインHTMLの完全パスを返すプロパティ。
        /// </summary>
        public string IndexPath => Path.Combine(HtmlFolderPath, IndexFileName);
    }
}
