/*
 * Thin wrapper that resolves IUIService from the service provider on each call and forwards to it;
 * the stored message and parameters are used only by the confirmation dialog.
 */
using System.Collections.Generic;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// UIservice
    /// </summary>
    public class UIService
    {
        public string Message { get; set; }

        public List<string> Param { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="param">パラメータ</param>
        public UIService(string message,List<string> param)
        {
            Message = message;
            Param = param;
        }

        public UIService()
        {
        }

        /// <summary>
        /// 確認ダイアログ表示
        /// </summary>
        public System.Windows.Forms.DialogResult ConfirmMessage()
        {
            // Passes the values from the two-argument constructor; after the parameterless
            // constructor both are null.
            return ServiceProvider.GetService<IUIService>().ShowConfirmMessage(Message, Param);
        }

        /// <summary>
        /// Both form methods ignore Message and Param and pass the exception through unchanged.
        /// </summary>
        public void ShowFormAppendIncomplete(ServiceException serviceException)
        {
            ServiceProvider.GetService<IUIService>().ShowFormAppendIncomplete(serviceException);
        }

        public void ShowFormValidate(ServiceException serviceException)
        {
            ServiceProvider.GetService<IUIService>().ShowFormValidate(serviceException);
        }

        /// <summary>
        /// プロキシ設定
        /// </summary>
        public bool ShowProxyForm()
        {
            // Returns whatever the UI service's proxy settings form reports.
            return ServiceProvider.GetService<IUIService>().ShowProxySettingForm();
        }
    }
}
