using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using GarbeRa.Services;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Xunit;

namespace GarbeRa.Tests
{
    /// <summary>
    /// Import from a cloud drive, begun behind the licence check. The drives are the
    /// stand-ins of stubs/Google.Apis.Drive.v3 and stubs/Box.Sdk.Gen, which browse and download a
    /// local folder named by GARBERA_GOOGLE_DRIVE_FOLDER / GARBERA_BOX_DRIVE_FOLDER; the account is
    /// one signed in before, kept where the drive services keep it. Box goes the cloud import
    /// form's way (ITGDDriveService, which hands on to IBoxDriveService); Google Drive, which that
    /// form does not offer, through IGoogleDriveService. The file then goes through the import
    /// services as the form's ImportForm sends it, and the test reads the table it gives.
    /// </summary>
    public class CloudDriveTests
    {
        private const string Email = "auditor@example.com";
        private const string BoxLink = "https://app.box.com/s/Shared";
        private const string SalesCsv = "Name,Amount\nApple,12\nPear,7\n";

        private TestProject project;

        private static T Service<T>() where T : IBaseService => ServiceProvider.GetService<T>();

        /// <summary>A new folder that stands for the drive, holding the given files, named by the variable.</summary>
        private static void DriveFolder(string variable, params (string Path, string Text)[] files)
        {
            string root = TestFolders.New();
            foreach (var (path, text) in files)
            {
                string full = Path.Combine(root, path);
                Directory.CreateDirectory(Path.GetDirectoryName(full));
                File.WriteAllText(full, text);
            }
            Environment.SetEnvironmentVariable(variable, root);
        }

        /// <summary>A Box account signed in before, as BoxDriveService keeps it: the encrypted map from e-mail to its token.</summary>
        private static void SaveBoxAccount()
        {
            var token = new BoxUserToken { AccessTokenField = "access", RefreshToken = "refresh", Name = "Auditor", Email = Email };
            AppSettingUtils.BoxToken = MIVENOREncryption.DPApiEncryptString(JsonSerializer.Serialize(new Dictionary<string, string> { [Email] = JsonSerializer.Serialize(token) }));
        }

        /// <summary>ImportForm's last step for a comma-separated file with the fields Name (C) and Amount (N).</summary>
        private ImportScriptModel FileImport(string file, string tableFile) => new ImportScriptModel
        {
            ImportFilePath = file,
            Encode = "UTF-8",
            Delimited = ",",
            Quotechar = "\"",
            StartLineNumber = 1,
            KeepTitle = false,
            ListFieldInfor = new List<FieldInfor>
            {
                new FieldInfor { FieldName = "Name", FieldNameNew = "Name", FieldType = "C" },
                new FieldInfor { FieldName = "Amount", FieldNameNew = "Amount", FieldType = "N" },
            },
            IgnoreIndexField = new List<int> { 0, 1 },
            AllHeaderColumn = new List<string> { "Name", "Amount" },
            SaveFilePath = project.TablePath(tableFile),
        };

        /// <summary>
        /// The same for a file from the Box link, as ImportFromCloudForm.ShowImportForm hands it to
        /// ImportForm: the file at the drive path under the download folder, with the drive's link,
        /// account and path.
        /// </summary>
        private ImportScriptModel OnlineImport(string drivePath, string downloadFolder, bool download, string tableFile)
        {
            var model = FileImport(Path.Combine(downloadFolder, drivePath), tableFile);
            model.IsImportOnline = true;
            model.URL = BoxLink;
            model.Email = Email;
            model.TypeImportDrive = DriveServiceEnum.BoxDrive.ToString();
            model.PathDownloadOnline = drivePath;
            model.PathDownloadSave = downloadFolder;
            model.IsDownloadOnline = download;
            return model;
        }

        /// <summary>The rows the table view gets when it opens the table (its first page).</summary>
        private async Task<string[][]> Rows(string tableFile)
        {
            var page = await Service<ITableService>().GetTableData(new TableReqModel { Start = 0, End = 100, IsSaveLog = true, Sorts = new Dictionary<string, bool>(), PathTable = project.TablePath(tableFile) });
            return page.Body.Select(r => r.Take(page.DisplayColumns.Count).ToArray()).ToArray();
        }

        [Fact]
        public async Task BoxLink_SavedAccount_BrowseDownloadAndImport_RegisterTheDrivesFileAsATable()
        {
            project = await TestProject.Create();
            DriveFolder("GARBERA_BOX_DRIVE_FOLDER", ("Shared/Data/sales.csv", SalesCsv), ("Shared/readme.pdf", "%PDF"));
            SaveBoxAccount();
            var drive = Service<ITGDDriveService>();

            Assert.True(drive.ValidateUrl(BoxLink));
            Assert.Equal(new[] { "Auditor:" + Email }, (await drive.GetComboboxDriveUsers()).Select(u => u.Name + ":" + u.Email));
            var listing = await drive.Auth(BoxLink, Email, CancellationToken.None);
            var data = (await drive.GetChildrenFolderAndFile(listing.Single(f => f.Name == "Data"), CancellationToken.None)).Single();
            string downloadFolder = Path.Combine(project.Folder, "03_source");
            await drive.TryWrapForScriptActionAsync(drive.DownloadFile(downloadFolder, data.Clone(), CancellationToken.None), new ParsedCmd());
            string drivePath = Path.Combine(data.Path, data.Name).Replace("/", "\\");
            await Service<IImportService>().ImportFile(OnlineImport(drivePath, downloadFolder, true, "sales.hdf5"), TypeOfFileImport.CSV, null);

            // The shared folder first, then what may be imported from it: the PDF is left out.
            Assert.Equal(new[] { "Shared", "Data" }, listing.Select(f => f.Name));
            Assert.Equal(("sales.csv", "Data", (long)SalesCsv.Length, DriveServiceEnum.BoxDrive), (data.Name, data.Path, data.Size.Value, data.DriveType));
            Assert.Equal(SalesCsv, File.ReadAllText(Path.Combine(downloadFolder, "Data", "sales.csv")));
            Assert.Equal("sales.hdf5", (await Service<ITableService>().GetTableByPath("sales.hdf5")).FileFullPath);
            Assert.Equal(new[] { new[] { "Apple", "12" }, new[] { "Pear", "7" } }, await Rows("sales.hdf5"));
        }

        /// <summary>
        /// A script's import from a drive fetches the file itself before the command runs, into
        /// the folder its DOWNLOAD names (a relative one under 03_source). (Without DOWNLOAD it goes
        /// to the drive cache beside the program's exe, where the engine reads it; the test host's
        /// exe is the xunit runner, so that way is left to the program.)
        /// </summary>
        [Fact]
        public async Task ImportScriptFromBox_DownloadsTheFileItselfBeforeImporting()
        {
            project = await TestProject.Create();
            DriveFolder("GARBERA_BOX_DRIVE_FOLDER", ("Shared/Data/sales.csv", SalesCsv));
            SaveBoxAccount();

            await Service<IImportService>().ImportFile(OnlineImport("Data\\sales.csv", "fromBox", true, "sales.hdf5"), TypeOfFileImport.CSV, null);

            Assert.Equal(SalesCsv, File.ReadAllText(Path.Combine(project.Folder, "03_source", "fromBox", "Data", "sales.csv")));
            Assert.Equal(new[] { new[] { "Apple", "12" }, new[] { "Pear", "7" } }, await Rows("sales.hdf5"));
        }

        [Fact]
        public async Task Refusals_OtherDrivesLink_LinkToAFileThatCantBeImported_AndAScriptPathNotOnTheDrive()
        {
            project = await TestProject.Create();
            DriveFolder("GARBERA_BOX_DRIVE_FOLDER", ("Shared/Data/sales.csv", SalesCsv), ("Shared/readme.pdf", "%PDF"));
            SaveBoxAccount();
            var drive = Service<ITGDDriveService>();

            // The cloud import form offers Box only (MIVENORDriveService.AVAILABLE_SERVICE).
            Assert.False(drive.ValidateUrl("https://drive.google.com/drive/folders/abc"));
            Assert.True(drive.ValidateUrl(BoxLink + "/readme.pdf"));
            var pdf = await Assert.ThrowsAsync<ServiceException>(() => drive.TryWrapForScriptActionAsync(drive.Auth(BoxLink + "/readme.pdf", Email, CancellationToken.None), new ParsedCmd()));
            Assert.Equal("Document.Invalid_File", pdf.Message);

            var missing = await Assert.ThrowsAsync<ServiceException>(() => Service<IImportService>().ImportFile(OnlineImport("Data\\gone.csv", "fromBox", true, "gone.hdf5"), TypeOfFileImport.CSV, null));
            Assert.Equal("Error_Template_0 Data/gone.csv", missing.Message);
            Assert.Empty(await Service<ITableService>().GetListTableProject());
        }

        /// <summary>
        /// An account never signed in needs the vendor's OAuth server, which isn't here: the sign-in
        /// fails with the network message the form shows.
        /// </summary>
        [Fact]
        public async Task BoxLink_AccountNotSignedInBefore_SignInFailsWithTheNetworkMessage()
        {
            project = await TestProject.Create();
            DriveFolder("GARBERA_BOX_DRIVE_FOLDER", ("Shared/Data/sales.csv", SalesCsv));
            AppSettingUtils.BoxToken = string.Empty;
            var drive = Service<ITGDDriveService>();

            Assert.True(drive.ValidateUrl(BoxLink));
            Assert.Empty(await drive.GetComboboxDriveUsers());
            var error = await Assert.ThrowsAsync<ServiceException>(() => drive.TryWrapForScriptActionAsync(drive.Auth(BoxLink, null, CancellationToken.None), new ParsedCmd()));
            Assert.Equal("Drive.NetworkSocketError", error.Message);
        }

        /// <summary>A Google Drive folder holding more files than one page of the listing (100): all of them are listed.</summary>
        [Fact]
        public async Task GoogleDriveAndBoxLinks_FolderOfMoreThanAPage_ListsEveryFile()
        {
            project = await TestProject.Create();
            var files = Enumerable.Range(1, 120).Select(i => ($"Big/f{i:000}.csv", SalesCsv)).ToArray();
            DriveFolder("GARBERA_GOOGLE_DRIVE_FOLDER", files);
            DriveFolder("GARBERA_BOX_DRIVE_FOLDER", files.Select(f => ("Shared/" + f.Item1, f.Item2)).ToArray());
            await new MIVENORGoogleDataStore().StoreAsync(Email, new GoogleUserModel { AccessToken = "access", RefreshToken = "refresh", TokenType = "Bearer", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow });
            SaveBoxAccount();
            var google = Service<IGoogleDriveService>();
            var box = Service<ITGDDriveService>();

            var root = await google.Auth("https://drive.google.com/drive/folders/root", Email, CancellationToken.None);
            var big = await google.GetChildrenFolderAndFile(root.Single(f => f.Name == "Big"));
            var shared = await box.Auth(BoxLink, Email, CancellationToken.None);
            var boxBig = await box.GetChildrenFolderAndFile(shared.Single(f => f.Name == "Big"), CancellationToken.None);

            Assert.Equal(files.Select(f => Path.GetFileName(f.Item1)), big.Select(f => f.Name));
            Assert.Equal(files.Select(f => Path.GetFileName(f.Item1)), boxBig.Select(f => f.Name));
        }

        [Fact]
        public async Task GoogleDriveLink_SavedAccount_ListsTheFolder_DownloadsAFile_ThatImportsIntoTheProject()
        {
            project = await TestProject.Create();
            DriveFolder("GARBERA_GOOGLE_DRIVE_FOLDER", ("Reports/q1.csv", SalesCsv), ("Reports/2024/q2.csv", SalesCsv));
            await new MIVENORGoogleDataStore().StoreAsync(Email, new GoogleUserModel { AccessToken = "access", RefreshToken = "refresh", TokenType = "Bearer", ExpiresInSeconds = 3600, IssuedUtc = DateTime.UtcNow });
            var google = Service<IGoogleDriveService>();

            Assert.Contains(Email, (await google.GetComboboxDriveUsers()).Select(u => u.Email));
            var root = await google.Auth("https://drive.google.com/drive/folders/root", Email, CancellationToken.None);
            var reports = await google.Auth("https://drive.google.com/drive/folders/" + root.Single(f => f.Name == "Reports").Id + "?usp=sharing", Email, CancellationToken.None);
            var year = await google.GetChildrenFolderAndFile(reports.Single(f => f.Name == "2024"));
            string source = Path.Combine(project.Folder, "03_source");
            var q1 = reports.Single(f => f.Name == "q1.csv");
            await google.DownloadFile(source, q1, CancellationToken.None, null);
            await Service<IImportService>().ImportFile(FileImport(Path.Combine(source, "q1.csv"), "q1.hdf5"), TypeOfFileImport.CSV, null);

            Assert.Equal(new[] { "Reports", "2024", "q1.csv" }, reports.Select(f => f.Name));
            Assert.Equal(new[] { (true, ""), (true, ""), (false, "") }, reports.Select(f => (f.IsFolder, f.Path)));
            Assert.Equal(new[] { ("q2.csv", "/2024", (long)SalesCsv.Length) }, year.Select(f => (f.Name, f.Path, f.Size.Value)));
            Assert.Equal((100, "Drive.Status_Completed"), (q1.Progress, q1.Status));
            Assert.Equal("q1.hdf5", (await Service<ITableService>().GetTableByPath("q1.hdf5")).FileFullPath);
            Assert.Equal(new[] { new[] { "Apple", "12" }, new[] { "Pear", "7" } }, await Rows("q1.hdf5"));
        }
    }
}
