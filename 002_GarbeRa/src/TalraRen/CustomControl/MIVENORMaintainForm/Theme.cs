/*
 * Holds the palette, button size and font name for the form, plus helpers that build buttons,
 * labels and separator lines. Sizes and positions given to the helpers are 96 DPI logical pixels
 * and are scaled through the DpiScaler passed in. AddLabel and AddLine add the new control to the
 * parent themselves. MakeButton only returns the button, so the caller must place and add it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TalraRen.CustomControl.MIVENORMaintainForm
{
	/// <summary>
	/// カラーパレット・寸法定数・部品生成ヘルパ（座標系は96 DPI 基準の論理ピクセルで記述し、生成時に
	/// <see cref="DpiScaler"/> でコントロールの DPI に換算する）。
	/// </summary>
	internal static class Theme
	{
		// 寸法（ボタン）
		public const int ButtonWidth = 112;
		/// <summary>
		/// These are logical pixels; MakeButton scales them through DpiScaler.Sz and never uses
		/// them as device pixels.
		/// </summary>
		public const int ButtonHeight = 40;

		// フォント
		public const string FontFamily = "Meiryo UI";

		// 色
		public static readonly Color Text = Hex("#1F2430");
		public static readonly Color SubText = Hex("#5B6475");
		public static readonly Color NoteBg = Hex("#F3F5F9");
		public static readonly Color NoteText = Hex("#3A4254");
		public static readonly Color Line = Hex("#E3E7EE");
		public static readonly Color FooterBg = Hex("#F7F8FA");

		public static readonly Color Primary = Hex("#34466E");
		public static readonly Color PrimaryHov = Hex("#2A3A5C");
		public static readonly Color Border = Hex("#9AA3B2");
		public static readonly Color SecHov = Hex("#EEF1F5");

		public static readonly Color Blue = Hex("#2F6FB5");

		public static readonly Color Green = Hex("#2E7D4F");
		public static readonly Color GreenBg = Hex("#EEF6F1");
		public static readonly Color GreenCap = Hex("#2E5E42");

		public static readonly Color Orange = Hex("#B45309");
		public static readonly Color OrangeBg = Hex("#FDF3E7");
		public static readonly Color OrangeCap = Hex("#7A4210");

		public static readonly Color Red = Hex("#B3261E");

		public static readonly Color CodeBg = Hex("#F7F8FA");
		public static readonly Color CodeNewBg = Hex("#EEF4FB");

		/// <summary>
		/// FromHtml parses the #RRGGBB strings. The fields are static readonly, so each colour is
		/// parsed once when Theme is first used.
		/// </summary>
		private static Color Hex(string s) => ColorTranslator.FromHtml(s);

		/// <summary>標準ボタンを作る（プライマリ／セカンダリ）。サイズは固定。</summary>
		public static Button MakeButton(DpiScaler s, string text, bool primary, Font font)
		{
			// With FlatStyle.Flat and UseVisualStyleBackColor set to false, the BackColor chosen
			// here is drawn and not replaced by the system style.
			var b = new Button
			{
				Text = text,
				Size = s.Sz(ButtonWidth, ButtonHeight),
				Font = font,
				FlatStyle = FlatStyle.Flat,
				UseVisualStyleBackColor = false,
				Cursor = Cursors.Hand,
				BackColor = primary ? Primary : Color.White,
				ForeColor = primary ? Color.White : Text,
			};
			// Primary buttons get the darker PrimaryHov on hover and press. Secondary buttons get
			// SecHov on hover and the Line colour when pressed.
			b.FlatAppearance.BorderSize = 1;
			b.FlatAppearance.BorderColor = primary ? Primary : Border;
			b.FlatAppearance.MouseOverBackColor = primary ? PrimaryHov : SecHov;
			b.FlatAppearance.MouseDownBackColor = primary ? PrimaryHov : Line;
			return b;
		}

		/// <summary>座標・サイズはいずれも論理ピクセルとみなし DPI 換算する。</summary>
		public static Label AddLabel(DpiScaler s, Control parent, string text, int x, int y, int w, int h,
			Font font, Color color, ContentAlignment align = ContentAlignment.MiddleLeft)
		{
			// AutoEllipsis cuts text that does not fit the scaled size with an ellipsis, so the
			// label never grows to fit its text.
			var l = new Label
			{
				Text = text,
				Location = s.Pt(x, y),
				Size = s.Sz(w, h),
				Font = font,
				ForeColor = color,
				BackColor = Color.Transparent,
				TextAlign = align,
				// ニーモニック解釈無効（& を含むときもそのまま表示）
				UseMnemonic = false,
				AutoEllipsis = true,
			};
			// The label is already a child of parent when returned, so callers must not add it
			// again.
			parent.Controls.Add(l);
			return l;
		}

		/// <summary>高さ 1px の区切り線を追加する。座標・幅は DPI 換算する。</summary>
		public static Panel AddLine(DpiScaler s, Control parent, int x, int y, int w)
		{
			// Only the position and width are scaled. The height stays at one device pixel at
			// every DPI, so the line stays hairline-thin.
			var l = new Panel
			{
				Location = s.Pt(x, y),
				Size = new Size(s.Px(w), 1),
				BackColor = Line,
			};
			parent.Controls.Add(l);
			return l;
		}
	}
}
