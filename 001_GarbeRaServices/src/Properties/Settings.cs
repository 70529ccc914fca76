namespace GarbeRa.Services.Properties
{
    /// <summary>
    /// The user settings of GarbeRa that AppSettingUtils reads and writes, kept per user by the
    /// settings provider of the framework (user.config). The licence flags, tokens and drive tokens
    /// are stored already encrypted by MIVENOREncryption.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that reads and writes of its properties from
        /// several threads are serialized. Every caller shares this one object through Default.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Setters change the values in memory only. Nothing reaches user.config until Save is
        /// called on this instance, and any value not saved is lost when the process ends.
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Each property reads and writes a key spelt like its own name, and that key is the name
        /// stored in user.config. Renaming a property, even to change its spelling, leaves the
        /// values saved under the old name unread. A default of "" makes an unset string setting
        /// the empty string, not null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Lang
        {
            get
            {
                return ((string)(this["Lang"]));
            }
            set
            {
                this["Lang"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOpenProjectPath
        {
            get
            {
                return ((string)(this["LastOpenProjectPath"]));
            }
            set
            {
                this["LastOpenProjectPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOpenTable
        {
            get
            {
                return ((string)(this["LastOpenTable"]));
            }
            set
            {
                this["LastOpenTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastOpenImportFile
        {
            get
            {
                return ((string)(this["LastOpenImportFile"]));
            }
            set
            {
                this["LastOpenImportFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastTemplateFilePath
        {
            get
            {
                return ((string)(this["LastTemplateFilePath"]));
            }
            set
            {
                this["LastTemplateFilePath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastImportFolderPath
        {
            get
            {
                return ((string)(this["LastImportFolderPath"]));
            }
            set
            {
                this["LastImportFolderPath"] = value;
            }
        }

        /// <summary>
        /// When no saved value exists, the default text True is converted to the bool true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ToolbarExpand
        {
            get
            {
                return ((bool)(this["ToolbarExpand"]));
            }
            set
            {
                this["ToolbarExpand"] = value;
            }
        }

        /// <summary>
        /// These licence flags are strings, not bools. Reading one means comparing or decoding its
        /// text, and an unset flag reads as the empty default, which callers have to handle apart
        /// from any written value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsUserDisable
        {
            get
            {
                return ((string)(this["IsUserDisable"]));
            }
            set
            {
                this["IsUserDisable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsTerminalIdNotExistOrCancel
        {
            get
            {
                return ((string)(this["IsTerminalIdNotExistOrCancel"]));
            }
            set
            {
                this["IsTerminalIdNotExistOrCancel"] = value;
            }
        }

        /// <summary>
        /// The spelling IsLicenseDisaled is also the stored key. Changing it in one place only
        /// would lose the saved flag.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsLicenseDisaled
        {
            get
            {
                return ((string)(this["IsLicenseDisaled"]));
            }
            set
            {
                this["IsLicenseDisaled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsLicenseValid
        {
            get
            {
                return ((string)(this["IsLicenseValid"]));
            }
            set
            {
                this["IsLicenseValid"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ClientID
        {
            get
            {
                return ((string)(this["ClientID"]));
            }
            set
            {
                this["ClientID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool FromScreen
        {
            get
            {
                return ((bool)(this["FromScreen"]));
            }
            set
            {
                this["FromScreen"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserID
        {
            get
            {
                return ((string)(this["UserID"]));
            }
            set
            {
                this["UserID"] = value;
            }
        }

        /// <summary>
        /// The start and expiration dates are kept as text and must be parsed before any date
        /// comparison. The empty default does not parse as a date.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExpirationDate
        {
            get
            {
                return ((string)(this["ExpirationDate"]));
            }
            set
            {
                this["ExpirationDate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string StartDate
        {
            get
            {
                return ((string)(this["StartDate"]));
            }
            set
            {
                this["StartDate"] = value;
            }
        }

        /// <summary>
        /// LastProjectPath is a separate key from LastOpenProjectPath. Writing one does not change
        /// the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastProjectPath
        {
            get
            {
                return ((string)(this["LastProjectPath"]));
            }
            set
            {
                this["LastProjectPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppVersion
        {
            get
            {
                return ((string)(this["AppVersion"]));
            }
            set
            {
                this["AppVersion"] = value;
            }
        }

        /// <summary>
        /// No default value is declared, so this collection is null until something assigns one.
        /// Check for null before adding to it; the same holds for SearchHistory and
        /// HistoryOpenProject.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection LastIdsNodeExpanded
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["LastIdsNodeExpanded"]));
            }
            set
            {
                this["LastIdsNodeExpanded"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppStartTime
        {
            get
            {
                return ((string)(this["AppStartTime"]));
            }
            set
            {
                this["AppStartTime"] = value;
            }
        }

        /// <summary>
        /// The default is 0, so a stored distance of 0 cannot be told apart from a distance never
        /// saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastSplitterContainerDistance
        {
            get
            {
                return ((int)(this["LastSplitterContainerDistance"]));
            }
            set
            {
                this["LastSplitterContainerDistance"] = value;
            }
        }

        /// <summary>
        /// Both table paths default to empty. The primary and secondary values are written
        /// independently and are not kept in step here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PrimaryPathTable
        {
            get
            {
                return ((string)(this["PrimaryPathTable"]));
            }
            set
            {
                this["PrimaryPathTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SecondaryPathTable
        {
            get
            {
                return ((string)(this["SecondaryPathTable"]));
            }
            set
            {
                this["SecondaryPathTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ListSchemaOrigin
        {
            get
            {
                return ((string)(this["ListSchemaOrigin"]));
            }
            set
            {
                this["ListSchemaOrigin"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ListSchemaTemp
        {
            get
            {
                return ((string)(this["ListSchemaTemp"]));
            }
            set
            {
                this["ListSchemaTemp"] = value;
            }
        }

        /// <summary>
        /// The port is kept as a string and has to be parsed before use. On the empty default,
        /// int.Parse throws and int.TryParse returns false.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PortApi
        {
            get
            {
                return ((string)(this["PortApi"]));
            }
            set
            {
                this["PortApi"] = value;
            }
        }

        /// <summary>
        /// This setting is user-scoped, so a saved True is read again at the next start until
        /// something sets it back to False and saves.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsRunScript
        {
            get
            {
                return ((bool)(this["IsRunScript"]));
            }
            set
            {
                this["IsRunScript"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsRunFromScript
        {
            get
            {
                return ((bool)(this["IsRunFromScript"]));
            }
            set
            {
                this["IsRunFromScript"] = value;
            }
        }

        /// <summary>
        /// Like LastIdsNodeExpanded, this has no declared default and is null until assigned.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection SearchHistory
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["SearchHistory"]));
            }
            set
            {
                this["SearchHistory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection HistoryOpenProject
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["HistoryOpenProject"]));
            }
            set
            {
                this["HistoryOpenProject"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AppEndTime
        {
            get
            {
                return ((string)(this["AppEndTime"]));
            }
            set
            {
                this["AppEndTime"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FilterHistory
        {
            get
            {
                return ((string)(this["FilterHistory"]));
            }
            set
            {
                this["FilterHistory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AccessToken
        {
            get
            {
                return ((string)(this["AccessToken"]));
            }
            set
            {
                this["AccessToken"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RefreshToken
        {
            get
            {
                return ((string)(this["RefreshToken"]));
            }
            set
            {
                this["RefreshToken"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastConnectNetWork
        {
            get
            {
                return ((string)(this["LastConnectNetWork"]));
            }
            set
            {
                this["LastConnectNetWork"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SyncTime
        {
            get
            {
                return ((string)(this["SyncTime"]));
            }
            set
            {
                this["SyncTime"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSaveAutoLogScript
        {
            get
            {
                return ((bool)(this["IsSaveAutoLogScript"]));
            }
            set
            {
                this["IsSaveAutoLogScript"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string UserName
        {
            get
            {
                return ((string)(this["UserName"]));
            }
            set
            {
                this["UserName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string NovaEndPoint
        {
            get
            {
                return ((string)(this["NovaEndPoint"]));
            }
            set
            {
                this["NovaEndPoint"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AnalysisScenario
        {
            get
            {
                return ((string)(this["AnalysisScenario"]));
            }
            set
            {
                this["AnalysisScenario"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AnalysisNumber
        {
            get
            {
                return ((string)(this["AnalysisNumber"]));
            }
            set
            {
                this["AnalysisNumber"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SelectFileScript
        {
            get
            {
                return ((string)(this["SelectFileScript"]));
            }
            set
            {
                this["SelectFileScript"] = value;
            }
        }

        /// <summary>
        /// IsUseChart, IsUseAI and IsAdmin are held as text, not bool. A caller has to compare the
        /// text, and the empty default has to be handled on its own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsUseChart
        {
            get
            {
                return ((string)(this["IsUseChart"]));
            }
            set
            {
                this["IsUseChart"] = value;
            }
        }

        /// <summary>
        /// This is 1000 when no value is saved. The setting applies no range, so a saved 0 or a
        /// negative number is returned exactly as written.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public int SizePage
        {
            get
            {
                return ((int)(this["SizePage"]));
            }
            set
            {
                this["SizePage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SearchNavigationHistory
        {
            get
            {
                return ((string)(this["SearchNavigationHistory"]));
            }
            set
            {
                this["SearchNavigationHistory"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string AzureAuthDB
        {
            get
            {
                return ((string)(this["AzureAuthDB"]));
            }
            set
            {
                this["AzureAuthDB"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GoogleToken
        {
            get
            {
                return ((string)(this["GoogleToken"]));
            }
            set
            {
                this["GoogleToken"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BoxToken
        {
            get
            {
                return ((string)(this["BoxToken"]));
            }
            set
            {
                this["BoxToken"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpeningChartFilePath
        {
            get
            {
                return ((string)(this["OpeningChartFilePath"]));
            }
            set
            {
                this["OpeningChartFilePath"] = value;
            }
        }

        /// <summary>
        /// The default is one million (1000000). The setting has no upper or lower bound of its
        /// own.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000000")]
        public int ExportChartDataQueryLimit
        {
            get
            {
                return ((int)(this["ExportChartDataQueryLimit"]));
            }
            set
            {
                this["ExportChartDataQueryLimit"] = value;
            }
        }

        /// <summary>
        /// The default is 128. No range check is made here, so any integer written is stored and
        /// returned.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("128")]
        public int DecimalBitPrecision
        {
            get
            {
                return ((int)(this["DecimalBitPrecision"]));
            }
            set
            {
                this["DecimalBitPrecision"] = value;
            }
        }

        /// <summary>
        /// Each IsReference…Table flag pairs with the project-name setting after it. The bool and
        /// the name are written separately, so they disagree if only one of them is changed.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsReferencePrimaryTable
        {
            get
            {
                return ((bool)(this["IsReferencePrimaryTable"]));
            }
            set
            {
                this["IsReferencePrimaryTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReferenceProjectNamePrimaryTable
        {
            get
            {
                return ((string)(this["ReferenceProjectNamePrimaryTable"]));
            }
            set
            {
                this["ReferenceProjectNamePrimaryTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsReferenceSecondaryTable
        {
            get
            {
                return ((bool)(this["IsReferenceSecondaryTable"]));
            }
            set
            {
                this["IsReferenceSecondaryTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReferenceProjectNameSecondaryTable
        {
            get
            {
                return ((string)(this["ReferenceProjectNameSecondaryTable"]));
            }
            set
            {
                this["ReferenceProjectNameSecondaryTable"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsDisplayBlankDate
        {
            get
            {
                return ((bool)(this["IsDisplayBlankDate"]));
            }
            set
            {
                this["IsDisplayBlankDate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NovaAgentMode
        {
            get
            {
                return ((bool)(this["NovaAgentMode"]));
            }
            set
            {
                this["NovaAgentMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsUseAI
        {
            get
            {
                return ((string)(this["IsUseAI"]));
            }
            set
            {
                this["IsUseAI"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IsAdmin
        {
            get
            {
                return ((string)(this["IsAdmin"]));
            }
            set
            {
                this["IsAdmin"] = value;
            }
        }
    }
}
