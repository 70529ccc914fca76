using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CSRegFreeComServer;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OpenMcdf;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>The 003 library that the engine calls: Excel writing and reading, e-mail reading.</summary>
    public class ExcelAndEmailLibraryTests
    {
        [Fact]
        public void WriteSimple_ThenReadBackThroughTGDXLS_GivesSameHeadersAndCells()
        {
            var file = Path.Combine(TestFolders.New(), "simple.xlsx");
            // The second data row holds non-ASCII text and an empty cell, so both must survive the
            // write and read back unchanged.
            var rows = new List<List<string>> { new List<string> { "Name", "Amount" }, new List<string> { "Alice", "10" }, new List<string> { "日本", "" } };
            Assert.True(JObject.Parse(new MIVENORExcel().WriteSimple(file, "Data", JsonConvert.SerializeObject(rows)))["isSuccess"].Value<bool>());

            ITGDXLS reader = new TGDXLS();
            reader.Initialize(file, 1);
            Assert.Equal(new[] { "Data" }, JObject.Parse(reader.GetListSheetName())["sheetnames"].ToObject<List<string>>());
            reader.SetHeader();
            Assert.Equal(rows[0], JsonConvert.DeserializeObject<List<string>>(JObject.Parse(reader.GetHeaders())["data"].Value<string>()));
            var body = JObject.Parse(reader.GetDataPreview("Data", false, null))["dataPreviewExcel"]["body"].ToObject<List<List<string>>>();
            // After SetHeader the preview body leaves out the header row, so it matches every row
            // but the first.
            Assert.Equal(rows.Skip(1), body);
        }

        [Fact]
        public void ReadDataByColumnName_FlagsMissingColumnAndEmptyRequiredColumn()
        {
            var file = Path.Combine(TestFolders.New(), "cols.xlsx");
            var rows = new List<List<string>> { new List<string> { "Name", "City" }, new List<string> { "Ann", "Tokyo" }, new List<string> { "Bob", "" } };
            new MIVENORExcel().WriteSimple(file, "S", JsonConvert.SerializeObject(rows));
            ITGDXLS reader = new TGDXLS();

            // City is the one required column (IsEmpty false) and Bob's City is blank, so only
            // City is listed; Name allows empties and is not listed.
            var ok = JObject.Parse(reader.ReadDataByColumnName(file, "[{\"ColumnName\":\"Name\",\"IsEmpty\":true},{\"ColumnName\":\"City\",\"IsEmpty\":false}]", ""))["dataExcelByColumn"];
            Assert.True(ok["IsCorrectFormat"].Value<bool>());
            Assert.Equal(new[] { "City" }, ok["ValidateColumnsEmpty"].ToObject<List<string>>());
            // A column name the sheet lacks makes the format check fail.
            var missing = JObject.Parse(reader.ReadDataByColumnName(file, "[{\"ColumnName\":\"Nope\"}]", ""))["dataExcelByColumn"];
            Assert.False(missing["IsCorrectFormat"].Value<bool>());
        }

        [Fact]
        public void GetDataEmail_ReadsAMsgFileMadeHere()
        {
            var file = Path.Combine(TestFolders.New(), "mail.msg");
            WriteMsg(file, "Hello GarbeRa", "First line", "alice@example.com");

            var res = JObject.Parse(new MIVENOREmail().GetDataEmail(file, 0, 100, "", true));
            Assert.True(res["isSuccess"].Value<bool>(), res.ToString());
            var columns = res["dataPreviewEmail"]["column_name"].ToObject<List<string>>();
            var row = res["dataPreviewEmail"]["body"][0].ToObject<List<string>>();
            // Cells are found through the column names, so the test doesn't depend on the order of
            // the email columns.
            Assert.Equal("Hello GarbeRa", row[columns.IndexOf("Subject")]);
            Assert.Equal("alice@example.com", row[columns.IndexOf("From")]);
            Assert.Contains("First line", row[columns.IndexOf("Body")]);
        }

        [Fact]
        public void WriteSimple_ColumnTypeWithoutNumberFormat_WritesTheSheet()
        {
            var file = Path.Combine(TestFolders.New(), "plain.xlsx");
            var rows = new List<List<string>> { new List<string> { "Name" }, new List<string> { "Ann" } };
            var writer = new MIVENORExcel();
            writer.Initialize("[{\"Type\":2}]", rows.Count, "S", file);
            var res = JObject.Parse(writer.WriteSimple(file, "S", JsonConvert.SerializeObject(rows)));
            Assert.True(res["isSuccess"].Value<bool>(), res.ToString());
        }

        [Fact]
        public void StringToSerialNumber_GivesTheSpreadsheetSerialOfADate()
        {
            // The serial counts whole days in the 1900 date system: 2024-01-01 is 45292, with no
            // fraction since the text has no time.
            var res = JObject.Parse(new MIVENORExcelDetector().StringToSerialNumber("2024-01-01", "yyyy-mm-dd", 14));
            Assert.True(res["Success"].Value<bool>());
            Assert.Equal(45292, res["SerialNumber"].Value<double>());
        }

        [Fact]
        public void GetDataEmail_ToColumnListsOnlyTheToRecipients()
        {
            var file = Path.Combine(TestFolders.New(), "cc.msg");
            WriteMsg(file, "Hello", "Body", "alice@example.com", ("bob@example.com", 1), ("carol@example.com", 2));

            var res = JObject.Parse(new MIVENOREmail().GetDataEmail(file, 0, 100, "", true));
            Assert.True(res["isSuccess"].Value<bool>(), res.ToString());
            var columns = res["dataPreviewEmail"]["column_name"].ToObject<List<string>>();
            Assert.Equal("bob@example.com", res["dataPreviewEmail"]["body"][0].ToObject<List<string>>()[columns.IndexOf("To")]);
        }

        private static void Property(Storage storage, string id, string value)
        {
            // Every property is written as UTF-16LE text under the same type suffix, so this
            // helper makes string properties only.
            using (var stream = storage.CreateStream("__substg1.0_" + id + "001F"))
            {
                var bytes = Encoding.Unicode.GetBytes(value);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>Writes the smallest Outlook .msg compound file that a reader accepts.</summary>
        internal static void WriteMsg(string path, string subject, string body, string from, params (string Email, int Type)[] recipients)
        {
            using (var root = RootStorage.Create(path))
            {
                Property(root, "001A", "IPM.Note");
                Property(root, "0037", subject);
                Property(root, "1000", body);
                Property(root, "0C1F", from);
                Property(root, "5D01", from);
                Property(root, "0C1E", "SMTP");
                Property(root, "007D", "From: <" + from + ">\r\nTo: bob@example.com\r\nSubject: " + subject + "\r\n\r\n");
                var props = new MemoryStream();
                var writer = new BinaryWriter(props);
                // The top-level property header is 32 bytes: 8 zero bytes, four Int32 values, then
                // 8 zero bytes; BinaryWriter writes each int as 4 little-endian bytes.
                writer.Write(new byte[8]); writer.Write(1); writer.Write(0); writer.Write(1); writer.Write(0); writer.Write(new byte[8]);
                using (var stream = root.CreateStream("__properties_version1.0")) stream.Write(props.ToArray(), 0, (int)props.Length);
                // Nothing is written into this storage; only its presence is needed.
                root.CreateStorage("__nameid_version1.0");
                // Each recipient: its SMTP address and its PR_RECIPIENT_TYPE (1 To, 2 CC, 3 BCC).
                for (int i = 0; i < recipients.Length; i++)
                {
                    // The storage is numbered in 8 hex digits: recipient 0 is "#00000000",
                    // recipient 10 would be "#0000000A".
                    var recip = root.CreateStorage("__recip_version1.0_#" + i.ToString("X8"));
                    Property(recip, "39FE", recipients[i].Email);
                    var recipProps = new MemoryStream();
                    var recipWriter = new BinaryWriter(recipProps);
                    // An 8-byte header, then one 16-byte entry: the tag, a flags word, the
                    // recipient type as the low four bytes of the value and zero as the high four.
                    recipWriter.Write(new byte[8]); recipWriter.Write(0x0C150003u); recipWriter.Write(6); recipWriter.Write(recipients[i].Type); recipWriter.Write(0);
                    using (var stream = recip.CreateStream("__properties_version1.0")) stream.Write(recipProps.ToArray(), 0, (int)recipProps.Length);
                }
            }
        }
    }
}
