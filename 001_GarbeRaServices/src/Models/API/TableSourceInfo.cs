using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Impl;
namespace GarbeRa.Services.Models.API
{
    /*
     * Thông tin file đang mở
     */
    public class TableSourceInfo
    {
        /**
         * Path Mivenor
         */
        public string TablePath { get; set; } = "";
        /**
         * Data Mivenor
         */
        public string MivenorPath { get; set; } = "";
        /**
         * Project name
         */
        public string ProjectName { get; set; } = "";
        /**
         * tham những table không
         */
        public bool IsReferenceTable { get; set; }
    }
}
