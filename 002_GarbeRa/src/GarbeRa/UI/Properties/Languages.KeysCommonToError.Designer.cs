namespace GarbeRa.UI.Properties {
    using System;
    
    
    internal partial class Languages {
        
        internal static string Common_OrNotEqual {
            get {
                return ResourceManager.GetString("Common.OrNotEqual", resourceCulture);
            }
        }
        
        internal static string Common_OtherField {
            get {
                return ResourceManager.GetString("Common.OtherField", resourceCulture);
            }
        }
        
        internal static string Common_OUTLIERS {
            get {
                return ResourceManager.GetString("Common.OUTLIERS", resourceCulture);
            }
        }
        
        internal static string Common_OutputNumber {
            get {
                return ResourceManager.GetString("Common.OutputNumber", resourceCulture);
            }
        }
        
        internal static string Common_OutRange {
            get {
                return ResourceManager.GetString("Common.OutRange", resourceCulture);
            }
        }
        
        internal static string Common_PagingOf {
            get {
                return ResourceManager.GetString("Common.PagingOf", resourceCulture);
            }
        }
        
        internal static string Common_Paste {
            get {
                return ResourceManager.GetString("Common.Paste", resourceCulture);
            }
        }
        
        internal static string Common_PathFileAbsolute {
            get {
                return ResourceManager.GetString("Common.PathFileAbsolute", resourceCulture);
            }
        }
        
        internal static string Common_PathFileRelative {
            get {
                return ResourceManager.GetString("Common.PathFileRelative", resourceCulture);
            }
        }
        
        internal static string Common_PERCENTAGECASES {
            get {
                return ResourceManager.GetString("Common.PERCENTAGECASES", resourceCulture);
            }
        }
        
        internal static string Common_PercentCount {
            get {
                return ResourceManager.GetString("Common.PercentCount", resourceCulture);
            }
        }
        
        internal static string Common_PrimaryTableKeyField {
            get {
                return ResourceManager.GetString("Common.PrimaryTableKeyField", resourceCulture);
            }
        }
        
        internal static string Common_PrimaryTableOutputField {
            get {
                return ResourceManager.GetString("Common.PrimaryTableOutputField", resourceCulture);
            }
        }
        
        internal static string Common_ProductClassification {
            get {
                return ResourceManager.GetString("Common.ProductClassification", resourceCulture);
            }
        }
        
        internal static string Common_QuotationMark {
            get {
                return ResourceManager.GetString("Common.QuotationMark", resourceCulture);
            }
        }
        
        internal static string Common_QuotationMarkCustom {
            get {
                return ResourceManager.GetString("Common.QuotationMarkCustom", resourceCulture);
            }
        }
        
        internal static string Common_QuotationMarkDoubleQuotes {
            get {
                return ResourceManager.GetString("Common.QuotationMarkDoubleQuotes", resourceCulture);
            }
        }
        
        internal static string Common_QuotationMarkNone {
            get {
                return ResourceManager.GetString("Common.QuotationMarkNone", resourceCulture);
            }
        }
        
        internal static string Common_QuotationMarkSingleQuotes {
            get {
                return ResourceManager.GetString("Common.QuotationMarkSingleQuotes", resourceCulture);
            }
        }
        
        internal static string Common_Record_Output {
            get {
                return ResourceManager.GetString("Common.Record_Output", resourceCulture);
            }
        }
        
        internal static string Common_RemoveLineBreaksCR {
            get {
                return ResourceManager.GetString("Common.RemoveLineBreaksCR", resourceCulture);
            }
        }
        
        internal static string Common_RemoveLineBreaksCRLF {
            get {
                return ResourceManager.GetString("Common.RemoveLineBreaksCRLF", resourceCulture);
            }
        }
        
        internal static string Common_RemoveLineBreaksLF {
            get {
                return ResourceManager.GetString("Common.RemoveLineBreaksLF", resourceCulture);
            }
        }
        
        internal static string Common_RemoveLineBreaksNone {
            get {
                return ResourceManager.GetString("Common.RemoveLineBreaksNone", resourceCulture);
            }
        }
        
        internal static string Common_Replace {
            get {
                return ResourceManager.GetString("Common.Replace", resourceCulture);
            }
        }
        
        internal static string Common_Reset_Color {
            get {
                return ResourceManager.GetString("Common_Reset_Color", resourceCulture);
            }
        }
        
        internal static string Common_RightOuterJoin {
            get {
                return ResourceManager.GetString("Common.RightOuterJoin", resourceCulture);
            }
        }
        
        internal static string Common_SameDataType {
            get {
                return ResourceManager.GetString("Common.SameDataType", resourceCulture);
            }
        }
        
        internal static string Common_SameDataType_02 {
            get {
                return ResourceManager.GetString("Common.SameDataType_02", resourceCulture);
            }
        }
        
        internal static string Common_SampleEvaluation {
            get {
                return ResourceManager.GetString("Common.SampleEvaluation", resourceCulture);
            }
        }
        
        internal static string Common_SaveFileChart {
            get {
                return ResourceManager.GetString("Common.SaveFileChart", resourceCulture);
            }
        }
        
        internal static string Common_SaveFileScript {
            get {
                return ResourceManager.GetString("Common.SaveFileScript", resourceCulture);
            }
        }
        
        internal static string Common_ScriptName {
            get {
                return ResourceManager.GetString("Common.ScriptName", resourceCulture);
            }
        }
        
        internal static string Common_SecondaryTableKeyField {
            get {
                return ResourceManager.GetString("Common.SecondaryTableKeyField", resourceCulture);
            }
        }
        
        internal static string Common_SecondaryTableOutputField {
            get {
                return ResourceManager.GetString("Common.SecondaryTableOutputField", resourceCulture);
            }
        }
        
        internal static string Common_Select_Digits {
            get {
                return ResourceManager.GetString("Common_Select_Digits", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesAppend {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesAppend", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesComplement {
            get {
                return ResourceManager.GetString("Common_SelectedField_FeaturesComplement", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesCrossTotal {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesCrossTotal", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesDuplicate {
            get {
                return ResourceManager.GetString("Common_SelectedField_FeaturesDuplicate", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesExport {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesExport", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesExtract {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesExtract", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesFuzzydup {
            get {
                return ResourceManager.GetString("Common_SelectedField_FeaturesFuzzydup", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesJoin {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesJoin", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesKeywordExtract {
            get {
                return ResourceManager.GetString("Common_SelectedField_FeaturesKeywordExtract", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesSort {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesSort", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesSummary {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesSummary", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_FeaturesSynthetic {
            get {
                return ResourceManager.GetString("Common.SelectedField.FeaturesSynthetic", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_MasterTypeTableJoin {
            get {
                return ResourceManager.GetString("Common.SelectedField.MasterTypeTableJoin", resourceCulture);
            }
        }
        
        internal static string Common_SelectedField_NoneTypeTableJoin {
            get {
                return ResourceManager.GetString("Common.SelectedField.NoneTypeTableJoin", resourceCulture);
            }
        }
        
        internal static string Common_SelectedItemAll {
            get {
                return ResourceManager.GetString("Common.SelectedItemAll", resourceCulture);
            }
        }
        
        internal static string Common_SelectSecondaryTable {
            get {
                return ResourceManager.GetString("Common.SelectSecondaryTable", resourceCulture);
            }
        }
        
        internal static string Common_Sequence {
            get {
                return ResourceManager.GetString("Common.Sequence", resourceCulture);
            }
        }
        
        internal static string Common_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("Common.SERIAL_NUMBER", resourceCulture);
            }
        }
        
        internal static string Common_SheetName {
            get {
                return ResourceManager.GetString("Common.SheetName", resourceCulture);
            }
        }
        
        internal static string Common_SORT {
            get {
                return ResourceManager.GetString("Common.SORT", resourceCulture);
            }
        }
        
        internal static string Common_Sourcefile {
            get {
                return ResourceManager.GetString("Common.Sourcefile", resourceCulture);
            }
        }
        
        internal static string Common_SplitField {
            get {
                return ResourceManager.GetString("Common.SplitField", resourceCulture);
            }
        }
        
        internal static string Common_STANDARDDEVIATION {
            get {
                return ResourceManager.GetString("Common.STANDARDDEVIATION", resourceCulture);
            }
        }
        
        internal static string Common_STANDARDDEVIATION1 {
            get {
                return ResourceManager.GetString("Common.STANDARDDEVIATION1", resourceCulture);
            }
        }
        
        internal static string Common_STATISTICAL {
            get {
                return ResourceManager.GetString("Common.STATISTICAL", resourceCulture);
            }
        }
        
        internal static string Common_Status {
            get {
                return ResourceManager.GetString("Common.Status", resourceCulture);
            }
        }
        
        internal static string Common_StatusFalse {
            get {
                return ResourceManager.GetString("Common.StatusFalse", resourceCulture);
            }
        }
        
        internal static string Common_StatusSuccess {
            get {
                return ResourceManager.GetString("Common.StatusSuccess", resourceCulture);
            }
        }
        
        internal static string Common_StratifyField {
            get {
                return ResourceManager.GetString("Common.StratifyField", resourceCulture);
            }
        }
        
        internal static string Common_SubFolder {
            get {
                return ResourceManager.GetString("Common.SubFolder", resourceCulture);
            }
        }
        
        internal static string Common_SubtotalField {
            get {
                return ResourceManager.GetString("Common.SubtotalField", resourceCulture);
            }
        }
        
        internal static string Common_SubtotalFieldCrossTotal {
            get {
                return ResourceManager.GetString("Common.SubtotalFieldCrossTotal", resourceCulture);
            }
        }
        
        internal static string Common_SubtotalFieldValue {
            get {
                return ResourceManager.GetString("Common.SubtotalFieldValue", resourceCulture);
            }
        }
        
        internal static string Common_Success {
            get {
                return ResourceManager.GetString("Common.Success", resourceCulture);
            }
        }
        
        internal static string Common_SUM {
            get {
                return ResourceManager.GetString("Common.SUM", resourceCulture);
            }
        }
        
        internal static string Common_SUMMARIZE {
            get {
                return ResourceManager.GetString("Common.SUMMARIZE", resourceCulture);
            }
        }
        
        internal static string Common_SummarizeData {
            get {
                return ResourceManager.GetString("Common.SummarizeData", resourceCulture);
            }
        }
        
        internal static string Common_SUMMARYGROUP {
            get {
                return ResourceManager.GetString("Common.SUMMARYGROUP", resourceCulture);
            }
        }
        
        internal static string Common_SummaryKeyField {
            get {
                return ResourceManager.GetString("Common.SummaryKeyField", resourceCulture);
            }
        }
        
        internal static string Common_SummaryMedian {
            get {
                return ResourceManager.GetString("Common.SummaryMedian", resourceCulture);
            }
        }
        
        internal static string Common_SummaryMode {
            get {
                return ResourceManager.GetString("Common.SummaryMode", resourceCulture);
            }
        }
        
        internal static string Common_SummaryQ25 {
            get {
                return ResourceManager.GetString("Common.SummaryQ25", resourceCulture);
            }
        }
        
        internal static string Common_SummaryQ75 {
            get {
                return ResourceManager.GetString("Common.SummaryQ75", resourceCulture);
            }
        }
        
        internal static string Common_SyntaxError {
            get {
                return ResourceManager.GetString("Common.SyntaxError", resourceCulture);
            }
        }
        
        internal static string Common_SyntheticKeyField {
            get {
                return ResourceManager.GetString("Common.SyntheticKeyField", resourceCulture);
            }
        }
        
        internal static string Common_TemporaryField {
            get {
                return ResourceManager.GetString("Common.TemporaryField", resourceCulture);
            }
        }
        
        internal static string Common_TestResults {
            get {
                return ResourceManager.GetString("Common.TestResults", resourceCulture);
            }
        }
        
        internal static string Common_Text_File {
            get {
                return ResourceManager.GetString("Common.Text.File", resourceCulture);
            }
        }
        
        internal static string Common_Text_Folder {
            get {
                return ResourceManager.GetString("Common.Text.Folder", resourceCulture);
            }
        }
        
        internal static string Common_TextSplit {
            get {
                return ResourceManager.GetString("Common.TextSplit", resourceCulture);
            }
        }
        
        internal static string Common_Total {
            get {
                return ResourceManager.GetString("Common.Total", resourceCulture);
            }
        }
        
        internal static string Common_TOTALPERCENTAGE {
            get {
                return ResourceManager.GetString("Common.TOTALPERCENTAGE", resourceCulture);
            }
        }
        
        internal static string Common_TypeFormatFieldDateTime {
            get {
                return ResourceManager.GetString("Common.TypeFormatFieldDateTime", resourceCulture);
            }
        }
        
        internal static string Common_TypeFormatFieldFloat {
            get {
                return ResourceManager.GetString("Common.TypeFormatFieldFloat", resourceCulture);
            }
        }
        
        internal static string Common_TypeFormatFieldInterger {
            get {
                return ResourceManager.GetString("Common.TypeFormatFieldInterger", resourceCulture);
            }
        }
        
        internal static string Common_TypeFormatFieldString {
            get {
                return ResourceManager.GetString("Common.TypeFormatFieldString", resourceCulture);
            }
        }
        
        internal static string Common_UnHideColumn {
            get {
                return ResourceManager.GetString("Common.UnHideColumn", resourceCulture);
            }
        }
        
        internal static string Common_UnMatchJoin {
            get {
                return ResourceManager.GetString("Common.UnMatchJoin", resourceCulture);
            }
        }
        
        internal static string Common_UrlError404 {
            get {
                return ResourceManager.GetString("Common.UrlError404", resourceCulture);
            }
        }
        
        internal static string Common_Validation_Fields {
            get {
                return ResourceManager.GetString("Common_Validation_Fields", resourceCulture);
            }
        }
        
        internal static string Common_Verify {
            get {
                return ResourceManager.GetString("Common.Verify", resourceCulture);
            }
        }
        
        internal static string Common_Version_Detail {
            get {
                return ResourceManager.GetString("Common.Version.Detail", resourceCulture);
            }
        }
        
        internal static string Common_Version_Info {
            get {
                return ResourceManager.GetString("Common.Version.Info", resourceCulture);
            }
        }
        
        internal static string Common_Version_Title {
            get {
                return ResourceManager.GetString("Common.Version.Title", resourceCulture);
            }
        }
        
        internal static string Common_VerticalField {
            get {
                return ResourceManager.GetString("Common.VerticalField", resourceCulture);
            }
        }
        
        internal static string Common_VStack {
            get {
                return ResourceManager.GetString("Common.VStack", resourceCulture);
            }
        }
        
        internal static string Common_WithinRange {
            get {
                return ResourceManager.GetString("Common.WithinRange", resourceCulture);
            }
        }
        
        internal static string Common_WorksheetName {
            get {
                return ResourceManager.GetString("Common.WorksheetName", resourceCulture);
            }
        }
        
        internal static string Compile_AggregateTableField {
            get {
                return ResourceManager.GetString("Compile_AggregateTableField", resourceCulture);
            }
        }
        
        internal static string Compile_language {
            get {
                return ResourceManager.GetString("Compile_language", resourceCulture);
            }
        }
        
        internal static string Compile_RelatedTableField {
            get {
                return ResourceManager.GetString("Compile_RelatedTableField", resourceCulture);
            }
        }
        
        internal static string Complement_language {
            get {
                return ResourceManager.GetString("Complement_language", resourceCulture);
            }
        }
        
        internal static string Confirm_CloseAllTab {
            get {
                return ResourceManager.GetString("Confirm.CloseAllTab", resourceCulture);
            }
        }
        
        internal static string CONFIRM_EXECUTE_PROCESS {
            get {
                return ResourceManager.GetString("CONFIRM_EXECUTE_PROCESS", resourceCulture);
            }
        }
        
        internal static string Confirm_ReplaceFolder {
            get {
                return ResourceManager.GetString("Confirm.ReplaceFolder", resourceCulture);
            }
        }
        
        internal static string ConfirmStopScript {
            get {
                return ResourceManager.GetString("ConfirmStopScript", resourceCulture);
            }
        }
        
        internal static string ContextMenuCopyLog {
            get {
                return ResourceManager.GetString("ContextMenuCopyLog", resourceCulture);
            }
        }
        
        internal static string ContextMenuDeleteAllLog {
            get {
                return ResourceManager.GetString("ContextMenuDeleteAllLog", resourceCulture);
            }
        }
        
        internal static string ContextMenuDeleteSeletedLog {
            get {
                return ResourceManager.GetString("ContextMenuDeleteSeletedLog", resourceCulture);
            }
        }
        
        internal static string ContextMenuSearchLog {
            get {
                return ResourceManager.GetString("ContextMenuSearchLog", resourceCulture);
            }
        }
        
        internal static string copy_backup_download_update_app {
            get {
                return ResourceManager.GetString("copy.backup.download.update.app", resourceCulture);
            }
        }
        
        internal static string Copy_Confirmation {
            get {
                return ResourceManager.GetString("Copy_Confirmation", resourceCulture);
            }
        }
        
        internal static string CreateChart {
            get {
                return ResourceManager.GetString("CreateChart", resourceCulture);
            }
        }
        
        internal static string CreateDataChart {
            get {
                return ResourceManager.GetString("CreateDataChart", resourceCulture);
            }
        }
        
        internal static string CrossTab_language {
            get {
                return ResourceManager.GetString("CrossTab_language", resourceCulture);
            }
        }
        
        internal static string Data_Insight_Label {
            get {
                return ResourceManager.GetString("Data_Insight_Label", resourceCulture);
            }
        }
        
        internal static string Data_length_exceeds_maximum {
            get {
                return ResourceManager.GetString("Data_length_exceeds_maximum", resourceCulture);
            }
        }
        
        internal static string Data_out_of_memory {
            get {
                return ResourceManager.GetString("Data_out_of_memory", resourceCulture);
            }
        }
        
        internal static string Default_Folder_Name_For_Group_Extract {
            get {
                return ResourceManager.GetString("Default_Folder_Name_For_Group_Extract", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_CommandCountRanking {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.CommandCountRanking", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_ExcuteCommandRanking {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.ExcuteCommandRanking", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_Group {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.Group", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_Items {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.Items", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_Label {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.Label", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_MonthPeriod {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.MonthPeriod", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_Region {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.Region", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_StartAppRanking {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.StartAppRanking", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_Suffix {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.Suffix", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_TimeHour {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.TimeHour", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_TimeMinute {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.TimeMinute", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_TimeSecond {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.TimeSecond", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Ranking_World {
            get {
                return ResourceManager.GetString("DefaultForm.Ranking.World", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_CommandCount {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.CommandCount", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_ContinousStartApp {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.ContinousStartApp", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_DayCount {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.DayCount", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_ExcuteCommandTime {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.ExcuteCommandTime", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_Label {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.Label", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_MonthCount {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.MonthCount", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_StartAppCount {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.StartAppCount", resourceCulture);
            }
        }
        
        internal static string DefaultForm_Totalization_Totalization {
            get {
                return ResourceManager.GetString("DefaultForm.Totalization.Totalization", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_Country_Japan {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.Country.Japan", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_Country_VietNam {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.Country.VietNam", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_GroupName {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.GroupName", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_Label {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.Label", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_NickName {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.NickName", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_Region {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.Region", resourceCulture);
            }
        }
        
        internal static string DefaultForm_UserInfo_UserId {
            get {
                return ResourceManager.GetString("DefaultForm.UserInfo.UserId", resourceCulture);
            }
        }
        
        internal static string DefaultForm_VerisonList_Label {
            get {
                return ResourceManager.GetString("DefaultForm.VerisonList.Label", resourceCulture);
            }
        }
        
        internal static string DefaultForm_VersionMessage_NotificationDate {
            get {
                return ResourceManager.GetString("DefaultForm.VersionMessage.NotificationDate", resourceCulture);
            }
        }
        
        internal static string DefaultForm_VersionMessage_Title {
            get {
                return ResourceManager.GetString("DefaultForm.VersionMessage.Title", resourceCulture);
            }
        }
        
        internal static string DefineRealtionsChart {
            get {
                return ResourceManager.GetString("DefineRealtionsChart", resourceCulture);
            }
        }
        
        internal static string DefineTypeField_Languages {
            get {
                return ResourceManager.GetString("DefineTypeField_Languages", resourceCulture);
            }
        }
        
        internal static string Delete_real_field {
            get {
                return ResourceManager.GetString("Delete_real_field", resourceCulture);
            }
        }
        
        internal static string Deviation_HintIQR {
            get {
                return ResourceManager.GetString("Deviation.HintIQR", resourceCulture);
            }
        }
        
        internal static string Deviation_HintLogarit {
            get {
                return ResourceManager.GetString("Deviation.HintLogarit", resourceCulture);
            }
        }
        
        internal static string Deviation_language {
            get {
                return ResourceManager.GetString("Deviation_language", resourceCulture);
            }
        }
        
        internal static string Disabled {
            get {
                return ResourceManager.GetString("Disabled", resourceCulture);
            }
        }
        
        internal static string Do_Not_Permission_With_Path {
            get {
                return ResourceManager.GetString("Do_Not_Permission_With_Path", resourceCulture);
            }
        }
        
        internal static string Document_Invalid_File {
            get {
                return ResourceManager.GetString("Document.Invalid_File", resourceCulture);
            }
        }
        
        internal static string Document_language {
            get {
                return ResourceManager.GetString("Document_language", resourceCulture);
            }
        }
        
        internal static string Document_Validate_Empty_Document {
            get {
                return ResourceManager.GetString("Document.Validate_Empty_Document", resourceCulture);
            }
        }
        
        internal static string Drive_AccessDeny {
            get {
                return ResourceManager.GetString("Drive.AccessDeny", resourceCulture);
            }
        }
        
        internal static string Drive_AuthFailed {
            get {
                return ResourceManager.GetString("Drive.AuthFailed", resourceCulture);
            }
        }
        
        internal static string Drive_BrowserNotFound {
            get {
                return ResourceManager.GetString("Drive.BrowserNotFound", resourceCulture);
            }
        }
        
        internal static string Drive_CannotImportClearedCacheFile {
            get {
                return ResourceManager.GetString("Drive.CannotImportClearedCacheFile", resourceCulture);
            }
        }
        
        internal static string Drive_ChosenBothFileFolder {
            get {
                return ResourceManager.GetString("Drive.ChosenBothFileFolder", resourceCulture);
            }
        }
        
        internal static string Drive_ChosenMultipleFileType {
            get {
                return ResourceManager.GetString("Drive.ChosenMultipleFileType", resourceCulture);
            }
        }
        
        internal static string Drive_CloseBrowserTabTip {
            get {
                return ResourceManager.GetString("Drive.CloseBrowserTabTip", resourceCulture);
            }
        }
        
        internal static string Drive_DiskSpaceNotEnough {
            get {
                return ResourceManager.GetString("Drive.DiskSpaceNotEnough", resourceCulture);
            }
        }
        
        internal static string Drive_DownloadError {
            get {
                return ResourceManager.GetString("Drive.DownloadError", resourceCulture);
            }
        }
        
        internal static string Drive_DriveProviderError500 {
            get {
                return ResourceManager.GetString("Drive.DriveProviderError500", resourceCulture);
            }
        }
        
        internal static string Drive_Header_FileName {
            get {
                return ResourceManager.GetString("Drive.Header_FileName", resourceCulture);
            }
        }
        
        internal static string Drive_Header_Path {
            get {
                return ResourceManager.GetString("Drive.Header_Path", resourceCulture);
            }
        }
        
        internal static string Drive_Header_Progress {
            get {
                return ResourceManager.GetString("Drive.Header_Progress", resourceCulture);
            }
        }
        
        internal static string Drive_Header_Status {
            get {
                return ResourceManager.GetString("Drive.Header_Status", resourceCulture);
            }
        }
        
        internal static string Drive_LinkIsEmpty {
            get {
                return ResourceManager.GetString("Drive.LinkIsEmpty", resourceCulture);
            }
        }
        
        internal static string Drive_LoginSuccess {
            get {
                return ResourceManager.GetString("Drive.LoginSuccess", resourceCulture);
            }
        }
        
        internal static string Drive_NetworkSocketError {
            get {
                return ResourceManager.GetString("Drive.NetworkSocketError", resourceCulture);
            }
        }
        
        internal static string Drive_Status_Completed {
            get {
                return ResourceManager.GetString("Drive.Status_Completed", resourceCulture);
            }
        }
        
        internal static string Drive_Status_Downloading {
            get {
                return ResourceManager.GetString("Drive.Status_Downloading", resourceCulture);
            }
        }
        
        internal static string Drive_Status_Error {
            get {
                return ResourceManager.GetString("Drive.Status_Error", resourceCulture);
            }
        }
        
        internal static string Drive_TargetFileOfUrlIsNotSupport {
            get {
                return ResourceManager.GetString("Drive.TargetFileOfUrlIsNotSupport", resourceCulture);
            }
        }
        
        internal static string Drive_TargetFileOrFolderDeleted {
            get {
                return ResourceManager.GetString("Drive.TargetFileOrFolderDeleted", resourceCulture);
            }
        }
        
        internal static string Drive_TargetFileOrFolderNotFound {
            get {
                return ResourceManager.GetString("Drive.TargetFileOrFolderNotFound", resourceCulture);
            }
        }
        
        internal static string Drive_UnauthorizedAccessException {
            get {
                return ResourceManager.GetString("Drive.UnauthorizedAccessException", resourceCulture);
            }
        }
        
        internal static string Drive_UrlError404 {
            get {
                return ResourceManager.GetString("Drive.UrlError404", resourceCulture);
            }
        }
        
        internal static string Drive_UrlNotSupport {
            get {
                return ResourceManager.GetString("Drive.UrlNotSupport", resourceCulture);
            }
        }
        
        internal static string Drive_UserActionError400 {
            get {
                return ResourceManager.GetString("Drive.UserActionError400", resourceCulture);
            }
        }
        
        internal static string Drive_UserCanceled {
            get {
                return ResourceManager.GetString("Drive.UserCanceled", resourceCulture);
            }
        }
        
        internal static string Drive_UserMustChoseAtleastOneItem {
            get {
                return ResourceManager.GetString("Drive.UserMustChoseAtleastOneItem", resourceCulture);
            }
        }
        
        internal static string Drive_UserPermissionError403 {
            get {
                return ResourceManager.GetString("Drive.UserPermissionError403", resourceCulture);
            }
        }
        
        internal static string Drive_UserSessionError401 {
            get {
                return ResourceManager.GetString("Drive.UserSessionError401", resourceCulture);
            }
        }
        
        internal static string Driver_FolderHasNoValidFile {
            get {
                return ResourceManager.GetString("Driver.FolderHasNoValidFile", resourceCulture);
            }
        }
        
        internal static string Driver_LinkTypeNotMatch {
            get {
                return ResourceManager.GetString("Driver.LinkTypeNotMatch", resourceCulture);
            }
        }
        
        internal static string Duplicate_result {
            get {
                return ResourceManager.GetString("Duplicate_result", resourceCulture);
            }
        }
        
        internal static string Duplicate_Title {
            get {
                return ResourceManager.GetString("Duplicate_Title", resourceCulture);
            }
        }
        
        internal static string Duplicates_language {
            get {
                return ResourceManager.GetString("Duplicates_language", resourceCulture);
            }
        }
        
        internal static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        internal static string EnvironmentSettings {
            get {
                return ResourceManager.GetString("EnvironmentSettings", resourceCulture);
            }
        }
        
        internal static string Error_504_Gateway_Timeout {
            get {
                return ResourceManager.GetString("Error_504_Gateway_Timeout", resourceCulture);
            }
        }
        
        internal static string Error_Aggregate_Field {
            get {
                return ResourceManager.GetString("Error_Aggregate_Field", resourceCulture);
            }
        }
    }
}
