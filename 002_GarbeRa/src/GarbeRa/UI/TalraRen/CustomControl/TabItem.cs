/*
 * Holds one tab's title, hosted control, bounds, optional icon and attached node, plus a pin flag
 * and an Id. The constructor derives Id from the node when it is one of two recognised types.
 */
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Utils;
using GarbeRa.UI.TalraRen.Treeview;

namespace GarbeRa.UI.TalraRen.CustomControl;

public class TabItem
{
    public string Title { get; set; }
    public Control Content { get; set; }
    public Rectangle Bounds { get; set; }
    public Image? Icon { get; set; } = null;
    public object? Node { get; set; } = null;
    public bool Pinned { get; set; } = false;
    public int Id { get; set; } = -1;

    public TabItem(string title, Control content, Image? icon = null, object? node = null)
    {
        Title = title;
        Content = content;
        Icon = icon;
        Node = node;

        // Id stays -1 when Node is null or any other type. For a Log, Id comes from CreatedAt
        // formatted to millisecond precision, so it depends only on that timestamp text.
        switch (Node)
        {
            case MIVENORTreeNode miveNorTreeNode:
                Id = miveNorTreeNode.NodeType.Id;
                break;
            case Log log:
                Id = MIVENOREncryption.GetHashCode(log.CreatedAt.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                break;
        }

    }
}
