/*
 * Header strip for a notice list, built entirely by InitializeComponent as two bordered, labelled
 * cells side by side.
 */
namespace TalraRen.CustomControl.MIVENORLoginForm {
    /// <summary>
    /// お知らせ一覧のヘッダー（発信日・タイトル）。
    /// </summary>
    public partial class MIVENORHeaderTitleInforMessage : UserControl {
        /// <summary>
        /// ヘッダーを初期化する。
        /// </summary>
        public MIVENORHeaderTitleInforMessage() {
            InitializeComponent();
        }
    }
}
