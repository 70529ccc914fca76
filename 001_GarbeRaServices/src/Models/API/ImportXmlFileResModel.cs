/*
 * Defines the XML import exchange: a preview request by file path and encoding, a flat row preview
 * response, a tree view of the document's nodes, and requests carrying a node list or a tree node
 * list. It also holds a response with formatted columns and rules. The requests derive from
 * BaseCallApiModel and send the source path under src.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace GarbeRa.Services.Models.API
{
    public class ImportXmlFileResModel
    {
        [JsonPropertyName("encode")]
        public string Encode { get; set; }

        [JsonPropertyName("head")]
        public int? Head { get; set; }

        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }

        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }

        [JsonPropertyName("max_rows")]
        public string MaxRows { get; set; }
    }

    public class ImportXmlReqModel : BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }

        [JsonPropertyName("encode")]
        public string Encode { get; set; }
    }

    public class XmlTreeView
    {
        [JsonPropertyName("encode")]
        public string Encode { get; set; }

        /// <summary>
        /// Unlike the flat responses, body here holds a single node object rather than rows.
        /// </summary>
        [JsonPropertyName("body")]
        public XmlNodeResModel Body { get; set; }
    }

    /// <summary>
    /// Derives from BaseCallApiModel and sends src, list_node and encode, the same layout as the
    /// other XML requests.
    /// </summary>
    public class NodeResModel: BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }
        [JsonPropertyName("list_node")]
        public List<XmlNodeReqModel> List_Node { get; set; }
        [JsonPropertyName("encode")]
        public string Encode { get; set; }
    }

    public class ImportXmlReqFormatColumnModel
    {
        [JsonPropertyName("body")]
        public List<List<string>> Body { get; set; }

        [JsonPropertyName("formats")]
        public List<string> ListFormatColumn { get; set; }

        [JsonPropertyName("types")]
        public List<string> ListTypeColumn { get; set; }

        [JsonPropertyName("max_rows")]
        public string MaxRows { get; set; }
        /// <summary>
        /// The column count arrives as text, as max_rows does.
        /// </summary>
        [JsonPropertyName("max_columns")]
        public string MaxColumns { get; set; }
        [JsonPropertyName("encode")]
        public string Encode { get; set; }
        [JsonPropertyName("rules")]
        public List<string> ListRuleColumn { get; set; }
    }

    public class PreviewReqXMLTreeNode: BaseCallApiModel
    {
        [JsonPropertyName("src")]
        public string FilePath { get; set; }
        [JsonPropertyName("list_tree_node")]
        public List<XMLTreeNode> ListTreeNode { get; set; }
        [JsonPropertyName("encode")]
        public string Encode { get; set; }
    }
}
