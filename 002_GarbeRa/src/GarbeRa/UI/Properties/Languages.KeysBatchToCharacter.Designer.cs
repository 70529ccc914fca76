namespace GarbeRa.UI.Properties {
    internal partial class Languages {
        
        internal static string Batch_script_file_does_not_exist {
            get {
                return ResourceManager.GetString("Batch_script_file_does_not_exist", resourceCulture);
            }
        }
        
        internal static string Batch_will_end {
            get {
                return ResourceManager.GetString("Batch_will_end", resourceCulture);
            }
        }

        internal static string Batch_will_start {
            get {
                return ResourceManager.GetString("Batch_will_start", resourceCulture);
            }
        }
        
        internal static string BatchEditingForm_batchName {
            get {
                return ResourceManager.GetString("BatchEditingForm.batchName", resourceCulture);
            }
        }
        
        internal static string BatchEditingForm_lastExecutionTime {
            get {
                return ResourceManager.GetString("BatchEditingForm.lastExecutionTime", resourceCulture);
            }
        }
        
        internal static string BatchEditingForm_nextExecutionTime {
            get {
                return ResourceManager.GetString("BatchEditingForm.nextExecutionTime", resourceCulture);
            }
        }
        
        internal static string BatchEditingForm_project_does_not_exist {
            get {
                return ResourceManager.GetString("BatchEditingForm.project_does_not_exist", resourceCulture);
            }
        }
        
        internal static string BatchEditingForm_projectPath {
            get {
                return ResourceManager.GetString("BatchEditingForm.projectPath", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_batch_name_empty {
            get {
                return ResourceManager.GetString("BatchSettingsForm.batch_name_empty", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_DeleteScheduleTaskConfirm {
            get {
                return ResourceManager.GetString("BatchSettingsForm.DeleteScheduleTaskConfirm", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_description {
            get {
                return ResourceManager.GetString("BatchSettingsForm.description", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_email_invalid_or_empty {
            get {
                return ResourceManager.GetString("BatchSettingsForm.email_invalid_or_empty", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_invalid_windows_credentials {
            get {
                return ResourceManager.GetString("BatchSettingsForm.invalid_windows_credentials", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_no_script_selected {
            get {
                return ResourceManager.GetString("BatchSettingsForm.no_script_selected", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_no_trigger_configured {
            get {
                return ResourceManager.GetString("BatchSettingsForm.no_trigger_configured", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_notification_target_table_empty {
            get {
                return ResourceManager.GetString("BatchSettingsForm.notification_target_table_empty", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_order {
            get {
                return ResourceManager.GetString("BatchSettingsForm.order", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_result_message_empty {
            get {
                return ResourceManager.GetString("BatchSettingsForm.result_message_empty", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_scriptName {
            get {
                return ResourceManager.GetString("BatchSettingsForm.scriptName", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_status {
            get {
                return ResourceManager.GetString("BatchSettingsForm.status", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_trigger {
            get {
                return ResourceManager.GetString("BatchSettingsForm.trigger", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_trigger_type_daily {
            get {
                return ResourceManager.GetString("BatchSettingsForm.trigger_type_daily", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_trigger_type_monthly {
            get {
                return ResourceManager.GetString("BatchSettingsForm.trigger_type_monthly", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_trigger_type_specific_time {
            get {
                return ResourceManager.GetString("BatchSettingsForm.trigger_type_specific_time", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_trigger_type_weekly {
            get {
                return ResourceManager.GetString("BatchSettingsForm.trigger_type_weekly", resourceCulture);
            }
        }
        
        internal static string BatchSettingsForm_UserDescription {
            get {
                return ResourceManager.GetString("BatchSettingsForm.UserDescription", resourceCulture);
            }
        }
        
        internal static string Benford_Key {
            get {
                return ResourceManager.GetString("Benford_Key", resourceCulture);
            }
        }
        
        internal static string Benford_language {
            get {
                return ResourceManager.GetString("Benford_language", resourceCulture);
            }
        }
        
        internal static string Benford_Title {
            get {
                return ResourceManager.GetString("Benford_Title", resourceCulture);
            }
        }
        
        internal static string Browser_Text_New_File_Scp {
            get {
                return ResourceManager.GetString("Browser_Text_New_File_Scp", resourceCulture);
            }
        }
        
        internal static string btnAddBatch {
            get {
                return ResourceManager.GetString("btnAddBatch", resourceCulture);
            }
        }
        
        internal static string btnAddReference {
            get {
                return ResourceManager.GetString("btnAddReference", resourceCulture);
            }
        }
        
        internal static string btnBatchEditing {
            get {
                return ResourceManager.GetString("btnBatchEditing", resourceCulture);
            }
        }
        
        internal static string btnBenford {
            get {
                return ResourceManager.GetString("btnBenford", resourceCulture);
            }
        }
        
        internal static string btnCalculate {
            get {
                return ResourceManager.GetString("btnCalculate", resourceCulture);
            }
        }
        
        internal static string BtnChartForm {
            get {
                return ResourceManager.GetString("BtnChartForm", resourceCulture);
            }
        }
        
        internal static string btnComplement {
            get {
                return ResourceManager.GetString("btnComplement", resourceCulture);
            }
        }
        
        internal static string btnDeviation {
            get {
                return ResourceManager.GetString("btnDeviation", resourceCulture);
            }
        }
        
        internal static string btnDocument {
            get {
                return ResourceManager.GetString("btnDocument", resourceCulture);
            }
        }
        
        internal static string btnDuplicates {
            get {
                return ResourceManager.GetString("btnDuplicates", resourceCulture);
            }
        }
        
        internal static string btnExtractExcelInf {
            get {
                return ResourceManager.GetString("btnExtractExcelInf", resourceCulture);
            }
        }
        
        internal static string btnFolderExport {
            get {
                return ResourceManager.GetString("btnFolderExport", resourceCulture);
            }
        }
        
        internal static string btnFuzzydup {
            get {
                return ResourceManager.GetString("btnFuzzydup", resourceCulture);
            }
        }
        
        internal static string btnGaps {
            get {
                return ResourceManager.GetString("btnGaps", resourceCulture);
            }
        }
        
        internal static string btnGroupExtract {
            get {
                return ResourceManager.GetString("btnGroupExtract", resourceCulture);
            }
        }
        
        internal static string btnHistogramForm {
            get {
                return ResourceManager.GetString("btnHistogramForm", resourceCulture);
            }
        }
        
        internal static string btnImportDrive {
            get {
                return ResourceManager.GetString("btnImportDrive", resourceCulture);
            }
        }
        
        internal static string BtnOpenChartForm {
            get {
                return ResourceManager.GetString("BtnOpenChartForm", resourceCulture);
            }
        }
        
        internal static string btnReferenceManager {
            get {
                return ResourceManager.GetString("btnReferenceManager", resourceCulture);
            }
        }
        
        internal static string btnScripting {
            get {
                return ResourceManager.GetString("btnScripting", resourceCulture);
            }
        }
        
        internal static string btnStratifyForm {
            get {
                return ResourceManager.GetString("btnStratifyForm", resourceCulture);
            }
        }
        
        internal static string btnTemplateImport {
            get {
                return ResourceManager.GetString("btnTemplateImport", resourceCulture);
            }
        }
        
        internal static string btnTextSplit {
            get {
                return ResourceManager.GetString("btnTextSplit", resourceCulture);
            }
        }
        
        internal static string btnVerify {
            get {
                return ResourceManager.GetString("btnVerify", resourceCulture);
            }
        }
        
        internal static string btnVStack {
            get {
                return ResourceManager.GetString("btnVStack", resourceCulture);
            }
        }

        internal static string Button_Create {
            get {
                return ResourceManager.GetString("Button.Create", resourceCulture);
            }
        }
        
        internal static string Button_Edit {
            get {
                return ResourceManager.GetString("Button.Edit", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_ABS {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_ABS", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_AGE {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_AGE", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_At {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.At", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Between {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Between", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Ctodt {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Ctodt", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Datetime {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Datetime", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Day {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Day", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_EOMonth {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_EOMonth", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Find {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Find", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_GoMonth {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain.GoMonth", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Hour {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Hour", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Int {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Int", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_JIS {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_JIS", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Leadingzeros {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Leadingzeros", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Length {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Length", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Match {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Match", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Maximum {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Maximum", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_mininum {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_mininum", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Minute {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Minute", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Mod {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Mod", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Month {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Month", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Now {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Now", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Occurs {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Occurs", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Offset {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Offset", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Omit {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Omit", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Position {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Position", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Power {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Power", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_RAND {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.RAND", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_RegexFind {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_RegexFind", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_RegexReplace {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.RegexReplace", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Replace {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Replace", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Right {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Right", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Round {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Round", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Row {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Row", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Second {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Second", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Split {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Split", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_STRING {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.STRING", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Substr {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Substr", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_SumCum {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain.SumCum", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Today {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Today", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Trim {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Trim", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_ULP {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_ULP", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Value {
            get {
                return ResourceManager.GetString("CalculateForm_FunctionExplain_Value", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_WEEKDAY {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.WEEKDAY", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Workday {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Workday", resourceCulture);
            }
        }
        
        internal static string CalculateForm_FunctionExplain_Year {
            get {
                return ResourceManager.GetString("CalculateForm.FunctionExplain.Year", resourceCulture);
            }
        }
        
        internal static string Cannot_Access_File {
            get {
                return ResourceManager.GetString("Cannot_Access_File", resourceCulture);
            }
        }
        
        internal static string Cannot_maintain_reference_table {
            get {
                return ResourceManager.GetString("Cannot_maintain_reference_table", resourceCulture);
            }
        }
        
        internal static string Cause_NoSheet {
            get {
                return ResourceManager.GetString("Cause.NoSheet", resourceCulture);
            }
        }
        
        internal static string Cause_StartLineExceeded {
            get {
                return ResourceManager.GetString("Cause.StartLineExceeded", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ARMSCII_8 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ARMSCII_8", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ASCII {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ASCII", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_BIG5 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_BIG5", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_BIG5_HKSCS {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_BIG5_HKSCS", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_BIG5_HKSCS1999 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_BIG5_HKSCS1999", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_BIG5_HKSCS2001 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_BIG5_HKSCS2001", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_BIG5_HKSCS2004 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_BIG5_HKSCS2004", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_C99 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_C99", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1131 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1131", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1133 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1133", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1250 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1250", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1251 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1251", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1252 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1252", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1253 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1253", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1254 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1254", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1255 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1255", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1256 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1256", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1257 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1257", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP1258 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP1258", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP850 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP850", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP862 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP862", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP866 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP866", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP874 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP874", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP932 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP932", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP936 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP936", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP949 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP949", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_CP950 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_CP950", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_EUC_CN {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_EUC_CN", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_EUC_JP {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_EUC_JP", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_EUC_KR {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_EUC_KR", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_EUC_TW {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_EUC_TW", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_GB18030 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_GB18030", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_GBK {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_GBK", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_Georgian_Academy {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_Georgian_Academy", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_Georgian_PS {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_Georgian_PS", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_HP_ROMAN8 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_HP_ROMAN8", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_HZ {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_HZ", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_CN {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_CN", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_CN_EXT {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_CN_EXT", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_JP {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_JP", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_JP_1 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_JP_1", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_JP_2 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_JP_2", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_JP_MS {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_JP_MS", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_2022_KR {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_2022_KR", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_1 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_1", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_10 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_10", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_11 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_11", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_13 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_13", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_14 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_14", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_15 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_15", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_16 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_16", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_2 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_2", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_3 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_3", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_4 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_4", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_5 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_5", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_6 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_6", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_7 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_7", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_8 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_8", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_ISO_8859_9 {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_ISO_8859_9", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_JAVA {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_JAVA", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_JOHAB {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_JOHAB", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_KOI8_R {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_KOI8_R", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_KOI8_RU {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_KOI8_RU", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_KOI8_T {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_KOI8_T", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_KOI8_U {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_KOI8_U", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacArabic {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacArabic", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacCentralEurope {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacCentralEurope", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacCroatian {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacCroatian", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacCyrillic {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacCyrillic", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacGreek {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacGreek", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacHebrew {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacHebrew", resourceCulture);
            }
        }
        
        internal static string Character_Encoding_Import_Functions_MacIceland {
            get {
                return ResourceManager.GetString("Character_Encoding_Import_Functions_MacIceland", resourceCulture);
            }
        }
    }
}
