namespace GarbeRa.UI.TalraRen
{
    public class NoScrollOnFocusPanel : System.Windows.Forms.Panel
    {
        // Ghi đè phương thức này để vô hiệu hóa tính năng cuộn tự động
        protected override System.Drawing.Point ScrollToControl(System.Windows.Forms.Control activeControl)
        {
            // Vô hiệu hóa hoàn toàn hành vi tự động cuộn.
            return this.DisplayRectangle.Location;
        }
    }
}
