/*
 * Converts 96 DPI logical pixel values to the given control's DPI by passing each value to
 * FunctionUtils.GetPixel with one Graphics made from a zero window handle; Pt, Sz and Pad scale
 * each component on its own.
 */
using System;
using System.Drawing;
using GarbeRa.UI.Utils;

namespace TalraRen.CustomControl.MIVENORMaintainForm
{
	/// <summary>
	/// 論理ピクセル（96 DPI 基準）値をコントロールの DPI に換算するヘルパ。
	/// <see cref="FunctionUtils.GetPixel"/> を使用する。
	/// </summary>
	internal sealed class DpiScaler : IDisposable
	{
		private readonly System.Windows.Forms.Control _control;
		private readonly Graphics _graphics = Graphics.FromHwnd(IntPtr.Zero);

		public DpiScaler(System.Windows.Forms.Control control)
		{
			this._control = control;
		}

		public int Px(int value) => FunctionUtils.GetPixel(value, this._control, true, this._graphics, false);
		public Point Pt(int x, int y) => new Point(this.Px(x), this.Px(y));
		public Size Sz(int w, int h) => new Size(this.Px(w), this.Px(h));
		public System.Windows.Forms.Padding Pad(int left, int top, int right, int bottom) => new System.Windows.Forms.Padding(this.Px(left), this.Px(top), this.Px(right), this.Px(bottom));

		/// <summary>
		/// Releases the shared Graphics, so no scaling method should be called after disposal.
		/// </summary>
		public void Dispose() => this._graphics.Dispose();
	}
}
