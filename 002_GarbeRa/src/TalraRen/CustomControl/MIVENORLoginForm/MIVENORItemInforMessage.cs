namespace TalraRen.CustomControl.MIVENORLoginForm
{
    /// <summary>
    /// お知らせ UserControl
    /// </summary>
    public partial class MIVENORItemInforMessage : UserControl
    {
        /// <summary>
        /// delegate: バージョンクリック
        /// </summary>
        public delegate void ShowDetailVersion();

        /// <summary>
        /// event: バージョン event
        /// </summary>
        public ShowDetailVersion? showDetailVersionClick;

        /// <summary>
        /// constructor: MIVENORItemInforMessage
        /// </summary>
        public MIVENORItemInforMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// お知らせ クリック button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label2_Click(object sender, EventArgs e)
        {
            // Raises the version-details callback only when a handler is attached; with none,
            // clicking the release title does nothing.
            showDetailVersionClick?.Invoke();
        }
    }
}
