/*
 * Reads either a single .msg message or, for any other extension, an Outlook store opened with
 * XstReader, and returns a JSON-serialized CSRegResult whose DataPreviewEmail holds column names,
 * rows of string cells, and the positions of any extra body columns. GetDataEmail picks the reader
 * by extension and turns exceptions from either reader into a failed result with an error code.
 * Both readers use the fixed eight-column layout in _columnNames and keep only the columns whose
 * ColIndex appears in the fieldEmail JSON. Each body goes through FormatBodyEmail and then
 * SplitBpdyEmail, so text longer than _maxLengthBodyEmail spills into Body_1, Body_2 and later
 * columns. For stores, GetEmailsFromFolderChunk walks the folders depth first and keeps a running
 * message index shared across the recursion, so it returns only the window from start to
 * start+limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using XstReader;
using MsgReader;
using Message = MsgReader.Outlook.Storage.Message;
using Attachment = MsgReader.Outlook.Storage.Attachment;
using Newtonsoft.Json;
using DocumentFormat.OpenXml.Packaging;
using HtmlAgilityPack;
using System.Text.RegularExpressions;

namespace CSRegFreeComServer
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("757F8486-68A9-4A6B-A3A4-0AE82BCF0BB4")]
    public class MIVENOREmail : ITGDEmail
    {
        /// <summary>
        /// Maximum number of characters per body cell; a formatted body of 65,000 chars becomes
        /// three cells of 30,000, 30,000 and 5,000.
        /// </summary>
        private int _maxLengthBodyEmail = 30000;

        /// <summary>
        /// start, limit and isPreview are used only on the store path; a .msg file always gives one
        /// row. An empty or null fieldEmail means all columns are allowed.
        /// </summary>
        public string GetDataEmail(string pathFileEmail, int start, int limit, string fieldEmail, bool isPreview = false)
        {
            try
            {
                // ToLower makes the match case-insensitive; a path with no extension yields "" and
                // is opened as a store.
                if (Path.GetExtension(pathFileEmail)?.ToLower() == ".msg")
                {
                    return GetDataMsgEmail(pathFileEmail, fieldEmail);
                }
                else
                {
                    return GetDataPstEmail(pathFileEmail, fieldEmail, start, limit, isPreview);
                }
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException derives from IOException, so this handler has to come
                // before the IOException one or the error would be reported as IO_EXCEPTION.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.FILE_NOT_FOUND.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = ex.FileName
                });
            }
            catch (UnauthorizedAccessException uaex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.UNAUTHORIZES_ACCESS.ToString(),
                    ErrorMessage = uaex.Message,
                    ErrorStackTrace = uaex.StackTrace,
                    ErrorParam = uaex.HResult.ToString()
                });
            }
            catch (IOException ioex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    IsSuccess = false,
                    Data = "",
                    ErrorCode = ErrorCodes.IO_EXCEPTION.ToString(),
                    ErrorMessage = ioex.Message,
                    ErrorStackTrace = ioex.StackTrace,
                    ErrorParam = ioex.HResult.ToString()
                });
            }
            catch (OpenXmlPackageException oxex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.OPEN_XML_PACKAGE.ToString(),
                    ErrorMessage = oxex.Message,
                    ErrorStackTrace = oxex.StackTrace,
                    ErrorParam = oxex.InnerException?.Message
                });
            }
            catch (JsonReaderException jex)
            {
                // Malformed fieldEmail JSON fails at deserialization and lands here, with the line
                // and position of the parse error in ErrorParam.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_READER.ToString(),
                    ErrorMessage = jex.Message,
                    ErrorStackTrace = jex.StackTrace,
                    ErrorParam = $"Line {jex.LineNumber}, Position {jex.LinePosition}, Path: {jex.Path}"
                });
            }
            catch (JsonSerializationException jexex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.JSON_SERIALIZATION.ToString(),
                    ErrorMessage = jexex.Message,
                    ErrorStackTrace = jexex.StackTrace,
                    ErrorParam = $"Path: {jexex.Path} InnerException {jexex.InnerException?.Message}"
                });
            }
            catch (InvalidCastException icex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_CAST.ToString(),
                    ErrorMessage = icex.Message,
                    ErrorStackTrace = icex.StackTrace,
                    ErrorParam = $"InnerException {icex.InnerException?.Message}"
                });
            }
            catch (ArgumentOutOfRangeException aorex)
            {
                // Must stay ahead of the ArgumentException handler, because
                // ArgumentOutOfRangeException derives from it.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.ARGUMENT_OUT_OF_RANGE.ToString(),
                    ErrorMessage = aorex.Message,
                    ErrorStackTrace = aorex.StackTrace,
                    ErrorParam = $"Param={aorex.ParamName}, ActualValue={aorex.ActualValue}"
                });
            }
            catch (InvalidDataException idex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_DATA.ToString(),
                    ErrorMessage = idex.Message,
                    ErrorStackTrace = idex.StackTrace,
                    ErrorParam = $"InnerException {idex.InnerException?.Message}"
                });
            }
            catch (InvalidOperationException ioex)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_OPERATION.ToString(),
                    ErrorMessage = ioex.Message,
                    ErrorStackTrace = ioex.StackTrace,
                    ErrorParam = $"Method={ioex.TargetSite?.DeclaringType?.FullName}.{ioex.TargetSite?.Name}"
                });
            }
            catch (ArgumentException aex)
            {
                // ArgumentOutOfRangeException is caught earlier, so only other argument errors,
                // such as ArgumentNullException, reach this handler.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.INVALID_ARGUMENT.ToString(),
                    ErrorMessage = aex.Message,
                    ErrorStackTrace = aex.StackTrace,
                    ErrorParam = $"Type={aex.GetType().Name}, Method={aex.TargetSite?.DeclaringType?.FullName}.{aex.TargetSite?.Name}"
                });
            }
            catch (Exception ex)
            {
                // Catch-all for any other exception; ErrorParam records the exception type and the
                // method that threw it.
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = false,
                    ErrorCode = ErrorCodes.UNKNOWN_ERROR.ToString(),
                    ErrorMessage = ex.Message,
                    ErrorStackTrace = ex.StackTrace,
                    ErrorParam = $"Type={ex.GetType().Name}, Method={ex.TargetSite?.DeclaringType?.FullName}.{ex.TargetSite?.Name}"
                });
            }
        }

        // Predefined list of column names
        private List<string> _columnNames = new List<string>
        {
            "Folder",
            "From",
            "To",
            "Subject",
            "Body",
            "CC",
            "Date",
            "Attachments"
        };

        /// <summary>
        /// Builds a one-row preview of a .msg file. Each column is appended in _columnNames order
        /// only when IsAllowed passes, and its value is added at the same moment, so columnNames
        /// and values stay aligned index for index.
        /// </summary>
        private string GetDataMsgEmail(string pathFileEmail, string fieldEmail)
        {
            var message = new Message(pathFileEmail);
            // 1. Parse selectedIndexes
            HashSet<int> allowIndexes = new HashSet<int>();
            // With no fieldEmail the set stays empty, and an empty set means every column is
            // allowed.
            if (!string.IsNullOrEmpty(fieldEmail))
            {
                // This path reads the JSON as Field, while the store path reads it as FieldsEmail;
                // both use only FieldsData[].ColIndex. A null FieldsData gives an empty set, which
                // again allows every column.
                var filters = JsonConvert.DeserializeObject<Field>(fieldEmail).FieldsData;
                allowIndexes = new HashSet<int>(filters?.Select(f => f.ColIndex) ?? Enumerable.Empty<int>());
            }
            // An empty set allows everything; otherwise only the listed indexes pass. For example,
            // ColIndex values [1,3] keep only From and Subject, and values that all fall outside
            // 0-7 hide every column.
            bool IsAllowed(int idx)
                => !allowIndexes.Any() || allowIndexes.Contains(idx);
            // Values row tương ứng
            var columnNames = new List<string>();
            var values = new List<string>();
            if (IsAllowed(0))
            {
                columnNames.Add(_columnNames[0]);
                // A standalone .msg file has no folder, so the column is kept but its cell is left
                // empty.
                values.Add("");
            }
            if (IsAllowed(1))
            {
                columnNames.Add(_columnNames[1]);
                values.Add(message.Sender?.Email ?? "");
            }

            if (IsAllowed(2))
            {
                columnNames.Add(_columnNames[2]);
                // Keeps only recipients whose Type name is "To" and that have an email address,
                // joined with "; ".
                values.Add(string.Join("; ", message.Recipients.Where(r => r.Type.ToString() == "To" && !string.IsNullOrEmpty(r.Email)).Select(r => r.Email)));
            }

            if (IsAllowed(3))
            {
                columnNames.Add(_columnNames[3]);
                values.Add(message.Subject ?? "");
            }
            // Collects the header positions of Body_1, Body_2 and so on, the columns added beyond
            // the fixed layout.
            var indexesAddColumn = new List<int>();
            if (IsAllowed(4))
            {
                // Plain text is preferred, then HTML, then RTF.
                var bodyEmailType = GetBodyMsgEmailType(message);
                var bodyEmail = GetBodyMsgEmail(message, bodyEmailType);
                var bodyEmailFormated = FormatBodyEmail(bodyEmail, bodyEmailType);
                var splittedBody = SplitBpdyEmail(bodyEmailFormated);

                for (int j = 0; j < splittedBody.Count; j++)
                {
                    if (j > 0)
                    {
                        // The position is read before the Add, so it is the index the new Body_j
                        // column receives. With Folder to Subject all allowed, Body sits at 4 and
                        // Body_1 at 5, so 5 is recorded.
                        indexesAddColumn.Add(columnNames.Count);
                    }
                    columnNames.Add(j == 0
                        ? _columnNames[4]
                        : $"Body_{j}");

                    string curBody = splittedBody[j];
                    values.Add(curBody);
                }
            }
            if (IsAllowed(5))
            {
                columnNames.Add(_columnNames[5]);
                // CC is read from the parsed transport headers, not from the recipient list; when
                // there are no headers the cell is empty.
                values.Add(message.Headers != null ? string.Join("; ", message.Headers.Cc.Select(cc => cc.ToString())) : "");
            }

            if (IsAllowed(6))
            {
                columnNames.Add(_columnNames[6]);
                // A missing SentOn gives an empty cell. In a custom format, '/' is replaced by the
                // current culture's date separator.
                string date = message.SentOn?.ToString("yyyy/MM/dd HH:mm:ss") ?? "";
                values.Add(date ?? "");
            }

            if (IsAllowed(7))
            {
                columnNames.Add(_columnNames[7]);
                // OfType keeps only the Attachment items of the list and skips any other kind of
                // entry.
                values.Add(string.Join("; ", message.Attachments.OfType<Attachment>().Select(a => a.FileName)));
            }

            // On success the data is carried only in DataPreviewEmail; Data stays empty.
            var resultPreview = new CSRegResult
            {
                Data = "",
                IsSuccess = true,
                ErrorCode = "",
                ErrorMessage = "",
                ErrorStackTrace = "",
                ErrorParam = "",
                DataPreviewEmail = new DataPreview
                {
                    ColumnNames = columnNames,
                    Body = new List<List<string>>()
                    {
                        values
                    },
                    IndexesAddColumn = indexesAddColumn
                }
            };

            return JsonConvert.SerializeObject(resultPreview);
        }

        /// <summary>
        /// Opens the store and collects the requested window of messages, then builds every row and
        /// the header in the same order: prefix cells, body cells, suffix cells. Every row gets
        /// maxBodyParts body cells, padded with empty strings, so all rows line up with the header.
        /// </summary>
        private string GetDataPstEmail(string pathFileEmail, string fieldEmail, int start, int limit, bool isPreview)
        {
            var pst = new XstReader.XstFile(pathFileEmail);
            var rootFolder = pst.RootFolder;

            var allEmails = new List<EmailRow>();
            // Starts at 1 so a Body column always exists; the traversal raises it to the largest
            // number of parts any body was split into.
            int maxBodyParts = 1;
            var resultColumns = new List<string>();
            var resultRows = new List<List<string>>();
            // Counts every message visited in every folder, including those before start, so the
            // window is taken by position in traversal order.
            int globalIndex = 0;
            // Messages are gathered before the filter is parsed; the filter decides which cells
            // are kept, not which messages are read.
            GetEmailsFromFolderChunk(rootFolder, allEmails, ref maxBodyParts, start, limit, isPreview, ref globalIndex);
            FieldsEmail filters = default;
            // 1. Parse selectedIndexes
            HashSet<int> allowIndexes = new HashSet<int>();
            var indexesAddColumn = new List<int>();
            if (!string.IsNullOrEmpty(fieldEmail))
            {
                filters = JsonConvert.DeserializeObject<FieldsEmail>(fieldEmail);
                allowIndexes = new HashSet<int>(filters.FieldsData?.Select(f => f.ColIndex) ?? Enumerable.Empty<int>());
            }
            bool IsAllowed(int idx)
                => !allowIndexes.Any() || allowIndexes.Contains(idx);
            // An empty window still returns success, with no columns, no rows and IndexesAddColumn
            // left null.
            if (allEmails.Count == 0)
            {
                return JsonConvert.SerializeObject(new CSRegResult
                {
                    Data = "",
                    IsSuccess = true,
                    ErrorCode = "",
                    ErrorMessage = "",
                    ErrorStackTrace = "",
                    ErrorParam = "",
                    DataPreviewEmail = new DataPreview
                    {
                        ColumnNames = new List<string>(),
                        Body = new List<List<string>>()
                    }
                });
            }

            // Sorts by folder name (Prefix[0]) with ordinal comparison and puts rows with an empty
            // folder name last. OrderBy is stable, so messages within one folder keep their
            // traversal order.
            allEmails = allEmails
                .OrderBy(e => string.IsNullOrEmpty(e.Prefix.FirstOrDefault()) ? 1 : 0)
                .ThenBy(e => e.Prefix.FirstOrDefault(), StringComparer.Ordinal)
                .ToList();
            foreach (var email in allEmails)
            {
                var rowValues = new List<string>();

                // Prefix holds Folder, From, To and Subject, so i lines up with _columnNames
                // indexes 0-3.
                for (int i = 0; i < email.Prefix.Count; i++)
                {
                    AddIfAllowed(rowValues, IsAllowed(i), email.Prefix[i]);
                }
                if (IsAllowed(4))
                {
                    // Pads shorter bodies with empty cells: with maxBodyParts 3, a body that was
                    // not split gives [text, "", ""].
                    for (int i = 0; i < maxBodyParts; i++)
                        rowValues.Add(i < email.BodyParts.Count ? email.BodyParts[i] : "");
                }
                for (int i = 0; i < email.Suffix.Count; i++)
                {
                    // Suffix holds CC, Date and Attachments, which map to column indexes 5, 6 and
                    // 7.
                    AddIfAllowed(rowValues, IsAllowed(5 + i), email.Suffix[i]);
                }

                resultRows.Add(rowValues);
            }
            // Every EmailRow gets the same four prefix entries, so the first row's count applies
            // to all rows.
            for (int i = 0; i < allEmails[0].Prefix.Count; i++)
            {
                if (IsAllowed(i))
                {
                    resultColumns.Add(_columnNames[i]);
                }
            }
            if (IsAllowed(4))
            {
                for (int i = 0; i < maxBodyParts; i++)
                {
                    if (i > 0)
                    {
                        // Records the index the Body_i header is about to take, the same way the
                        // .msg path does.
                        indexesAddColumn.Add(resultColumns.Count);
                    }
                    resultColumns.Add(i == 0 ? "Body" : $"Body_{i}");

                }
            }
            // The three suffix columns are checked with the same IsAllowed(5 + i) test the rows
            // used, so the header matches the cells.
            for (int i = 0; i < 3; i++)
            {
                if (IsAllowed(5 + i))
                {
                    resultColumns.Add(_columnNames[5 + i]);
                }
            }

            var resultPreview = new CSRegResult
            {
                Data = "",
                IsSuccess = true,
                ErrorCode = "",
                ErrorMessage = "",
                ErrorStackTrace = "",
                ErrorParam = "",
                DataPreviewEmail = new DataPreview
                {
                    Body = resultRows,
                    ColumnNames = resultColumns,
                    IndexesAddColumn = indexesAddColumn
                }
            };

            return JsonConvert.SerializeObject(resultPreview);
        }

        /// <summary>
        /// Folder names that the traversal skips, compared case-insensitively; a matching folder is
        /// left out together with all of its subfolders.
        /// </summary>
        private HashSet<string> _skipFolderNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "PersonMetadata",
            "Conversation Action Settings",
            "EventCheckPoints",
            "ExternalContacts",
            "PersonMetadata",
            "Social Activity Notifications",
            "Freebusy Data",
            "Reminders",
            "Schedule+ Free Busy",
            "Offline Address Book",
            "Finder",
            "Common Views",
            "Views",
            "Recoverable Items",
        };

        /// <summary>
        /// Recursive depth-first collection of every message in a folder and its subfolders, with
        /// no paging.
        /// </summary>
        private void GetEmailsFromFolder(XstFolder folder, List<EmailRow> resultEmails, int maxBodyParts, bool isPreview = false)
        {
            foreach (var message in folder.Messages)
            {
                // Checked before each message, so preview mode never collects more than 99 rows;
                // returning here also skips this folder's subfolders.
                if (isPreview && resultEmails.Count >= 99)
                {
                    return;
                }
                var email = new EmailRow();

                // Prefix: cột đầu tiên
                email.Prefix.Add(message.Parent.DisplayName ?? "");

                // Xử lý thông tin cơ bản
                var sender = message.Recipients?.SentRepresenting?.Address ?? "";

                // The sender is the sent-representing address; missing recipients or a missing
                // address give an empty cell.
                email.Prefix.Add(sender);

                string to = string.Join("; ", message.Recipients.To.ToList().Select(s => s.Address));
                email.Prefix.Add(to);

                string subject = message.Subject ?? "";
                email.Prefix.Add(subject);

                var bodyEmailType = GetBodyXstEmailType(message.Body?.Format);
                var bodyEmail = message.Body?.Text ?? "";
                var bodyEmailFormated = FormatBodyEmail(bodyEmail, bodyEmailType);
                var splittedBody = SplitBpdyEmail(bodyEmailFormated);
                // Bước 2: thêm từng phần vào EmailRow
                email.BodyParts.AddRange(splittedBody);
                // Cập nhật lại maxBodyParts để đảm bảo đủ số cột
                maxBodyParts = Math.Max(maxBodyParts, splittedBody.Count);
                
                var cc = message.Recipients.Cc;

                email.Suffix.Add(string.Join("; ", cc.ToList().Select(s => s.Address)));
                // A missing SubmittedTime becomes 1900-01-01. ToLocalTime treats that
                // Unspecified-kind value as UTC and shifts it by the local offset.
                var date = message.SubmittedTime ?? new DateTime(1900,1,1,0,0,0);
                email.Suffix.Add(date.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss"));
                string attachments = message.Attachments != null ?
                string.Join("; ", message.Attachments.Select(a => a.FileName)) : "";
                 email.Suffix.Add(attachments);

                resultEmails.Add(email);
            }

            foreach (var subFolder in folder.Folders)
            {
                // A skipped folder is never descended into, so its subfolders are excluded as
                // well.
                if (_skipFolderNames.Contains(subFolder.DisplayName)){
                    continue;
                }
                GetEmailsFromFolder(subFolder, resultEmails, maxBodyParts, isPreview);
            }
        }

        /// <summary>
        /// Paged depth-first traversal. Each message, taken in folder order before the subfolders,
        /// gets the next globalIndex, and only indexes in the range [start, start+limit) become
        /// rows. Both ref parameters carry their values across the recursion, so the paging and the
        /// body-column maximum span all folders.
        /// </summary>
        private void GetEmailsFromFolderChunk(
            XstFolder folder,
            List<EmailRow> resultEmails,
            ref int maxBodyParts,
            int start,
            int limit,
            bool isPreview,
            ref int globalIndex)
        {
            foreach (var message in folder.Messages)
            {
                // Post-increment, so the first message visited gets index 0. With start 10 and
                // limit 5, indexes 0-9 are skipped, 10-14 become rows, and index 15 returns.
                int currentIndex = globalIndex++;
                // The return ends only this folder. The parent still visits its remaining
                // subfolders, but each of them returns at its first message because globalIndex
                // has moved past the window.
                if (currentIndex >= start + limit)
                {
                    return;
                }
                if (currentIndex < start)
                {
                    // Skipped messages have already advanced globalIndex, which keeps the
                    // positions consistent across folders.
                    continue;
                }
                // Kiểm tra nếu đã lấy đủ dữ liệu
                if (isPreview && resultEmails.Count >= 99)
                {
                    return;
                }

                var email = new EmailRow();

                // Prefix: cột đầu tiên
                email.Prefix.Add(message.Parent.DisplayName ?? "");

                // Xử lý thông tin cơ bản
                email.Prefix.Add(message.Recipients?.SentRepresenting?.Address ?? "");
                // To addresses are joined with "; " without filtering out empty addresses.
                email.Prefix.Add(string.Join("; ", message.Recipients.To.Select(s => s.Address)));
                email.Prefix.Add(message.Subject ?? "");

                var bodyEmailType = GetBodyXstEmailType(message.Body?.Format);
                var bodyEmail = message.Body?.Text ?? "";
                var bodyEmailFormated = FormatBodyEmail(bodyEmail, bodyEmailType);
                var splittedBody = SplitBpdyEmail(bodyEmailFormated);
                email.BodyParts.AddRange(splittedBody);
                // Written through the ref parameter, so GetDataPstEmail sees the widest split
                // across all folders.
                maxBodyParts = Math.Max(maxBodyParts, splittedBody.Count);
                
                // Suffix: các cột cuối
                email.Suffix.Add(string.Join("; ", message.Recipients.Cc.Select(s => s.Address)));
                // Same default as the unpaged traversal: 1900-01-01, shifted by ToLocalTime.
                var date = message.SubmittedTime ?? new DateTime(1900,01,01);
                email.Suffix.Add(date.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss"));
                email.Suffix.Add(message.Attachments != null ?
                    string.Join("; ", message.Attachments.Select(a => a.FileName)) : "");

                resultEmails.Add(email);
                // Dừng sớm nếu đã đủ dữ liệu
                if (resultEmails.Count >= limit)
                {
                    return;
                }
            }

            foreach (var subFolder in folder.Folders)
            {
                if (_skipFolderNames.Contains(subFolder.DisplayName))
                {
                    continue;
                }
                GetEmailsFromFolderChunk(subFolder, resultEmails, ref maxBodyParts, start, limit, isPreview, ref globalIndex);
            }
        }

        /// <summary>
        /// Plain text wins over HTML. When both are empty, RTF is chosen without checking that an
        /// RTF body exists.
        /// </summary>
        private BodyType GetBodyMsgEmailType(Message message)
        {
            if (!string.IsNullOrEmpty(message.BodyText))
            {
                return BodyType.Text;
            }
            else if (!string.IsNullOrEmpty(message.BodyHtml))
            {
                return BodyType.Html;
            }
            else
            {
                return BodyType.Rtf;
            }
        }

        /// <summary>
        /// Maps XstReader's body format to the local enum; null and any format other than Html or
        /// Rtf are treated as plain text.
        /// </summary>
        private BodyType GetBodyXstEmailType(XstMessageBodyFormat? format)
        {
            if (format != null)
            {
                switch (format)
                {
                    case XstMessageBodyFormat.Html:
                        return BodyType.Html;
                    case XstMessageBodyFormat.Rtf:
                        return BodyType.Rtf;
                    default:
                        return BodyType.Text;
                }
            }
            return BodyType.Text;
        }

        /// <summary>
        /// Returns the message body property that matches the chosen type.
        /// </summary>
        private string GetBodyMsgEmail(Message message, BodyType type)
        {
            if (type == BodyType.Text)
            {
                return message.BodyText;
            }
            else if (type == BodyType.Html)
            {
                return message.BodyHtml;
            }
            else
            {
                return message.BodyRtf;
            }

        }

        /// <summary>
        /// Turns RTF or HTML into plain text and then normalizes it: NFKC, runs of whitespace other
        /// than newlines collapsed to one space, format and nonspacing mark characters removed, and
        /// blank lines together with the whitespace around newlines collapsed to single newlines.
        /// For example, "a \t b\n\n  \nc" becomes "a b\nc". Because NFKC runs first, letters with
        /// precomposed forms keep their accents, while marks that have no precomposed form are
        /// deleted.
        /// </summary>
        private string FormatBodyEmail(string bodyEmail, BodyType bodyType)
        {
            if (bodyType == BodyType.Rtf)
            {
                // The RichTextBox parses the RTF, and its Text property holds the plain text; a
                // new control is created on every call.
                var rtfBox = new RichTextBox();
                rtfBox.Rtf = bodyEmail;
                bodyEmail = rtfBox.Text;
            }
            if (bodyType == BodyType.Html)
            {
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(bodyEmail);
                // InnerText joins the text nodes of the whole document; the entities it keeps are
                // decoded on the next line.
                string text = doc.DocumentNode.InnerText;

                text = WebUtility.HtmlDecode(text);
                // Lone surrogates are dropped here because Normalize, further down, throws
                // ArgumentException on invalid UTF-16.
                text = RemoveInvalidUnicode(text);
                bodyEmail = text;
            }
            // Bước 1: Chuẩn hóa Unicode (NFKC)
            bodyEmail = bodyEmail.Normalize(NormalizationForm.FormKC);

            //Bước 3: Xóa các ký tự space nhiều lần liên tiếp thành 1 khoảng trắng
            bodyEmail = Regex.Replace(bodyEmail, @"[^\S\n]+", " ");

            //Bước 4: Xóa các ký tự Unicode Control và Format
            bodyEmail = Regex.Replace(bodyEmail, @"[\p{Cf}\p{Mn}]+", "");
            // Bước 5: Xóa tất cả dòng trống (nếu muốn nghiêm ngặt hơn, vẫn giữ dòng đơn)
            bodyEmail = Regex.Replace(bodyEmail, @"(\s*\n\s*)+", "\n");
            return bodyEmail;
        }

        // Hàm tách chuỗi dài thành nhiều phần không vượt quá _MaxLengthBodyEmail
        private List<string> SplitBpdyEmail(string bodyEmail)
        {
            // Only strings longer than the limit are cut. An empty body still yields one empty
            // part, so every email fills at least the Body cell.
            if (bodyEmail.Length > _maxLengthBodyEmail)
            {
                return SplitString(bodyEmail, _maxLengthBodyEmail);
            }
            else
            {
                return new List<string> { bodyEmail };
            }
        }

        /// <summary>
        /// Cuts the string into consecutive chunks of maxLength chars, ignoring word boundaries;
        /// the last chunk holds the remainder. 65,000 chars with a maxLength of 30,000 gives
        /// 30,000, 30,000 and 5,000. Null or empty input gives an empty list.
        /// </summary>
        private List<string> SplitString(string str, int maxLength)
        {
            var chunks = new List<string>();
            if (string.IsNullOrEmpty(str))
                return chunks;

            int totalLength = str.Length;
            int currentIndex = 0;

            while (currentIndex < totalLength)
            {
                int currentChunkLength = Math.Min(maxLength, totalLength - currentIndex);
                chunks.Add(str.Substring(currentIndex, currentChunkLength));
                currentIndex += currentChunkLength;
            }

            return chunks;
        }

        public string RemoveInvalidUnicode(string input)
        {
            if (string.IsNullOrEmpty(input)) return input;

            var result = new System.Text.StringBuilder(input.Length);

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                if (char.IsHighSurrogate(c))
                {
                    // Nếu là high surrogate → check xem sau nó có low không
                    if (i + 1 < input.Length && char.IsLowSurrogate(input[i + 1]))
                    {
                        result.Append(c);
                        result.Append(input[i + 1]);
                        i++; // skip low surrogate
                    }
                    // else → bỏ qua
                }
                else if (!char.IsLowSurrogate(c)) // low surrogate không hợp lệ nên skip
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Lets the prefix and suffix cells drop out under the same IsAllowed checks that build the
        /// header.
        /// </summary>
        private void AddIfAllowed(List<string> target, bool allowed, string value)
        {
            if (allowed)
            {
                target.Add(value);
            }
        }

        /// <summary>
        /// Serialized shape of the preview. body holds rows of cells, column_name holds the header,
        /// and indexes_add_column holds the header positions of the extra Body_n columns; each row
        /// has one cell per header entry.
        /// </summary>
        public class DataPreview
        {
            [JsonProperty("body")] public List<List<string>> Body;
            [JsonProperty("column_name")] public List<string> ColumnNames;
            [JsonProperty("indexes_add_column")] public List<int> IndexesAddColumn;
        }

        /// <summary>
        /// Source format of a body; it decides how FormatBodyEmail strips the markup.
        /// </summary>
        private enum BodyType
        {
            Text,
            Rtf,
            Html,
        }

        /// <summary>
        /// One store message split into four fixed leading cells, a variable number of body parts,
        /// and three trailing cells, so the body parts can be padded to a common width between
        /// them.
        /// </summary>
        public class EmailRow
        {
            public List<string> Prefix = new List<string>();
            public List<string> BodyParts = new List<string>();
            public List<string> Suffix = new List<string>();
        }
    }
}
