/*
 * Logs a user in against the authentication API and keeps the resulting session in
 * AppSettingUtils. Both login methods build a LoginPostModel from machine data (hardware details,
 * fixed drives, public IP, group name), write a LOGIN entry to the user log, post the model, and
 * store the reply's fields encrypted. Afterwards they fetch the version list, the read-message
 * list and the ranking, attach them to the reply and return it. IsLogged reads back the ClientID
 * and FromScreen values written here.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using log4net;
using GarbeRa.Services.Models.API.LicenseManagement;
using GarbeRa.Services.Exceptions;
using System.IO;

namespace GarbeRa.Services.Impl
{
    /// <summary>
    /// Reached through Instance; the private constructor keeps callers from creating further
    /// instances.
    /// </summary>
    public class AuthencationServices : IAuthencationService, IBaseService
    {
        private static AuthencationServices _instance;

        private AuthencationServices()
        {
        }
        /// <summary>
        /// Lazily creates the instance on the first read, and every later read returns that same
        /// object.
        /// </summary>
        public static AuthencationServices Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AuthencationServices();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Logs in again without credentials, posting the UserID and client ID already stored.
        /// Unlike first-time login it never sets UserID, and any API exception propagates
        /// unchanged. Because the status flags are only written after the API call succeeds, a
        /// failure leaves their previously stored values in place.
        /// </summary>
        public async Task<LoginResModel> CheckAuthencationSecondTimeLogin(string versionApp)
        {
            try
            {
                var loginPostModel = await GetLoginInfo(versionApp);
                //Write login log
                var handleLogService = ServiceProvider.GetService<IHandleLogService>();
                AppSettingUtils.AppVersion = versionApp;
                AppSettingUtils.AppEndTime = string.Empty;
                // The log service may be unregistered; the null-conditional call then skips the
                // log entry without error.
                handleLogService?.WriteUserLogFile(LogActionType.LOGIN.ToString(), new LogCommandModel(), loginPostModel.GroupName);

                var loginRes = await APIUtils.Call<LoginResModel>(APIUrl.AUTHENCATION_URL, loginPostModel, Utils.HttpMethod.POST);
                // loginRes is dereferenced here without a null check, so a null reply ends the
                // method with an exception before any token or flag is stored.
                AppSettingUtils.ClientID = MIVENOREncryption.EncryptToString(loginRes.ClientID.ToString());

                // Despite its name this variable holds the expiration date text, or an empty
                // string when the reply has no date, and it is what ends up in
                // AppSettingUtils.ExpirationDate.
                string encryptedAccessToken = loginRes?.ExpirationDate?.ToString() ?? string.Empty;
                string encryptedIsUseChart = string.Empty;
                string encryptedIsUseAI = string.Empty;
                string encryptedIsAdmin = string.Empty;
                // With an access token, each value is encrypted twice: first by
                // EncryptDataWithToken keyed on that token, then by EncryptToString. For example,
                // IsUseChart becomes its ToString text, then token-encrypted, then
                // string-encrypted. Without a token only the expiration text is encrypted once,
                // and the three feature flags stay empty strings.
                if (!string.IsNullOrEmpty(loginRes?.AccessToken))
                {
                    encryptedAccessToken = MIVENOREncryption.EncryptDataWithToken(encryptedAccessToken, loginRes.AccessToken);
                    encryptedAccessToken = MIVENOREncryption.EncryptToString(encryptedAccessToken);

                    // The "false" fallback applies when loginRes is null; otherwise the flag's own
                    // ToString text is what gets encrypted.
                    encryptedIsUseChart = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsUseChart.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsUseChart = MIVENOREncryption.EncryptToString(encryptedIsUseChart);

                    encryptedIsUseAI = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsUseAI.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsUseAI = MIVENOREncryption.EncryptToString(encryptedIsUseAI);

                    encryptedIsAdmin = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsAdmin.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsAdmin = MIVENOREncryption.EncryptToString(encryptedIsAdmin);
                }
                else
                {
                    encryptedAccessToken = MIVENOREncryption.EncryptToString(encryptedAccessToken);
                }
                

                string encryptedSyncTime = string.Empty;
                // SyncTime is stored only when both syncTime and the access token are present;
                // otherwise the empty string overwrites any earlier stored value.
                if (!string.IsNullOrEmpty(loginRes?.syncTime))
                {
                    if (!string.IsNullOrEmpty(loginRes?.AccessToken))
                    {
                        encryptedSyncTime = MIVENOREncryption.EncryptDataWithToken(loginRes.syncTime, loginRes.AccessToken);
                        encryptedSyncTime = MIVENOREncryption.EncryptToString(encryptedSyncTime);
                    }
                }

                // A successful login resets all four status flags to their encrypted "False"
                // markers, clearing anything a failed first-time login stored. Tokens are
                // encrypted once, or stored as empty when missing.
                AppSettingUtils.ExpirationDate = encryptedAccessToken;
                AppSettingUtils.IsUserDisable = MIVENOREncryption.EncryptToString("FalseIsUserDisable");
                AppSettingUtils.IsLicenseDisaled = MIVENOREncryption.EncryptToString("FalseIsLicenseDisaled");
                AppSettingUtils.IsLicenseValid = MIVENOREncryption.EncryptToString("FalseIsLicenseValid");
                AppSettingUtils.IsTerminalIdNotExistOrCancel = MIVENOREncryption.EncryptToString("FalseIsTerminalIdNotExistOrCancel");
                AppSettingUtils.AccessToken = !string.IsNullOrEmpty(loginRes?.AccessToken) ? MIVENOREncryption.EncryptToString(loginRes.AccessToken) : string.Empty;
                AppSettingUtils.RefreshToken = !string.IsNullOrEmpty(loginRes?.RefreshToken) ? MIVENOREncryption.EncryptToString(loginRes.RefreshToken) : string.Empty;
                AppSettingUtils.SyncTime = encryptedSyncTime;
                AppSettingUtils.IsUseChart = encryptedIsUseChart;
                AppSettingUtils.IsUseAI = encryptedIsUseAI;
                AppSettingUtils.IsAdmin = encryptedIsAdmin;

                // These lookups run only after the session values are stored, so if one throws,
                // the tokens and flags already written stay in place while the exception
                // propagates.
                var listVersion = await GetListVersion();

                var listUserInfoReadMessage = await GetListUserInfoReadMessage();
                loginRes.VersionList = listVersion;
                loginRes.UserInfoReadMessageList = listUserInfoReadMessage;
                // Save login session
                if (!string.IsNullOrEmpty(AppSettingUtils.ClientID))
                {
                    AppSettingUtils.FromScreen = false;
                }
                AppSettingUtils.AppEndTime = string.Empty;

                // Save to ranking data
                var loginToken = loginRes; // Save the current loginRes before reassigning
                
                var userRanking = await GetRankingUser();
                loginToken.UserRanking = userRanking;

                // Cleanup the old reference
                loginToken = null;

                return loginRes;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as CheckAuthencationSecondTimeLogin, plus two differences: the user argument
        /// is stored as UserID after success, and a ServiceException records license state before
        /// rethrowing. GetLoginInfo reads AppSettingUtils.UserID, so the posted model carries
        /// whatever UserID was stored before this call.
        /// </summary>
        public async Task<LoginResModel> CheckAuthencationFirstTimeLogin(string user, string password, string versionApp)
        {
            try
            {
                
                var loginPostModel = await GetLoginInfo(versionApp);

                //Write login log
                var handleLogService = ServiceProvider.GetService<IHandleLogService>();
                AppSettingUtils.AppVersion = versionApp;
                AppSettingUtils.AppEndTime = string.Empty;
                handleLogService?.WriteUserLogFile(LogActionType.LOGIN.ToString(), new LogCommandModel(), loginPostModel.GroupName);

                var loginRes = await APIUtils.Call<LoginResModel>(APIUrl.AUTHENCATION_URL, loginPostModel, Utils.HttpMethod.POST);


                AppSettingUtils.ClientID = MIVENOREncryption.EncryptToString(loginRes.ClientID.ToString());
                
                string encryptedAccessToken = loginRes?.ExpirationDate?.ToString() ?? string.Empty;
                string encryptedIsUseChart = string.Empty;
                string encryptedIsUseAI = string.Empty;
                string encryptedIsAdmin = string.Empty;
                if (!string.IsNullOrEmpty(loginRes?.AccessToken))
                {
                    encryptedAccessToken = MIVENOREncryption.EncryptDataWithToken(encryptedAccessToken, loginRes.AccessToken);
                    encryptedAccessToken = MIVENOREncryption.EncryptToString(encryptedAccessToken);
                    encryptedIsUseChart = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsUseChart.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsUseChart = MIVENOREncryption.EncryptToString(encryptedIsUseChart);

                    encryptedIsUseAI = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsUseAI.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsUseAI = MIVENOREncryption.EncryptToString(encryptedIsUseAI);

                    encryptedIsAdmin = MIVENOREncryption.EncryptDataWithToken(loginRes?.IsAdmin.ToString() ?? "false", loginRes?.AccessToken);
                    encryptedIsAdmin = MIVENOREncryption.EncryptToString(encryptedIsAdmin);
                }
                else
                {
                    encryptedAccessToken = MIVENOREncryption.EncryptToString(encryptedAccessToken);
                    
                }
                

                string encryptedSyncTime = string.Empty;
                if (!string.IsNullOrEmpty(loginRes?.syncTime))
                {
                    if (!string.IsNullOrEmpty(loginRes?.AccessToken))
                    {
                        encryptedSyncTime = MIVENOREncryption.EncryptDataWithToken(loginRes.syncTime, loginRes.AccessToken);
                        encryptedSyncTime = MIVENOREncryption.EncryptToString(encryptedSyncTime);
                    }
                }



                AppSettingUtils.ExpirationDate = encryptedAccessToken;
                AppSettingUtils.IsUserDisable = MIVENOREncryption.EncryptToString("FalseIsUserDisable");
                AppSettingUtils.IsLicenseDisaled = MIVENOREncryption.EncryptToString("FalseIsLicenseDisaled");
                AppSettingUtils.IsLicenseValid = MIVENOREncryption.EncryptToString("FalseIsLicenseValid");
                AppSettingUtils.IsTerminalIdNotExistOrCancel = MIVENOREncryption.EncryptToString("FalseIsTerminalIdNotExistOrCancel");
                AppSettingUtils.AccessToken = !string.IsNullOrEmpty(loginRes?.AccessToken) ? MIVENOREncryption.EncryptToString(loginRes.AccessToken) : string.Empty;
                AppSettingUtils.RefreshToken = !string.IsNullOrEmpty(loginRes?.RefreshToken) ? MIVENOREncryption.EncryptToString(loginRes.RefreshToken) : string.Empty;
                AppSettingUtils.SyncTime = encryptedSyncTime;

                AppSettingUtils.IsUseChart = encryptedIsUseChart;
                AppSettingUtils.IsUseAI = encryptedIsUseAI;
                AppSettingUtils.IsAdmin = encryptedIsAdmin;

                var listVersion = await GetListVersion();

                // This runs before UserID is updated below, so it queries with the previously
                // stored UserID; GetRankingUser further down already sees the new one.
                var listUserInfoReadMessage = await GetListUserInfoReadMessage();
                loginRes.VersionList = listVersion;
                loginRes.UserInfoReadMessageList = listUserInfoReadMessage;
                // Save login session
                if (!string.IsNullOrEmpty(AppSettingUtils.ClientID))
                {
                    AppSettingUtils.FromScreen = false;
                    // UserID is written only after a successful reply, so a failed login leaves
                    // the previous user in settings.
                    AppSettingUtils.UserID = user;
                }

                
                AppSettingUtils.AppEndTime = string.Empty;

                var userRanking = await GetRankingUser();
                loginRes.UserRanking = userRanking;

                return loginRes;
            }
            catch (ServiceException ex)
            {
                if (!string.IsNullOrEmpty(ex.MessageError))
                {
                    if (!string.IsNullOrEmpty(ex.EndDate.ToString()))
                        if (!string.IsNullOrEmpty(ex.StartDate.ToString()))
                        {
                            AppSettingUtils.ExpirationDate = MIVENOREncryption.EncryptToString(ex.EndDate.ToString());
                            AppSettingUtils.StartDate = MIVENOREncryption.EncryptToString(ex.StartDate.ToString());
                        }
                    // Each flag is stored as its ToString text followed by a marker name, for
                    // example true giving "TrueIsUserDisable" before encryption. "False" maps to
                    // the same marker that a successful login writes.
                    AppSettingUtils.IsUserDisable = ex.IsUserDisaled.ToString() == "False" ? MIVENOREncryption.EncryptToString("FalseIsUserDisable") : MIVENOREncryption.EncryptToString($"{ex.IsUserDisaled}IsUserDisable");
                    AppSettingUtils.IsLicenseDisaled = ex.IsLicenseDisaled.ToString() == "False" ? MIVENOREncryption.EncryptToString("FalseIsLicenseDisaled") : MIVENOREncryption.EncryptToString($"{ex.IsLicenseDisaled}IsLicenseDisaled");
                    AppSettingUtils.IsLicenseValid = ex.IsLicenseValid.ToString() == "False" ? MIVENOREncryption.EncryptToString("FalseIsLicenseValid") : MIVENOREncryption.EncryptToString($"{ex.IsLicenseValid}IsLicenseValid");
                    AppSettingUtils.IsTerminalIdNotExistOrCancel = ex.IsTerminalIdNotExistOrCancel.ToString() == "False" ? MIVENOREncryption.EncryptToString("FalseIsTerminalIdNotExistOrCancel") : MIVENOREncryption.EncryptToString($"{ex.IsTerminalIdNotExistOrCancel}IsLicenseValid");
                    throw new ServiceException(ex.MessageError);
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Any failure, whether network or deserialization, yields false, so callers cannot tell an
        /// error apart from a refusal.
        /// </summary>
        public async Task<bool> IsNovaAllowed()
        {
            try
            {
                return await APIUtils.Call<bool>(APIUrl.CHECK_ALLOWED_NOVA_URL, string.Empty, Utils.HttpMethod.GET);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Logged in means a stored, non-empty ClientID with FromScreen false. GetLoginInfo posts
        /// FromScreen = true in the request but never changes this stored setting.
        /// </summary>
        public bool IsLogged()
        {
            if (string.IsNullOrEmpty(AppSettingUtils.ClientID))
            {
                return false;
            }
            if (AppSettingUtils.FromScreen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deserialization target for the IP service reply. The lowercase property name matches the
        /// JSON key, which System.Text.Json compares case-sensitively by default.
        /// </summary>
        private class IPData
        {
            public string ip { get; set; }
        }

        /// <summary>
        /// Gathers the client ID, public IP, drives, group info and PC details, in that order.
        /// GetUserInfo also updates AppSettingUtils.UserName as a side effect. A failed IP or group
        /// lookup yields empty strings rather than an exception, but hardwareService is used
        /// without a null check.
        /// </summary>
        public async Task<LoginPostModel> GetLoginInfo(string versionApp)
        {
            string clientID = GetClientID();
            var IpInfo = await GetIpInfo();
            var harddiskDrives = GetHarddiskInfo();
            var userInfo = await GetUserInfo();
            var ipaddress = IpInfo;
            var hardwareService = ServiceProvider.GetService<IHardwareService>();
            var pcInfo = hardwareService.GetPCInformation();
            return new LoginPostModel
            {
                UserID = AppSettingUtils.UserID,
                ClientInfo = new Dictionary<string, string>
                {
                    { "win32_computersystem_name", Environment.MachineName },
                    { "win32_operatingsystem_caption", Environment.OSVersion.ToString() }
                },
                ClientID = clientID ?? string.Empty,
                FromScreen = true,
                VersionApp = versionApp,
                OSversion = pcInfo.OSversion,
                PCName = pcInfo.PCName,
                Memory = pcInfo.Memory,
                CPU = pcInfo.CPU,
                MacAddressPC = pcInfo.MacAddress,
                OSLanguage = pcInfo.OSLanguage,
                TimeZone = pcInfo.TimeZone,
                Language = AppSettingUtils.Language,
                HarddiskInfo = string.Join(",", harddiskDrives),
                GroupName = userInfo?.GroupName ?? string.Empty,
                IpAddress = ipaddress
            };
        }

        /// <summary>
        /// Returns null on any failure. That includes a null reply, because reading Username then
        /// throws inside the try. UserName is updated only on success.
        /// </summary>
        private async Task<UserGroupInfo> GetUserInfo()
        {
            try
            {
                // Every filter is empty except LoginId, with the page fixed at 1, so the lookup is
                // keyed only by the stored UserID.
                var reqModel = new UserSearchModel
                {
                    LoginId = AppSettingUtils.UserID,
                    CountryId = string.Empty,
                    Email = string.Empty,
                    GroupId = string.Empty,
                    IsInvalid = false,
                    LicenseId = string.Empty,
                    Locale = string.Empty,
                    PageIndex = 1,
                    RoleId = 0,
                    Username = string.Empty
                };

                UserGroupInfo userInfo = await APIUtils.Get<UserGroupInfo>(APIUrl.GET_GROUP_NAME_INFO_LOG_URL_V2, reqModel, "<API_KEY>");
                AppSettingUtils.UserName = userInfo.Username ?? string.Empty;

                return userInfo;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks a public JSON service for this machine's external IP with a short-lived HttpClient
        /// that is disposed after the call. Any failure returns an empty string.
        /// </summary>
        private async Task<string> GetIpInfo()
        {
            string ipaddress = string.Empty;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    string response = await httpClient.GetStringAsync("https://api.ipify.org?format=json");
                    ipaddress = JsonSerializer.Deserialize<IPData>(response).ip;
                }
            }
            catch
            {
                // ignored
            }

            return ipaddress;
        }

        /// <summary>
        /// Lists fixed drives as name, size and "GB". For example, 500107862016 bytes gives
        /// 465.7617…, cut to its first five characters "465.7", so the entry is "C: 465.7 GB". If a
        /// drive's size text is shorter than five characters, or its size cannot be read, the
        /// exception stops the loop and the drives collected so far are returned.
        /// </summary>
        private List<string> GetHarddiskInfo()
        {
            DriveInfo[] allDrives = DriveInfo.GetDrives();
            List<string> name = new List<string>();
            try
            {
                foreach (DriveInfo d in allDrives)
                {
                    if (d.DriveType == DriveType.Fixed)
                    {
                        name.Add(d.Name.Replace("\\", "") + " " + BytesToGB(d.TotalSize).ToString().Substring(0, 5) + " GB");
                    }
                }
            }
            catch 
            {
                // ignored
            }
            return name;
        }

        /// <summary>
        /// Decrypts the stored ClientID. A value that is not in encrypted form (FormatException or
        /// OverflowException) is returned as stored, and other exceptions propagate.
        /// </summary>
        private string GetClientID()
        {
            try
            {
                return MIVENOREncryption.DecryptString(AppSettingUtils.ClientID);
            }
            catch(FormatException)
            {
                return AppSettingUtils.ClientID;
            }
            catch (OverflowException)
            {
                return AppSettingUtils.ClientID;
            }
        }

        /// <summary>
        /// Reads today's ranking file from the bucket, named after the local date as year,
        /// zero-padded month and zero-padded day; for example, month 3 and day 5 become "03" and
        /// "05". When the file yields null, a ranking is built from the user-info lookup, with
        /// empty strings if that lookup also fails.
        /// </summary>
        public async Task<RankingModel> GetRankingUser()
        {
            try
            {
                var rankingService = ServiceProvider.GetService<IRankingService>();
                string fileName = $"{DateTime.Now.Year}{DateTime.Now.Month:00}{DateTime.Now.Day:00}";
                var userRanking = await rankingService.GetRankingFromS3(APIUrl.BUCKET_NAME, $"Ranking/Ranking_{fileName}.csv");

                if (userRanking == null)
                {
                    var ranking = await GetUserInfo();
                    userRanking = new RankingModel
                    {
                        UserId = ranking?.LoginId ?? string.Empty,
                        GroupName = ranking?.GroupName ?? string.Empty,
                        NickName = ranking?.Nickname ?? string.Empty,
                        Region = ranking?.CountryId ?? string.Empty
                    };
                }

                return userRanking;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// The divisor is 1024³, so sizes are binary gigabytes.
        /// </summary>
        private static double BytesToGB(long bytes)
        {
            return bytes / 1073741824.0;
        }

        /// <summary>
        /// Has no error handling, so a failed request propagates into the login method that called
        /// it.
        /// </summary>
        public async  Task<List<VersionListModel>> GetListVersion()
        {
           var responseList = await APIUtils.Get<List<VersionListModel>>(APIUrl.VERSION_LIST_URL_V2);
           return responseList;
        }

        public async Task<List<UserInfoReadMessageListModel>> GetListUserInfoReadMessage()
        {
            try
            {
                var decryptData = MIVENOREncryption.DecryptString(AppSettingUtils.ClientID);
            }
            catch (FormatException)
            {
                var clientID = AppSettingUtils.ClientID;
            }
            catch (OverflowException)
            {
                var clientID = AppSettingUtils.ClientID;
            }
                
            // Requests only messages with ReadStatus "Read" for the stored UserID.
            RUserInfoReadMessageListModelExcuRes reqData = new RUserInfoReadMessageListModelExcuRes();
            reqData.UserId = AppSettingUtils.UserID;
            reqData.ReadStatus = "Read";
            var responseList = await APIUtils.Get<List<UserInfoReadMessageListModel>>(APIUrl.USERINFO_READ_MESSAGE_LIST_URL_V2, reqData);
            return responseList;
        }

    }
}
