/*
 * Collects a snapshot of the local machine and posts it, with app settings, to a logging endpoint.
 * The snapshot holds the host name, time zone, culture, OS version, CPU name, memory in MB and the
 * hardware address of an active network adapter. A shared instance is created on first use.
 * SendUserOpenMessage gets the snapshot through the service locator, flattens it into string
 * dictionaries with null fields turned into empty strings, and awaits the POST reply.
 */
using System.Net;
using System.Net.NetworkInformation;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

namespace GarbeRa.Services.Impl;
public class HardwareService : IHardwareService, IBaseService
{
    private static HardwareService _instance;
    private HardwareService()
    {
    }
    /// <summary>
    /// Built on the first read and returned unchanged on later reads.
    /// </summary>
    public static HardwareService Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HardwareService();
            }

            return _instance;
        }
    }
    /// <summary>
    /// Every field is read fresh on each call, and nothing is cached between calls.
    /// </summary>
    public PCInfoModel GetPCInformation()
    {
        PCInfoModel pCInfo = new PCInfoModel();

        pCInfo.PCName = Dns.GetHostName();
        pCInfo.TimeZone = TimeZoneInfo.Local.ToString();
        pCInfo.OSLanguage = System.Globalization.CultureInfo.CurrentCulture.EnglishName;
        pCInfo.OSversion = Environment.OSVersion.ToString();
        // Opens processor 0's description key for reading; the CPU name stays null when the key or
        // its ProcessorNameString value is missing.
        RegistryKey localKey = Registry.LocalMachine?.OpenSubKey("Hardware\\Description\\System\\CentralProcessor\\0", RegistryKeyPermissionCheck.ReadSubTree);
        if (localKey != null && localKey.GetValue("ProcessorNameString") != null)
        {
            pCInfo.CPU = localKey?.GetValue("ProcessorNameString")?.ToString();
        }

        ComputerInfo ci = new ComputerInfo();
        // Integer division truncates to whole mebibytes: 17,179,869,184 bytes gives "16384".
        pCInfo.Memory = (ci.TotalPhysicalMemory / (1024 * 1024)).ToString();
        // Takes the address of the first interface whose status is Up, in the order the OS lists
        // them; PhysicalAddress.ToString yields bare hex digits, and the result is null only when
        // no interface is Up.
        var macAddresses = NetworkInterface.GetAllNetworkInterfaces()
            .Where(nic => nic.OperationalStatus == OperationalStatus.Up)
            .Select(nic => nic.GetPhysicalAddress().ToString())
            .FirstOrDefault();
        pCInfo.MacAddress = macAddresses != null ? macAddresses.ToString() : null;

        return pCInfo;
    }

    /// <summary>
    /// Fills a login-style payload from settings and PC details, posts it to the user log endpoint
    /// and returns the deserialized reply.
    /// </summary>
    public async Task<SendLogModel> SendUserOpenMessage(string VersionId, string Message)
    {
        string ClientID;

        // The stored client ID is decrypted when possible. A format or overflow error makes it
        // fall back to the stored value as it is, and any other exception propagates.
        try
        {
            ClientID = MIVENOREncryption.DecryptString(AppSettingUtils.ClientID);
        }
        catch (FormatException)
        {
            ClientID = AppSettingUtils.ClientID;
        }
        catch (OverflowException)
        {
            ClientID = AppSettingUtils.ClientID;
        }

        // Fetched through the service locator rather than from this instance, so whichever
        // IHardwareService is registered supplies the PC details.
        PCInfoModel pcInfo = ServiceProvider.GetService<IHardwareService>().GetPCInformation();

        // Each PCInfo value falls back to an empty string, so neither dictionary holds nulls.
        // ClientInfo's machine name comes from Environment.MachineName while PCName comes from the
        // DNS host name, and the two can differ.
        LoginPostModel paramObj = new LoginPostModel()
        {
            VersionId = VersionId,
            Language = AppSettingUtils.Language,
            ClientID = ClientID,
            FromScreen = AppSettingUtils.FromScreen,
            UserID = AppSettingUtils.UserID,
            ClientInfo = new Dictionary<string, string>(){
                {
                    "win32_computersystem_name",
                    System.Environment.MachineName
                },
                {
                    "win32_operatingsystem_caption",
                    Environment.OSVersion.ToString()
                }
            },
            PCInfo = new Dictionary<string, string>(){
                {
                    "PCName",
                    pcInfo.PCName ?? ""
                },
                {
                    "MacAdress",
                    pcInfo.MacAddress ?? ""
                },
                {
                    "TimeZone",
                    pcInfo.TimeZone ?? ""
                },
                {
                    "OSLanguage",
                    pcInfo.OSLanguage ?? ""
                },
                {
                    "OSCPU",
                    pcInfo.CPU ?? ""
                },
                {
                    "Memory",
                    pcInfo.Memory ?? ""
                },
                {
                    "AppStartTime",
                    AppSettingUtils.AppStartTime ?? ""
                },
                {
                    "AppEndTime",
                    AppSettingUtils.AppEndTime ?? ""
                },
                {
                    "Message",
                    Message ?? ""
                }
            },
            VersionApp = AppSettingUtils.AppVersion ?? "",
        };

        // Sent as a POST; errors from the call are not caught here and reach the caller.
        return await APIUtils.Call<SendLogModel>(APIUrl.SEND_USER_LOG_VERSION_V2, paramObj, Utils.HttpMethod.POST);
    }
}
