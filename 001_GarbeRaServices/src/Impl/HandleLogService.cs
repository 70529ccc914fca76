/*
 * Keeps per-user log files under a log folder beside the executable, in three subfolders: error
 * logs, formula-update logs and project (user-operation) logs. It also uploads these files and
 * deletes each one once its upload succeeds. Error and project logs are written as Base64 text of
 * AES-encrypted content, and formula-update logs as plain UTF-8 CSV. The current project log path
 * is held in AppRunningInfo.UserLogFileName, which ties the user-log methods together.
 * WriteUserLogFile with LOGIN creates that file, OPEN_PROJECT renames it after the project, and
 * later actions decrypt it, change the JSON model and write it back encrypted. When the file grows
 * too large, a new part file is started, and at send time an oversized file is split into chunks
 * of commands before upload.
 */
using Newtonsoft.Json;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Application = System.Windows.Forms.Application;
using AppRunningInfo = global::Utils.AppRunningInfo;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// Single shared instance reached through Instance; the private constructor means no other code
    /// can create another.
    /// </summary>
    public class HandleLogService : IHandleLogService, IBaseService
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static HandleLogService? _instance;
        /// <summary>
        /// Text that EncryptString and DecryptString hash into the AES key; changing it leaves
        /// files already on disk unreadable by DecryptString.
        /// </summary>
        private readonly string _key = "3CrEtK3yF0rExAmPle1234567890";
        /// <summary>
        /// Only the first 16 UTF-8 bytes of this text are used as the AES IV, for both encryption
        /// and decryption.
        /// </summary>
        private readonly string _iv = "my-iv-vector1234";
        /// <summary>
        /// Top-level folder under Application.StartupPath; each LogFolder value names a subfolder
        /// inside it.
        /// </summary>
        private const string FOLDER_SAVE_LOG = "LogFolder";

        private HandleLogService() { }

        public static HandleLogService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HandleLogService();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Create log file in error case
        /// </summary> 
        /// <param name="content">log message</param>
        public async Task CreateLogErrorFile(string content, string versionApp)
        {
            try
            {
                // File names have one-second resolution, so two error logs in the same second
                // would clash; the loop below moves the stamp forward until a free name is found,
                // e.g. a stamp ending 101500 that exists becomes 101501.
                DateTime currentTime = DateTime.Now;
                string fileName = $"{AppSettingUtils.UserID}_ERROR_{currentTime:yyyyMMdd-HHmmss}.txt";
                string folderPath = Path.Combine(Application.StartupPath, FOLDER_SAVE_LOG, LogFolder.LogError.ToString());
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                string filePath = Path.Combine(folderPath, fileName);

                while (File.Exists(filePath))
                {
                    currentTime = currentTime.AddSeconds(1);
                    fileName = $"{AppSettingUtils.UserID}_ERROR_{currentTime:yyyyMMdd-HHmmss}.txt";
                    filePath = Path.Combine(folderPath, fileName);
                }

                // Login info from IAuthencationService is appended after a newline and the whole
                // text is encrypted at once; any exception is swallowed, so callers never see a
                // failure from this method.
                using (StreamWriter file = File.CreateText(filePath))
                {
                    var loginInfo = await ServiceProvider.GetService<IAuthencationService>().GetLoginInfo(versionApp);

                    content += "\n" + loginInfo.ToString();
                    string encryptStr = EncryptString(content, _key, _iv);
                    file.Write(encryptStr);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create log file for formula updates
        /// </summary> 
        /// <param name="content">log message</param>
        public void CreateLogUpdateFormulaFile(string content)
        {
            try
            {
                // Uses the same naming and collision loop as the error log, but in its own folder
                // and with a .csv extension.
                DateTime currentTime = DateTime.Now;
                string fileName = $"{AppSettingUtils.UserID}_UPDATE_FORMULA_{currentTime:yyyyMMdd-HHmmss}.csv";
                string folderPath = Path.Combine(Application.StartupPath, FOLDER_SAVE_LOG, LogFolder.LogUpdateFormula.ToString());
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                string filePath = Path.Combine(folderPath, fileName);

                while (File.Exists(filePath))
                {
                    currentTime = currentTime.AddSeconds(1);
                    fileName = $"{AppSettingUtils.UserID}_UPDATE_FORMULA_{currentTime:yyyyMMdd-HHmmss}.csv";
                    filePath = Path.Combine(folderPath, fileName);
                }
                // Written unencrypted as UTF-8 with a byte-order mark; SendUserLog uploads these
                // files without decrypting them.
                File.WriteAllText(filePath, content, new UTF8Encoding(true));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create log file in detail case
        /// </summary>   /// 
        /// <param name="groupName">group name of user</param>
        public void CreateUserLogFile(string groupName = "", int part = 1, string timeOpenProject = "", string fileNameAssign = "")
        {
            // A non-empty project name from shared state becomes the action segment of the file
            // name; otherwise LOGIN is used, which also decides below whether script info is
            // collected.
            string actionName = AppRunningInfo.GetInstance().UserLogProjectName != string.Empty ? AppRunningInfo.GetInstance().UserLogProjectName : LogActionType.LOGIN.ToString();

            // timeOpenProject replaces the current timestamp, and fileNameAssign replaces the
            // whole name. CheckFileSize uses the first to keep the old stamp on a new part, and
            // SplitLargeFile uses the second.
            string timeNow = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            if (timeOpenProject != "")
            {
                timeNow = timeOpenProject;
            }
            string fileName = $"{AppSettingUtils.UserID}_{actionName}_part{part}_{timeNow}.txt";
            if (fileNameAssign != "")
            {
                fileName = fileNameAssign;
            }
            // Project logs always go to the LogProject folder, including split parts.
            string folderPath = Path.Combine(Application.StartupPath, FOLDER_SAVE_LOG, LogFolder.LogProject.ToString());
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            string filePath = Path.Combine(folderPath, fileName);
            // File.CreateText truncates an existing file of the same name, so a reused name starts
            // over with only the fresh start data.
            using (StreamWriter file = File.CreateText(filePath))
            {
                string serializedString = string.Empty;
                // Recorded so that later WriteUserLogFile calls read and update this file; every
                // call here, including from SplitLargeFile, moves this shared pointer.
                AppRunningInfo.GetInstance().UserLogFileName = filePath;
                UserLogModel userLog = new UserLogModel();
                // A login file holds only the start info and empty lists; a project file also
                // carries the script summary from SaveUserLogScript.
                if (actionName == LogActionType.LOGIN.ToString())
                {
                    serializedString = System.Text.Json.JsonSerializer.Serialize(SaveUserLogLogin(groupName));
                }
                else
                {
                    serializedString = System.Text.Json.JsonSerializer.Serialize(SaveUserLogScript(SaveUserLogLogin(groupName)));

                }
                string encryptStr = EncryptString(serializedString, _key, _iv);
                file.Write(encryptStr);
            }
        }

        /// <summary>
        /// Generate a JSON file for user operation log
        /// </summary>   
        /// <param name="action">user operation</param>   
        /// <param name="commandOption">command user selection</param>
        /// <param name="groupName">group name of user</param>
        public void WriteUserLogFile(string action, LogCommandModel? commandOption, string groupName = "")
        {
            // LOGIN always starts a new log file and skips the read-modify-write path below.
            if (action == LogActionType.LOGIN.ToString())
            {
                CreateUserLogFile(groupName);
                return;
            }
            if (action == LogActionType.OPEN_PROJECT.ToString())
            {
                #region Update filename after opening project

                // If no current file is recorded or it has been deleted, e.g. after an upload, a
                // new one is created first so the rename step has a file to work on.
                string filePath = AppRunningInfo.GetInstance().UserLogFileName;
                string projectName = AppRunningInfo.GetInstance().UserLogProjectName;
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    CreateUserLogFile(groupName);
                    filePath = AppRunningInfo.GetInstance().UserLogFileName;
                }
                //Update filename for logfile
                string pattern = @"^[a-zA-Z0-9]+_LOGIN_part1_\d{8}-\d{6}$";
                // Only a first-part login file name matches, e.g. "U1_LOGIN_part1_<stamp>.txt"
                // becomes "U1_<project>_part1_<stamp>.txt", keeping that session's start info. The
                // shared pointer is moved before the file is reread.
                if (Regex.IsMatch(Path.GetFileNameWithoutExtension(filePath), pattern))
                {
                    string newFilePath = filePath.Replace(LogActionType.LOGIN.ToString(), projectName);
                    File.Move(filePath, newFilePath);
                    AppRunningInfo.GetInstance().UserLogFileName = newFilePath;
                    filePath = AppRunningInfo.GetInstance().UserLogFileName;

                    string dataLoaded = File.ReadAllText(filePath);
                    string decryptStr = DecryptString(dataLoaded, _key, _iv);
                    UserLogModel? loadedData = System.Text.Json.JsonSerializer.Deserialize<UserLogModel>(decryptStr);
                    if (loadedData != null)
                    {
                        // Adds the script summary of the opened project to the renamed file, then
                        // rewrites it encrypted.
                        loadedData = SaveUserLogScript(loadedData);
                        string encryptStr = EncryptString(System.Text.Json.JsonSerializer.Serialize(loadedData), _key, _iv);
                        using (StreamWriter file = File.CreateText(filePath))
                        {
                            file.Write(encryptStr);
                        }
                    }
                }
                else
                {
                    // Any other name, such as a file already named after a project, is left as it
                    // is, and a fresh file is started for the newly opened project.
                    CreateUserLogFile(groupName);
                    return;
                }
                #endregion
            }
            else //update logfile when User does opration
            {
                // All other actions follow one pattern: decrypt the current file, change the
                // model, then re-encrypt and overwrite it.
                string filePath = AppRunningInfo.GetInstance().UserLogFileName;
                if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                {
                    CreateUserLogFile(groupName);
                    filePath = AppRunningInfo.GetInstance().UserLogFileName;
                }

                string dataLoaded = File.ReadAllText(filePath);
                string decryptStr = DecryptString(dataLoaded, _key, _iv);
                UserLogModel? loadedData = System.Text.Json.JsonSerializer.Deserialize<UserLogModel>(decryptStr);
                if (loadedData != null)
                {
                    // OPEN_HOME adds an entry with an empty end time; CLOSE_HOME later fills the
                    // end time of the last entry, so the two are expected to come in pairs.
                    if (action == LogActionType.OPEN_HOME.ToString())
                    {
                        if (loadedData.Home != null)
                        {
                            string timeOpenHome = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

                            LogHomeModel logHome = new LogHomeModel()
                            {
                                HomeStartTime = timeOpenHome,
                                HomeEndTime = "",
                            };
                            loadedData.Home.Add(logHome);
                        }
                    }
                    else if (action == LogActionType.CLOSE_HOME.ToString())
                    {
                        if (loadedData.Home != null && loadedData.Home.Any())    
                        {
                            string timeCloseHome = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                            loadedData.Home.Last().HomeEndTime = timeCloseHome;
                        }
                    }
                    else if (action == LogActionType.CLOSE_APP.ToString())
                    {
                        //when app closed by MIVENOR user then write end info
                        if (loadedData.End != null)
                        {
                            // AppEndTime is stored as a Windows file-time string (100-ns ticks
                            // since 1601 UTC); it is parsed, converted to local time and formatted
                            // like the other timestamps.
                            DateTime appEndTime = DateTime.FromFileTimeUtc(long.Parse(AppSettingUtils.AppEndTime));
                            loadedData.End.CloseAppTime = appEndTime.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                        }
                    }
                    else if (commandOption != null) //command execution
                    {
                        // Any other action with a command object adds it to the command list;
                        // without one, the file is rewritten unchanged.
                        loadedData.Command?.Add(commandOption);
                    }
                }
                //Write data back to the file
                string encryptStr = EncryptString(System.Text.Json.JsonSerializer.Serialize(loadedData), _key, _iv);
                using (StreamWriter file = File.CreateText(filePath))
                {
                    file.Write(encryptStr);
                    // The writer is closed before CheckFileSize so the size it reads includes the
                    // data just written; CheckFileSize may then point shared state to a new part
                    // file.
                    file.Close();
                    CheckFileSize(filePath, groupName);
                }
            }
        }

        /// <summary>
        /// Send log to AWS
        /// </summary>
        /// <param name="folderName">folder must be sent</param>
        public async Task<bool> SendUserLog(string folderName)
        {
            try
            {
                // folderName is a LogFolder name; the folder is created if missing, so a first run
                // finds an empty list instead of throwing.
                string folderPath = Path.Combine(Application.StartupPath, FOLDER_SAVE_LOG, folderName);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                var files = Directory.GetFiles(folderPath);

                // Uploads happen only when exactly one process with this process name is running
                // and a ping succeeds; otherwise nothing is sent, yet true is still returned.
                if (IsAppRunning() && IsInternetAvailable())
                {
                    foreach (var file in files)
                    {
                        try
                        {
                            // The file list is taken once at the start, but splitting and
                            // recursive sends below can delete files; this check skips entries
                            // that are already gone.
                            if (File.Exists(file))
                            {
                                #region Get data from file log and send
                                string fileName = Path.GetFileNameWithoutExtension(file);
                                // The upload key is built from the date in the last underscore
                                // segment, e.g. "U1_Proj_part1_<stamp>" gives year/month/day
                                // folders. A name without a valid stamp throws, and the catch
                                // below skips that file.
                                DateTime time = DateTime.ParseExact(fileName.Split('_').Last(), "yyyyMMdd-HHmmss", null);
                                int year = time.Year;
                                int month = time.Month;
                                int day = time.Day;
                                string dayStr = day.ToString("D2");
                                string monthStr = month.ToString("D2");

                                var dataLoaded = File.ReadAllText(file);

                                if (folderName == LogFolder.LogUpdateFormula.ToString())
                                {
                                    // Formula logs are sent with a byte-order mark added in front
                                    // and a .csv key.
                                    SendLogAwsModel sendLogModel = new SendLogAwsModel()
                                    {
                                        TypeLog = LogFolder.LogUpdateFormula.ToString(),
                                        FileContent = "\uFEFF" + dataLoaded,
                                        FileKey = $"{LogFolder.LogUpdateFormula}/{year}/{monthStr}/{dayStr}/{fileName}.csv",
                                    };
                                    // The local file is deleted only after a successful upload;
                                    // failed files stay for a later call.
                                    if (await APIUtils.UploadStringAsStream(APIUrl.SEND_LOG_URL, sendLogModel, "csv"))
                                    {
                                        File.Delete(file);
                                    }
                                    continue;
                                }
                                else
                                {
                                    string decryptStr = DecryptString(dataLoaded, _key, _iv);

                                    // Over 5500 KB, the log is cut into part files of up to 150
                                    // commands each. For example, 400 commands give parts 1, 2 and
                                    // 3 holding 150, 150 and 100. The original is then deleted and
                                    // the folder is sent again so the new parts are uploaded.
                                    if (GetFileSize(file) > 5500) //aws file size >5.5MB => Error: Please reduce your request rate.
                                    {
                                        UserLogModel? loadedData = System.Text.Json.JsonSerializer.Deserialize<UserLogModel>(decryptStr);
                                        int part = 1;
                                        while (loadedData != null && loadedData.Command != null && loadedData.Command.Count > 0)
                                        {
                                            SplitLargeFile(file, part, loadedData);
                                            part++;
                                        }
                                        File.Delete(file);
                                        //Resend
                                        await SendUserLog(folderName);
                                        continue;
                                    }
                                    else if (folderName == LogFolder.LogError.ToString())
                                    {
                                        SendLogAwsModel sendLogModel = new SendLogAwsModel()
                                        {
                                            TypeLog = LogFolder.LogError.ToString(),
                                            FileContent = decryptStr,
                                            FileKey = $"{LogFolder.LogError}/{year}/{monthStr}/{dayStr}/{fileName}.txt",
                                        };
                                        // On failure the file is kept and the loop moves on.
                                        if (!await APIUtils.UploadStringAsStream(APIUrl.SEND_LOG_URL, sendLogModel, "json"))
                                        {
                                            continue;
                                        }
                                        File.Delete(file);
                                    }
                                    else if (folderName == LogFolder.LogProject.ToString())
                                    {
                                        SendLogAwsModel sendLogModel = new SendLogAwsModel()
                                        {
                                            TypeLog = LogFolder.LogProject.ToString(),
                                            FileContent = decryptStr,
                                            FileKey = $"{LogFolder.LogProject}/{year}/{monthStr}/{dayStr}/{fileName}.json",
                                        };
                                        if (await APIUtils.UploadStringAsStream(APIUrl.SEND_LOG_URL, sendLogModel, "json"))
                                        {
                                            File.Delete(file);
                                        }
                                    }
                                }


                                #endregion
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Sending project logs also sends the error folder afterwards, so one call with
                // LogProject covers both.
                if (folderName == LogFolder.LogProject.ToString())
                {
                    folderName = LogFolder.LogError.ToString();
                    await SendUserLog(folderName);
                }
                return true;
            }
            catch (Exception)
            {
                // Returns true on every path, including when an exception is caught, so the result
                // does not signal success.
                return true;
            }
        }

        /// <summary>
        /// Builds a new log model with start info and empty home, command and script containers, so
        /// later updates can add to these lists without null checks.
        /// </summary>
        private static UserLogModel SaveUserLogLogin(string groupName = "")
        {
            //save user login info
            string clientID; ;
            try
            {
                // The stored client ID is decrypted when possible; on FormatException or
                // OverflowException the raw value is used, and any other exception is passed to
                // the caller.
                clientID = MIVENOREncryption.DecryptString(AppSettingUtils.ClientID);
            }
            catch (Exception ex)
            {
                if (ex is FormatException || ex is OverflowException)
                {
                    clientID = AppSettingUtils.ClientID;
                }
                else
                {
                    throw;
                }
            }
            PCInfoModel pcInfo = ServiceProvider.GetService<IHardwareService>().GetPCInformation();
            // AppStartTime is a Windows file-time string, turned into local time in the same
            // format as the other log timestamps.
            DateTime appStartTime = DateTime.FromFileTimeUtc(long.Parse(AppSettingUtils.AppStartTime));

            UserLogModel userLog = new UserLogModel()
            {
                Start = new LogStartAppModel()
                {
                    AppStartTime = appStartTime.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss"),
                    UserID = AppSettingUtils.UserID,
                    ClientID = clientID,
                    VersionApp = AppSettingUtils.AppVersion,
                    TimeZone = pcInfo.TimeZone,
                    OSLanguage = pcInfo.OSLanguage,
                    Language = AppSettingUtils.Language,
                    GroupName = groupName,
                },
                Home = new List<LogHomeModel>(),
                Command = new List<LogCommandModel>(),
                Script = new LogScriptModel()
                {
                    CountScript = 0,
                    ScriptInfor = new List<ScriptInforModel>()
                },
                End = new LogEndAppModel(),
            };
            return userLog;
        }

        /// <summary>
        /// Fills the script summary from a "01_script" folder beside the last opened project. If
        /// there is no project path or no such folder, the model is returned unchanged.
        /// </summary>
        private static UserLogModel SaveUserLogScript(UserLogModel userLog)
        {
            //save script info
            if (userLog.Script != null && !string.IsNullOrEmpty(Path.GetDirectoryName(AppSettingUtils.LastProjectPath)))
            {
                string scriptFolder = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastProjectPath), "01_script");
                if (new DirectoryInfo(scriptFolder).Exists)
                {
                    if (!Directory.Exists(scriptFolder))
                    {
                        Directory.CreateDirectory(scriptFolder);
                    }
                    string allScriptPattern = "*.*";
                    // Every file in the folder and its subfolders counts as a script, whatever its
                    // extension.
                    string[] allScriptFilePaths = Directory.GetFiles(scriptFolder, allScriptPattern, SearchOption.AllDirectories);
                    userLog.Script.CountScript = allScriptFilePaths.Length;
                    foreach (string scriptFilePath in allScriptFilePaths)
                    {
                        string scriptName = Path.GetFileNameWithoutExtension(scriptFilePath);
                        int scriptRows = 0;
                        string[] allLines = File.ReadAllLines(scriptFilePath);
                        // Only non-blank lines are counted, e.g. a file with 10 lines of which 2
                        // are empty or whitespace gives 8.
                        foreach (string line in allLines)
                        {
                            if (!string.IsNullOrWhiteSpace(line))
                            {
                                scriptRows++;
                            }
                        }
                        ScriptInforModel script = new ScriptInforModel()
                        {
                            ScriptName = scriptName,
                            ScriptRowTotal = scriptRows,
                        };

                        userLog.Script.ScriptInfor?.Add(script);
                    }
                }
            }
            return userLog;
        }
        /// <summary>
        /// Encrypt string
        /// </summary>  
        /// <param name="plainText">string must be encrypted</param>  
        /// <param name="key">key use for encryption</param>  
        /// <param name="iv">vector use for encryption</param>  
        /// <returns>encrypted string</returns> 
        private static string EncryptString(string plainText, string key, string iv)
        {
            // Derive a 32-byte key from the key string
            byte[] keyBytes = new byte[32];
            // The key string is hashed with SHA-256, which yields exactly 32 bytes, so AES runs
            // with a 256-bit key; DecryptString must derive the key the same way.
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(key));
                Array.Copy(hash, keyBytes, Math.Min(hash.Length, keyBytes.Length));
            }

            // Take the first 16 bytes of the IV string
            byte[] iv1Bytes = Encoding.UTF8.GetBytes(iv).Take(16).ToArray();

            byte[] encrypted;
            byte[] encryptedData = Encoding.UTF8.GetBytes(plainText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = keyBytes;
                aesAlg.IV = iv1Bytes;

                // The default Aes mode and padding apply, and DecryptString relies on the same
                // defaults.
                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        csEncrypt.Write(encryptedData, 0, encryptedData.Length);
                        // FlushFinalBlock writes the last padded block; without it the ciphertext
                        // would be cut short and could not be decrypted.
                        csEncrypt.FlushFinalBlock();
                    }
                    encrypted = msEncrypt.ToArray();
                    // Base64 lets the ciphertext be stored with text writers and read back with
                    // File.ReadAllText.
                    return Convert.ToBase64String(encrypted);
                }
            }

        }

        /// <summary>
        /// Decrypt string
        /// </summary>  
        /// <param name="cipherText">string must be decrypted</param>  
        /// <param name="key">key use for decryption</param>  
        /// <param name="iv">vector use for decryption</param>  
        /// <returns>decrypted string</returns> 
        private static string DecryptString(string cipherText, string key, string iv)
        {
            // Derive a 32-byte key from the key string
            byte[] keyBytes = new byte[32];
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(key));
                Array.Copy(hash, keyBytes, Math.Min(hash.Length, keyBytes.Length));
            }

            // Take the first 16 bytes of the IV string
            byte[] iv1Bytes = Encoding.UTF8.GetBytes(iv).Take(16).ToArray();

            // This reverses EncryptString step by step: Base64 decode, then AES with the same
            // hashed key and IV bytes, read back as text.
            byte[] encryptedData = Convert.FromBase64String(cipherText);

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = keyBytes;
                aesAlg.IV = iv1Bytes;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(encryptedData))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // StreamReader decodes UTF-8 by default, which matches the UTF-8
                            // encoding used in EncryptString.
                            return srDecrypt.ReadToEnd();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// check file size
        /// </summary>   
        /// <param name="filePath">path of file</param>   
        /// <param name="groupName">group name</param>
        private void CheckFileSize(string filePath, string groupName)
        {
            // 5000 KB (5,120,000 bytes) starts a new part while writing, below the 5500 KB point
            // at which SendUserLog splits a file.
            if (GetFileSize(filePath) > 5000) //aws file size >5.5MB => Error: Please reduce your request rate.
            {

                string fileName = Path.GetFileNameWithoutExtension(filePath);
                int partFile = 1;
                // Names follow "user_action_partN_stamp". The last segment (stored in projectName)
                // is the timestamp, passed as timeOpenProject so the new part keeps the same
                // stamp, e.g. part1 leads to part2.
                string[] data = fileName.Split('_');
                string projectName = data.Last();
                if (data.Length > 2)
                {
                    string partPreStr = data[data.Length - 2];
                    string pattern = @"part(\d+)";
                    Match match = Regex.Match(partPreStr, pattern);
                    if (match.Success)
                    {
                        partFile = int.Parse(match.Groups[1].Value) + 1;
                    }
                }
                CreateUserLogFile(groupName, partFile, projectName);
            }
        }

        /// <summary>
        /// Split file log because it is large
        /// </summary>
        /// <param name="filePath">path of folder</param>
        /// <param name="partFile">total part</param>
        /// <param name="userLog">content of file log</param>
        private void SplitLargeFile(string filePath, int partFile, UserLogModel userLog)
        {
            // The "partN" segment is put before the last segment, e.g. "U1_Proj_part1_<stamp>"
            // with partFile 2 becomes "U1_Proj_part1_part2_<stamp>.txt".
            List<string> splitFileName = new List<string>(Path.GetFileNameWithoutExtension(filePath).Split('_'));
            string fileNamePart = "part" + partFile.ToString();
            splitFileName.Insert(splitFileName.Count - 1, fileNamePart);
            string fileName = string.Join("_", splitFileName) + ".txt";

            // This creates the part file with fresh start data and also moves the shared
            // current-file pointer to it; the file is then read back and filled in below.
            CreateUserLogFile("", partFile, "", fileName);

            string folderPath = Path.Combine(Application.StartupPath, FOLDER_SAVE_LOG, LogFolder.LogProject.ToString());
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            string newFilePath = Path.Combine(folderPath, fileName);
            string dataLoaded = File.ReadAllText(newFilePath);
            string decryptStr = DecryptString(dataLoaded, _key, _iv);

            UserLogModel? newUserLog = System.Text.Json.JsonSerializer.Deserialize<UserLogModel>(decryptStr);
            if (newUserLog != null && userLog != null)
            {
                // Each part repeats the original start, home and script data, so it can be read on
                // its own.
                newUserLog.Start = userLog.Start;
                newUserLog.Home = userLog.Home;
                newUserLog.Script = userLog.Script;
                if (userLog?.Command?.Count > 0)
                {
                    // Moves at most 150 commands from the front of the original list, in order.
                    // Because items are removed from userLog, the caller's loop ends once the list
                    // is empty.
                    int total = userLog.Command.Count > 150 ? 150 : userLog.Command.Count;
                    for (int index = 0; index < total; index++)
                    {
                        newUserLog?.Command?.Add(userLog.Command[0]);
                        userLog.Command.RemoveAt(0);
                    }
                    // The end info goes only into the part that takes the last commands.
                    if (userLog.Command.Count == 0)
                    {
                        newUserLog.End = userLog.End;
                    }
                }
                string encryptStr = EncryptString(System.Text.Json.JsonSerializer.Serialize(newUserLog), _key, _iv);
                using (StreamWriter file = File.CreateText(newFilePath))
                {
                    file.Write(encryptStr);
                }
            }
        }

        /// <summary>
        /// get size of file log in KB
        /// </summary>
        /// <param name="filePath">path of file</param>
        /// <returns>file size in KB</returns>
        private static double GetFileSize(string filePath)
        {
            System.IO.FileInfo info = new System.IO.FileInfo(filePath);
            // Bytes divided by 1024 give kilobytes as a double, the unit of the size limits above.
            return info.Length / 1024.0;
        }

        /// <summary>
        /// Check connection network
        /// </summary>  
        /// <returns>true if it is available</returns>
        private static bool IsInternetAvailable()
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // A single ping to a public host; any exception, such as no network adapter or
                    // failed name lookup, counts as offline.
                    PingReply reply = ping.Send("www.google.com");
                    return reply.Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// check whether GarbeRa is running
        /// </summary>
        private static bool IsAppRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();
            // The list includes the current process, so the result is true only when this is the
            // sole instance; with two instances running, neither uploads.
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            return processes.Length <= 1;
        }

    }
}
