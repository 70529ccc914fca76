/*
 * Sends requests to two back ends and turns their replies into typed results or exceptions: a
 * helper executable fed JSON through files, and an HTTP service reached through one shared
 * HttpClient. CallApiCpp writes the serialized model to a request file, starts the helper with the
 * file stem on its command line, waits for it to exit and reads a response file; a cancellation
 * token can kill the helper first. CheckUseProxy or AuthenProxy build _httpClient from the current
 * user's Windows proxy settings. Get, GetList, Call and UploadStringAsStream then send through
 * that client; only Get creates it when it is still null. Get and Call attach a decrypted bearer
 * token and, on a 401, refresh both stored tokens once and repeat the request.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using System.Windows.Forms;
using Microsoft.Win32;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Impl;
using GarbeRa.Services.Models.API;

#pragma warning disable SYSLIB0014

namespace GarbeRa.Services.Utils;

public class APIUtils
{
    /// <summary>
    /// Folder beside the executable where request and response files are exchanged with the helper.
    /// CallApiCpp creates it on first use if it is missing.
    /// </summary>
    private static readonly string proccessFolder = AppDomain.CurrentDomain.BaseDirectory + "MIVENOR_PROCCESS_FILE";
    /// <summary>
    /// The current process id is the first part of every exchange file name, so two running
    /// instances of the app write to different files.
    /// </summary>
    private static readonly string proccessID = Process.GetCurrentProcess().Id.ToString();

    [DllImport("GarbeRa.Core.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr execute_command(string json, Constants.COMMAND_TYPE_CPP type, string user_id);

    [DllImport("GarbeRa.Core.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr execute_api(string json, Constants.COMMAND_TYPE_CPP type, string user_id);

    [DllImport("GarbeRa.Core.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr parse_command(string json, Constants.COMMAND_TYPE_CPP type, string user_id);

    /// <summary>
    /// The JSON reply is returned as T. An absent or empty reply throws ServiceException
    /// "Common.Exception". A reply containing "status_code" is read as an error and thrown. For T =
    /// string the raw text comes back unparsed. Cancellation, whether it arrives before or during
    /// the helper run, ends in a plain Exception "stop api cpp".
    /// </summary>
    public static async Task<T?> CallApiCpp<T>(
        object model,
        CppMethod cppMethod,
        Constants.COMMAND_TYPE_CPP type)
    {
        string? result = null;
        // Each call takes its own entry from the token manager. Its key is appended to the file
        // stem, so concurrent calls in one process get separate file pairs and can be cancelled
        // one by one.
        var TokenManager = MIVENORCancellationToken.GetInstance();
        ResToken resToken = TokenManager.Add();
        // tcs becomes canceled when the token fires. The registration is disposed when the using
        // block ends, so a late cancellation no longer touches this call.
        var tcs = new TaskCompletionSource<bool>();
        using (var registration = resToken.value.Token.Register(() => tcs.TrySetCanceled()))
        {
            // Declared outside the worker so the cancel branch and the finally block can kill the
            // process the worker started. It stays null if cancellation comes before Start.
            Process? cppProcess = null;
            try
            {
                // Runs on the thread pool because WaitForExit blocks until the helper ends.
                Task apiTask = Task.Run(() =>
                {
                    string Json = JsonSerializer.Serialize(model);
                    if (!Directory.Exists(proccessFolder))
                    {
                        Directory.CreateDirectory(proccessFolder);
                    }
                    // With process id 4120, the stem is "4120_" followed by the text of
                    // AppStartTime. The request file then is data_req_ + stem + key + ".mivenor",
                    // and the response file uses data_res_ with the same stem.
                    var filename = proccessID + "_" + AppSettingUtils.AppStartTime;
                    var requestFilePath = Path.Combine(proccessFolder, "data_req_" + filename + resToken.key + ".mivenor");
                    var responseFilePath = Path.Combine(proccessFolder, "data_res_" + filename + resToken.key + ".mivenor");

                    // The JSON must be on disk before the helper starts, because the helper
                    // receives only the stem and not the data.
                    File.WriteAllText(requestFilePath, Json);

                    // Prepare and start the helper process
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarbeRa.App.exe"),
                        Arguments = $"{type} {AppSettingUtils.UserID} {cppMethod} {filename + resToken.key}",
                        RedirectStandardOutput = false,
                        RedirectStandardError = false,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                    // Arguments are passed in this order: command type, user id, method, stem plus
                    // key. No output is redirected, so the reply comes back only through the
                    // response file.
                    cppProcess = new Process { StartInfo = startInfo };
                    cppProcess.Start();

                    // Wait for the helper process to complete (it can be killed early by cancellation)
                    cppProcess.WaitForExit();

                    // Read the result file
                    if (File.Exists(responseFilePath))
                    {
                        // If the helper exits without writing a response file, result stays null.
                        // The empty check after the using block then throws "Common.Exception".
                        try
                        {
                            result = File.ReadAllText(responseFilePath);
                        }
                        catch (OutOfMemoryException)
                        {
                            // Thrown inside the worker, so it reaches the caller through the later
                            // await of apiTask.
                            throw new ServiceException(new MIVENORResError() { Detail = "Data_out_of_memory" });
                        }
                    }

                    // Clean up temp files
                    try
                    {
                        // Both files are deleted after every run, successful or not. Delete errors
                        // are swallowed so that a locked file does not hide a result that was
                        // already read.
                        if (File.Exists(requestFilePath))
                            File.Delete(requestFilePath);
                        if (File.Exists(responseFilePath))
                            File.Delete(responseFilePath);
                    }
                    catch
                    {
                        // Ignore cleanup errors
                    }
                });

                // WhenAny itself does not throw. An exception from the worker only surfaces when
                // apiTask is awaited in the else branch.
                Task completedTask = await Task.WhenAny(apiTask, tcs.Task);

                if (completedTask == tcs.Task)
                {
                    // cancellation happened first
                    try
                    {
                        // Only a helper that is still running is killed and waited for. The token
                        // entry is cleared only in that case. After the kill, the worker's
                        // WaitForExit returns and it still tries to delete the files.
                        if (cppProcess != null && !cppProcess.HasExited)
                        {
                            cppProcess.Kill();
                            cppProcess.WaitForExit();
                            TokenManager.Clear(resToken.key);
                        }
                    }
                    catch
                    {
                    }

                    // Caught by the handler just below, which replaces it with a plain Exception.
                    throw new OperationCanceledException("The operation was canceled.");
                }
                else
                {
                    // normal completion
                    await apiTask; // will rethrow any exceptions
                }
            }
            catch (OperationCanceledException)
            {
                // Hides the progress text by posting false under "IsShowTextProgress". It then
                // throws a plain Exception with message "stop api cpp", so callers never see
                // OperationCanceledException from this method.
                var eventBusService = ServiceProvider.GetService<IEventBusService>();
                eventBusService.PostEvent(false, "IsShowTextProgress");
                throw new Exception("stop api cpp");
            }
            finally
            {
                // Runs on every exit path and kills a helper that is still alive. On normal
                // completion the helper has already exited, so nothing happens here.
                try
                {
                    if (cppProcess != null && !cppProcess.HasExited)
                    {
                        cppProcess.Kill();
                        cppProcess.WaitForExit();
                        TokenManager.Clear(resToken.key);
                    }
                }
                catch
                {
                    // Ignore kill/wait errors
                }
            }
        }

        // Reached only after the worker completed. result is null when no response file existed
        // and empty when the file was empty.
        if (string.IsNullOrEmpty(result))
        {
            var eventBusService = ServiceProvider.GetService<IEventBusService>();
            eventBusService.PostEvent(false, "IsShowTextProgress");
            throw new ServiceException(new MIVENORResError()
            { Detail = "Common.Exception" });
        }

        // Any reply that contains the text status_code anywhere is taken as an error body, even if
        // it would also parse as T.
        if (result.Contains("status_code"))
        {
            var eventBusService = ServiceProvider.GetService<IEventBusService>();
            eventBusService?.PostEvent(false, "IsShowTextProgress");
            MIVENORResError? error = JsonSerializer.Deserialize<MIVENORResError>(result);
            // When the error asks for it, the error log folder is uploaded in the background.
            // Failures are discarded, and the upload does not delay the throw that follows.
            if (error != null && error.IsNeedSendFileToAWS)
            {
                IHandleLogService _handleLogService = ServiceProvider.GetService<IHandleLogService>();
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await _handleLogService.SendUserLog(LogFolder.LogError.ToString());
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            // This detail is turned into a plain Exception "stop command cpp" rather than a
            // ServiceException.
            if (error?.Detail == "Empty Record")
            {
                throw new Exception("stop command cpp");
            }
            // This one detail value is thrown as a different detail code. All other details are
            // passed through in the ServiceException unchanged.
            if (error?.Detail == "060025-0016")
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "020020-230"
                });
            }
            throw new ServiceException(error);
        }

        // Non-string T is deserialized from the reply. Text that does not fit T throws
        // JsonException to the caller.
        if (typeof(T) != typeof(string))
        {
            return JsonSerializer.Deserialize<T>(result);
        }

        // Nếu T là string, không cần parse, trả về trực tiếp
        return (T)Convert.ChangeType(result, typeof(T));
    }

    /// <summary>
    /// The three wrappers differ only in the CppMethod they pass, which becomes the third argument
    /// on the helper's command line.
    /// </summary>
    public static async Task<T?> ParseCommand<T>(object model, Constants.COMMAND_TYPE_CPP type) =>
        await CallApiCpp<T?>(model, CppMethod.PARSE_CMD, type);

    public static async Task<T?> ExecuteCommand<T>(object model, Constants.COMMAND_TYPE_CPP type) =>
        await CallApiCpp<T?>(model, CppMethod.EXECUTE_CMD, type);

    public static async Task<T?> ExecuteApi<T>(object model, Constants.COMMAND_TYPE_CPP type) =>
        await CallApiCpp<T?>(model, CppMethod.DEFAULT, type);

    /// <summary>
    /// The single client shared by every HTTP method here. CheckUseProxy and AuthenProxy replace it
    /// whole, so requests made afterwards use the new proxy settings.
    /// </summary>
    private static HttpClient? _httpClient = null;

    /// <summary>
    /// Set for the request repeated after a token refresh, so that request does not refresh again.
    /// </summary>
    private static readonly AsyncLocal<bool> _isRetryAfterRefresh = new AsyncLocal<bool>();

    /// <summary>
    /// Returns true only when the probe request answers 200 OK. If the proxy is disabled or the key
    /// is missing, it returns false and leaves _httpClient unchanged. Otherwise the new client is
    /// installed before probing, so it stays in place even when false is returned. A 407 failure
    /// and other non-OK answers return false. Exceptions other than HttpRequestException propagate.
    /// </summary>
    public static async Task<bool> AuthenProxy(string Username, string Password)
    {
        string connectionKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        using (var key = Registry.CurrentUser.OpenSubKey(connectionKey))
        {
            if (key != null)
            {
                if (Convert.ToInt32(key.GetValue("ProxyEnable")) == 1)
                {
                    string? proxyAddress = key.GetValue("ProxyServer")?.ToString();
                    // ProxyServer holds either one address or a list such as
                    // "http=a:80;https=b:443". The http entry is preferred, then the https entry;
                    // if neither exists, the whole string is used. For that example the result is
                    // "a:80".
                    string connectProxyHttpOrHitmes = GetProxyForSchemeHttpOrHttps(proxyAddress);
                    if (connectProxyHttpOrHitmes == string.Empty)
                    {
                        connectProxyHttpOrHitmes = proxyAddress;
                    }
                    WebProxy proxyWithCredentials = new WebProxy(connectProxyHttpOrHitmes)
                    {
                        Credentials = new NetworkCredential(Username, Password)
                    };

                    HttpClient httpClient = new HttpClient(new HttpClientHandler
                    {
                        Proxy = proxyWithCredentials,
                        UseProxy = true
                    });

                    // With a seven-day timeout long requests are in effect never timed out. The
                    // cancellation tokens given to Get and Call are what stop them.
                    httpClient.Timeout = TimeSpan.FromDays(7);

                    _httpClient = httpClient;
                    try
                    {
                        var HealthCheckRes = await _httpClient.GetAsync("https://" + APIUrl.GetUrl());
                        if (HealthCheckRes.StatusCode == HttpStatusCode.OK)
                        {
                            return true;
                        }
                    }
                    catch (HttpRequestException hre)
                    {
                        if (hre.Message.Contains("407"))
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the shared HttpClient from the system proxy settings. If the saved LAN settings
    /// mention the service domain, a bypass proxy is used. Otherwise a probe request is made; on
    /// 407 the stored "GarbeRa" credential is used, prompting for one if none exists; on other
    /// request errors the process exits.
    /// </summary>
    public static async Task CheckUseProxy()
    {
        string connectionKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        using (var key = Registry.CurrentUser.OpenSubKey(connectionKey))
        {
            if (key != null)
            {
                // When the proxy is disabled, the code skips to the plain client built further
                // down, which has no proxy settings of its own.
                if (Convert.ToInt32(key.GetValue("ProxyEnable")) == 1)
                {
                    try
                    {
                        string registryPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings\Connections";
                        // The key is opened writable but is only read. If it or the value is
                        // missing, the cast or the decode throws, and the catch below logs it and
                        // moves on to the probe path.
                        var lanSettingsKey = Registry.CurrentUser.OpenSubKey(registryPath, true);

                        byte[] currentValue = (byte[])lanSettingsKey.GetValue("DefaultConnectionSettings");

                        // The binary value is decoded as UTF-8 only to look for the domain text.
                        // Its other bytes are not interpreted.
                        string valueString = Encoding.UTF8.GetString(currentValue);
                        if (valueString.Contains("*.service.example"))
                        {
                            string? proxyAddress = key.GetValue("ProxyServer")?.ToString();
                            string connectProxyHttpOrHitmes = GetProxyForSchemeHttpOrHttps(proxyAddress);
                            if (connectProxyHttpOrHitmes == string.Empty)
                            {
                                connectProxyHttpOrHitmes = proxyAddress;
                            }
                            // The second argument bypasses the proxy for local addresses.
                            // BypassList entries are matched as regular expressions against
                            // request URIs, so the listed service hosts are reached directly.
                            WebProxy proxyWithBypass = new WebProxy(connectProxyHttpOrHitmes, true)
                            {
                                BypassList = new string[] {
                                "https://manage-staging.service.example",
                                "https://license-manage.service.example",
                                "https://api.manage-staging.service.example",
                                "https://api.manage-staging.service.example/device/check",
                                "https://api.manage-staging.service.example/userlog",
                                "https://api.manage-staging.service.example/userlog/v2",
                                "https://api.license-manage.service.example",
                                "https://api.license-manage.service.example/device/check",
                                "https://api.license-manage.service.example/userlog",
                                "https://api.license-manage.service.example/userlog/v2",
                                "https://www.vendor.example/latest-download"}
                            };

                            HttpClient httpClientWithBypass = new HttpClient(new HttpClientHandler
                            {
                                Proxy = proxyWithBypass,
                                UseProxy = true
                            });

                            httpClientWithBypass.Timeout = TimeSpan.FromDays(7);

                            _httpClient = httpClientWithBypass;
                            // No probe and no credentials are used in this branch. The bypass
                            // client is used as it stands.
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        log4net.LogManager.GetLogger(typeof(AuthencationServices)).Error(ex.Message + "\n" + ex.StackTrace);
                    }
                    try
                    {
                        string? proxyAddress2 = key.GetValue("ProxyServer")?.ToString();
                        string connectProxyHttpOrHitmes2 = GetProxyForSchemeHttpOrHttps(proxyAddress2);
                        if (connectProxyHttpOrHitmes2 == string.Empty)
                        {
                            connectProxyHttpOrHitmes2 = proxyAddress2;
                        }
                        // The first attempt uses no credentials, only the local-address bypass.
                        // The probe below decides whether credentials are needed.
                        WebProxy proxyWithCredentials = new WebProxy(connectProxyHttpOrHitmes2, true);

                        HttpClient httpClient2 = new HttpClient(new HttpClientHandler
                        {
                            Proxy = proxyWithCredentials,
                            UseProxy = true
                        });

                        httpClient2.Timeout = TimeSpan.FromDays(7);

                        _httpClient = httpClient2;

                        try
                        {
                            // Probe only; the response is ignored but for a 407, which Mono gives
                            // as a response where .NET throws: it is handled as that exception is.
                            var HealthCheckRes = await _httpClient.GetAsync("https://" + APIUrl.GetUrl());
                            if (HealthCheckRes.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                            {
                                throw new HttpRequestException("407 " + HealthCheckRes.ReasonPhrase);
                            }
                        }
                        catch (HttpRequestException hre)
                        {
                            log4net.LogManager.GetLogger(typeof(AuthencationServices)).Error(hre.Message + "\n" + hre.StackTrace);
                            // A 407 means the proxy requires authentication. Any other request
                            // failure shows an error and ends the process.
                            if (hre.Message.Contains("407"))
                            {

                                var credentialsSet = new CredentialManagement.CredentialSet();
                                // Load reads the current user's saved credentials. It is called
                                // again after the form, so a credential saved by the form is
                                // found.
                                credentialsSet.Load();
                                // Credentials are looked up in the Windows credential store under
                                // the fixed target "GarbeRa".
                                var credential = credentialsSet.FirstOrDefault(cred => cred.Target == "GarbeRa");
                                if (credential == null)
                                {
                                    var uiSVC = new UIService();
                                    var showProxyFormRes = uiSVC.ShowProxyForm();
                                    // If the user closes the proxy form without success, the
                                    // method returns and the client without credentials stays in
                                    // place.
                                    if (!showProxyFormRes)
                                    {
                                        return;
                                    }
                                    credentialsSet.Load();
                                    credential = credentialsSet.FirstOrDefault(cred => cred.Target == "GarbeRa");
                                }

                                // Rebuilt without the local-address bypass and with the stored
                                // username and password. No second probe checks that these
                                // credentials work.
                                proxyWithCredentials = new WebProxy(connectProxyHttpOrHitmes2)
                                {
                                    Credentials = new NetworkCredential(credential.Username, credential.Password)
                                };

                                HttpClient httpClient3 = new HttpClient(new HttpClientHandler
                                {
                                    Proxy = proxyWithCredentials,
                                    UseProxy = true
                                });

                                httpClient3.Timeout = TimeSpan.FromDays(7);

                                _httpClient = httpClient3;
                            }
                            else
                            {
                                MessageBox.Show(ServiceProvider.GetService<ILanguageService>().GetMessage("Message_Internet_Error")
                                , "Proxy Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // Exit code 1 ends the whole application after the message is
                                // closed.
                                Environment.Exit(1);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log4net.LogManager.GetLogger(typeof(AuthencationServices)).Error(ex.Message + "\n" + ex.StackTrace);
                        // Catches failures outside the probe handler, such as a malformed proxy
                        // address rejected when the WebProxy is created. A message containing
                        // "Invalid URI" shows a specific error and exits; everything else is
                        // rethrown.
                        if (ex.Message.Contains("Invalid URI"))
                        {
                            MessageBox.Show(ServiceProvider.GetService<ILanguageService>().GetMessage("999-919-100033")
                            , "Proxy Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Environment.Exit(1);
                        }
                        throw ex;
                    }
                    return;
                }
                // Proxy disabled: a plain client with the same seven-day timeout.
                _httpClient = new HttpClient
                {
                    Timeout = TimeSpan.FromDays(7)
                };
                return;
            }
            else
            {
                // Internet Settings key missing: the same plain client as when the proxy is
                // disabled.
                _httpClient = new HttpClient
                {
                    Timeout = TimeSpan.FromDays(7)
                };
            }
        }
    }

    /// <summary>
    /// Errors are mapped as follows. A 500 becomes an Exception with no message and a 404 becomes
    /// ServiceException "Common.UrlError404". A 401 triggers one token refresh and a retry. Any
    /// other failure becomes a ServiceException built from the body. A successful empty body
    /// returns default(T).
    /// </summary>
    public static async Task<T?> Get<T>(string url, object? param = null,string? apiKey = null, CancellationToken cancellationToken = default)
    {
        // The token is decrypted on every call, so a refresh made by another call is used by the
        // next request.
        string accessToken = MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken);
        if (_httpClient == null)
        {
            _httpClient = new HttpClient
            {
                Timeout = TimeSpan.FromDays(7)
            };
        }
        try
        {
            if (param != null)
            {
                // GetQueryString always starts with "?", so url must not already carry a query
                // string.
                url = url + GetQueryString(param);
            }

            // The token and key go on this request alone: the client is shared, so calls running
            // at the same time keep their own headers.
            var request = new HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
            if (apiKey != null)
            {
                request.Headers.Add("X-API-KEY", apiKey);
            }

            var GetResponse = await _httpClient.SendAsync(request, cancellationToken);
            // The body is read before the status check so it can serve as the error message below.
            string responseBodyAfterGet = await GetResponse.Content.ReadAsStringAsync(cancellationToken);
          
            if (GetResponse.IsSuccessStatusCode == false)
            {
                if (GetResponse.StatusCode == HttpStatusCode.InternalServerError)
                {
                    throw new Exception();
                }
                else if (GetResponse.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new ServiceException("Common.UrlError404");
                }

                // A refresh is tried only on a 401, only when a refresh token is stored, and only
                // when this flow is not already a retry. Otherwise the 401 falls through to the
                // generic error handling.
                if (GetResponse.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(AppSettingUtils.RefreshToken) && !_isRetryAfterRefresh.Value)
                {

                    GetNewAccessTokenModel refreshTokenModel = new GetNewAccessTokenModel()
                    {
                        RefreshToken = MIVENOREncryption.DecryptString(AppSettingUtils.RefreshToken)
                    };
                    // The refresh goes through the same client. A 500 throws "ServiceUnavailable"
                    // and any other failure throws "UNAUTHORIZED"; both leave the stored tokens
                    // unchanged.
                    var refreshTokenRes = await _httpClient.PostAsync(APIUrl.GET_NEW_ACCESS_TOKEN, new StringContent(JsonSerializer.Serialize(refreshTokenModel), System.Text.Encoding.UTF8, "application/json"), cancellationToken);
                    if (refreshTokenRes.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        throw new Exception("ServiceUnavailable");
                    }
                    string refreshTokenResBody = await refreshTokenRes.Content.ReadAsStringAsync(cancellationToken);
                    if (refreshTokenRes.IsSuccessStatusCode == false)
                    {
                        throw new Exception("UNAUTHORIZED");
                    }
                    GetNewAccessTokenResponse? newTokens = JsonSerializer.Deserialize<GetNewAccessTokenResponse>(refreshTokenResBody);
                    // Both tokens are stored re-encrypted. A field missing from the reply is
                    // stored as the encryption of an empty string.
                    AppSettingUtils.AccessToken = MIVENOREncryption.EncryptToString(newTokens?.AccessToken?.ToString() ?? "");
                    AppSettingUtils.RefreshToken = MIVENOREncryption.EncryptToString(newTokens?.RefreshToken?.ToString() ?? "");
                    // The query string is already appended to url, so param is passed as null to
                    // avoid adding it twice. The retry does not refresh again if it also gets a 401.
                    _isRetryAfterRefresh.Value = true;
                    // The flag is set inside an async method, so its change flows into this retry
                    // but is undone for the caller when Get returns. A later call from the caller
                    // can therefore refresh again.
                    return await Get<T>(url, null, apiKey, cancellationToken);

                }
                else
                {
                    try
                    {
                        // A JSON error body is thrown as it is. The literal null falls to the text
                        // branch. Non-JSON text, including an empty body, raises JsonException and
                        // goes to the catch. For example, a 403 with an empty body throws "HTTP
                        // Error 403". The ServiceException thrown inside this try is not caught by
                        // that catch.
                        MIVENORResError? error = JsonSerializer.Deserialize<MIVENORResError>(responseBodyAfterGet);
                        if (error != null)
                        {
                            throw new ServiceException(error);
                        }
                        else
                        {
                            responseBodyAfterGet = string.IsNullOrWhiteSpace(responseBodyAfterGet) ? $"HTTP Error {(int)GetResponse.StatusCode}" : responseBodyAfterGet;
                            throw new ServiceException(responseBodyAfterGet);
                        }
                    }
                    catch (JsonException)
                    {
                        responseBodyAfterGet = string.IsNullOrWhiteSpace(responseBodyAfterGet) ? $"HTTP Error {(int)GetResponse.StatusCode}" : responseBodyAfterGet;
                        throw new ServiceException(responseBodyAfterGet);
                    }
                }
            }

            if (string.IsNullOrEmpty(responseBodyAfterGet))
            {
                // A success with an empty body gives null for reference types and the zero value
                // for value types.
                return default;
            }

            if (typeof(T) != typeof(string))
            {
                return JsonSerializer.Deserialize<T>(responseBodyAfterGet);
            }

            // For T = string, the body is returned unchanged.
            return (T)Convert.ChangeType(responseBodyAfterGet, typeof(T));
        }

        catch (HttpRequestException hre)
        {
            // An HttpRequestException whose message mentions 407 becomes a ServiceException with
            // the localized internet-error text. Cancellations and timeouts are not
            // HttpRequestException and pass through untouched.
            if (hre.Message.Contains("407"))
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Message_Internet_Error",
                    MessageError = ServiceProvider.GetService<ILanguageService>().GetMessage("Message_Internet_Error")
                });
            }
            throw hre;
        }
    }
    /// <summary>
    /// Expects _httpClient to be set already. No per-request headers are added, so only the
    /// client's defaults, such as a bearer token left there by Call, are sent.
    /// EnsureSuccessStatusCode puts the status number in its message, so a 407 is mapped the same
    /// way as in Get.
    /// </summary>
    public static async Task<List<T>?> GetList<T>(string url)
    {
        try
        {
            var GetResponse = await _httpClient.GetAsync(url);
            GetResponse.EnsureSuccessStatusCode();
            string responseBodyAfterGet = await GetResponse.Content.ReadAsStringAsync();

            return JsonSerializer.Deserialize<List<T>>(responseBodyAfterGet);
        }
        catch (HttpRequestException hre)
        {
            if (hre.Message.Contains("407"))
            {
                throw new ServiceException(new MIVENORResError
                {
                    Detail = "Message_Internet_Error",
                    MessageError = ServiceProvider.GetService<ILanguageService>().GetMessage("Message_Internet_Error")
                });
            }
            throw hre;
        }
    }


    public static async Task<T?> Call<T>(string url, object? param, HttpMethod method, CancellationToken cancellationToken = default)
    {
        string accessToken = MIVENOREncryption.DecryptString(AppSettingUtils.AccessToken);
        // The token is set on the shared client's default headers. It therefore also goes with
        // later GetList and upload requests, not only with this one.
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        try
        {
            HttpResponseMessage response;

            // Serialized for every method but sent only with PUT and POST. A null param serializes
            // to the text null.
            string Json = JsonSerializer.Serialize(param);
            switch (method)
            {
                // The switch uses the project's own HttpMethod enum, not
                // System.Net.Http.HttpMethod. Any other value throws "Method incorrect".
                case HttpMethod.GET:
                    response = await _httpClient.GetAsync(url,cancellationToken);
                    break;

                case HttpMethod.PUT:
                    response = await _httpClient.PutAsync(url, new StringContent(Json, Encoding.UTF8, "application/json"), cancellationToken);
                    break;

                case HttpMethod.DELETE:
                    response = await _httpClient.DeleteAsync(url, cancellationToken);
                    break;

                case HttpMethod.POST:
                    response = await _httpClient.PostAsync(url, new StringContent(Json, Encoding.UTF8, "application/json"), cancellationToken);
                    break;

                default:
                    throw new Exception("Method incorrect");
            }

            // 503 and 504 are checked before the 401 handling and before the body is read, and
            // become plain exceptions with those names.
            if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                throw new Exception("ServiceUnavailable");
            }
            if (response.StatusCode == HttpStatusCode.GatewayTimeout)
            {
                throw new Exception("GatewayTimeout");
            }

            // Same refresh rule as in Get. The retry passes param again, because here the query is
            // never appended to url.
            if (response.StatusCode == HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(AppSettingUtils.RefreshToken) && !_isRetryAfterRefresh.Value)
            {

                GetNewAccessTokenModel refreshTokenModel = new GetNewAccessTokenModel()
                {
                    RefreshToken = MIVENOREncryption.DecryptString(AppSettingUtils.RefreshToken)
                };
                var refreshTokenRes = await _httpClient.PostAsync(APIUrl.GET_NEW_ACCESS_TOKEN, new StringContent(JsonSerializer.Serialize(refreshTokenModel), System.Text.Encoding.UTF8, "application/json"), cancellationToken);
                if (refreshTokenRes.StatusCode == HttpStatusCode.InternalServerError)
                {
                    throw new Exception("ServiceUnavailable");
                }
                string refreshTokenResBody = await refreshTokenRes.Content.ReadAsStringAsync(cancellationToken);
                if (refreshTokenRes.IsSuccessStatusCode == false)
                {
                    throw new Exception("UNAUTHORIZED");
                }
                GetNewAccessTokenResponse? newTokens = JsonSerializer.Deserialize<GetNewAccessTokenResponse>(refreshTokenResBody);
                AppSettingUtils.AccessToken = MIVENOREncryption.EncryptToString(newTokens?.AccessToken?.ToString() ?? "");
                AppSettingUtils.RefreshToken = MIVENOREncryption.EncryptToString(newTokens?.RefreshToken?.ToString() ?? "");
                _isRetryAfterRefresh.Value = true;
                // The retry starts by writing the new token into the default headers.
                return await Call<T?>(url, param, method, cancellationToken);

            }

            string responseBody = await response.Content.ReadAsStringAsync(cancellationToken);
            if (response.IsSuccessStatusCode == false)
            {
                if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // A 500 becomes an Exception with no message. Unlike Get, a 404 is not special
                    // and an empty error body is not replaced with "HTTP Error".
                    throw new Exception();
                }
                try
                {
                    MIVENORResError? error = JsonSerializer.Deserialize<MIVENORResError>(responseBody);
                    if (error != null)
                    {
                        throw new ServiceException(error);
                    }
                    else
                    {
                        throw new ServiceException(responseBody);
                    }
                }
                catch (JsonException)
                {
                    // Non-JSON error text becomes the ServiceException message as it is.
                    throw new ServiceException(responseBody);
                }
            }

            if (string.IsNullOrEmpty(responseBody))
            {
                return default;
            }

            if (typeof(T) != typeof(string))
            {
                return JsonSerializer.Deserialize<T>(responseBody);
            }

            return (T)Convert.ChangeType(responseBody, typeof(T));
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// For example, "https=p:443" has no http entry, so "p:443" is returned. A plain "p:8080" has
    /// neither entry and gives an empty string, and callers then use the whole address.
    /// </summary>
    private static string GetProxyForSchemeHttpOrHttps(string proxyAddress)
    {
        var resProxySchemaHttp = GetProxyForScheme(proxyAddress, "http");
        if (resProxySchemaHttp == string.Empty)
        {
            return GetProxyForScheme(proxyAddress, "https");
        }
        return resProxySchemaHttp;
    }

    /// <summary>
    /// Takes the text after the first "scheme=" up to the next ';' or the end. "https=" does not
    /// match a search for "http=". Trace for "ftp=f:21;http=h:80;https=s:443" with http: "http="
    /// starts at 9, the value starts at 14, ';' is at 18, and the result is "h:80".
    /// </summary>
    private static string GetProxyForScheme(string proxyAddress, string scheme)
    {
        if (proxyAddress == null)
        {
            return string.Empty;
        }

        string schemeKey = scheme + "=";
        int startIndex = proxyAddress.IndexOf(schemeKey);

        if (startIndex != -1)
        {
            startIndex += schemeKey.Length;
            int endIndex = proxyAddress.IndexOf(';', startIndex);

            if (endIndex == -1)
            {
                endIndex = proxyAddress.Length;
            }

            return proxyAddress.Substring(startIndex, endIndex - startIndex);
        }


        return string.Empty;
    }

    /// <summary>
    /// Each public property with a non-null value becomes name=value. The name comes from
    /// JsonPropertyName and the value is URL-encoded from ToString, so every included property
    /// needs that attribute. For example, Page=2 and Name="a b" named page and name give
    /// "?page=2&amp;name=a+b". If all properties are null, the result is just "?".
    /// </summary>
    private static string GetQueryString<T>(T model)
    {
        var proxyList = model.GetType().GetProperties()
            .Where(p => p.GetValue(model, null) != null)
            .Select(p => p.GetCustomAttribute<JsonPropertyNameAttribute>().Name + "=" + HttpUtility.UrlEncode(p.GetValue(model, null).ToString()))
            .ToList();
        return "?" + string.Join("&", proxyList);
    }

    /// <summary>
    /// Sends three multipart fields: data, as a file named contentLogCommand.&lt;fileType&gt;, plus
    /// fileKey and typeLog. Expects _httpClient to be set already. The result is true only when the
    /// reply body is exactly "true"; the status code itself is not checked. Disposing formData also
    /// disposes the stream content added to it.
    /// </summary>
    public static async Task<bool> UploadStringAsStream(string actionUrl, SendLogAwsModel logAwsModel, string fileType = "json")
    {
        var stream = new MemoryStream(Encoding.UTF8.GetBytes(logAwsModel.FileContent));
        HttpContent fileStreamContent = new StreamContent(stream);
        using (var formData = new MultipartFormDataContent())
        {
            formData.Add(fileStreamContent, "data", "contentLogCommand." + fileType);
            formData.Add(new StringContent(logAwsModel.FileKey), "fileKey");
            formData.Add(new StringContent(logAwsModel.TypeLog), "typeLog");
            var response = await _httpClient.PostAsync(actionUrl, formData);
            var awsRes = await response.Content.ReadAsStringAsync();
            if (awsRes == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
