namespace GarbeRa.UI.Properties {
    internal partial class Languages {
        
        /// <summary>
        ///   Looks up a localized string similar to Do not select.
        /// </summary>
        internal static string Radio_Subtotal_Do_Not_Select {
            get {
                return ResourceManager.GetString("Radio.Subtotal_Do_Not_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select.
        /// </summary>
        internal static string Radio_Subtotal_Select {
            get {
                return ResourceManager.GetString("Radio.Subtotal_Select", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not specify.
        /// </summary>
        internal static string rdDoNotSpecify {
            get {
                return ResourceManager.GetString("rdDoNotSpecify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify.
        /// </summary>
        internal static string rdSpecify {
            get {
                return ResourceManager.GetString("rdSpecify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ref Proj.
        /// </summary>
        internal static string Reference_Number {
            get {
                return ResourceManager.GetString("Reference_Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reference project does not exist.
        /// </summary>
        internal static string Reference_project_does_not_exist {
            get {
                return ResourceManager.GetString("Reference_project_does_not_exist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete the &apos;{0}&apos; project?.
        /// </summary>
        internal static string ReferenceManagerForm_DeleteReferenceProjectConfirm {
            get {
                return ResourceManager.GetString("ReferenceManagerForm.DeleteReferenceProjectConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot reference path of the current project.
        /// </summary>
        internal static string ReferenceProjectForm_NotReferenceCurrentProject {
            get {
                return ResourceManager.GetString("ReferenceProjectForm.NotReferenceCurrentProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project name already exists.
        /// </summary>
        internal static string ReferenceProjectForm_ProjectNameExists {
            get {
                return ResourceManager.GetString("ReferenceProjectForm.ProjectNameExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path of mivenor file does not exist.
        /// </summary>
        internal static string ReferenceProjectForm_MivenorPathExists {
            get {
                return ResourceManager.GetString("ReferenceProjectForm.MivenorPathExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refesh Data Chart.
        /// </summary>
        internal static string RefreshDataChart {
            get {
                return ResourceManager.GetString("RefreshDataChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid use of backreference.
        /// </summary>
        internal static string Regex_Error_Backref {
            get {
                return ResourceManager.GetString("Regex_Error_Backref", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid braces such as {} or {,1}.
        /// </summary>
        internal static string Regex_Error_Badbrace {
            get {
                return ResourceManager.GetString("Regex_Error_Badbrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Using repetition operator on an unrepeatable element such as &apos;a.&apos; or &apos;(?i)&apos;.
        /// </summary>
        internal static string Regex_Error_Badrepeat {
            get {
                return ResourceManager.GetString("Regex_Error_Badrepeat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing closing brace.
        /// </summary>
        internal static string Regex_Error_Brace {
            get {
                return ResourceManager.GetString("Regex_Error_Brace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing closing bracket.
        /// </summary>
        internal static string Regex_Error_Brack {
            get {
                return ResourceManager.GetString("Regex_Error_Brack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid character range such as a-Z, used Invariant Culture.
        /// </summary>
        internal static string Regex_Error_Collate {
            get {
                return ResourceManager.GetString("Regex_Error_Collate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression too complex.
        /// </summary>
        internal static string Regex_Error_Complexity {
            get {
                return ResourceManager.GetString("Regex_Error_Complexity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid character class.
        /// </summary>
        internal static string Regex_Error_Ctype {
            get {
                return ResourceManager.GetString("Regex_Error_Ctype", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid escape of a non-alphanumeric character with a backslash.
        /// </summary>
        internal static string Regex_Error_Escape {
            get {
                return ResourceManager.GetString("Regex_Error_Escape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unrecognized Grouping construct using a &apos;?&apos; after an open paren.
        /// </summary>
        internal static string Regex_Error_Paren {
            get {
                return ResourceManager.GetString("Regex_Error_Paren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A translation range is malformed such as using a dash as the start or end character.
        /// </summary>
        internal static string Regex_Error_Range {
            get {
                return ResourceManager.GetString("Regex_Error_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid backslash at end of expression.
        /// </summary>
        internal static string Regex_Error_Space {
            get {
                return ResourceManager.GetString("Regex_Error_Space", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Missing closing parenthesis.
        /// </summary>
        internal static string Regex_Error_Stack {
            get {
                return ResourceManager.GetString("Regex_Error_Stack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pattern Error.
        /// </summary>
        internal static string Regex_Pattern_Error {
            get {
                return ResourceManager.GetString("Regex_Pattern_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rename File.
        /// </summary>
        internal static string RenameField_Languages {
            get {
                return ResourceManager.GetString("RenameField_Languages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Require entering search field.
        /// </summary>
        internal static string Requires_Entering_A_Search_Field {
            get {
                return ResourceManager.GetString("Requires_Entering_A_Search_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample.
        /// </summary>
        internal static string Sample_language {
            get {
                return ResourceManager.GetString("Sample_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This row will not be show? Because the amount of sample size is bigger than total row?.
        /// </summary>
        internal static string Sample_Size_Bigger_Total_Row {
            get {
                return ResourceManager.GetString("Sample_Size_Bigger_Total_Row", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sample evaluation.
        /// </summary>
        internal static string SampleEvaluation_language {
            get {
                return ResourceManager.GetString("SampleEvaluation_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field size must be {0} or more.
        /// </summary>
        internal static string SampleSize_ColumnHasError {
            get {
                return ResourceManager.GetString("SampleSize.ColumnHasError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter acceptable error rate.
        /// </summary>
        internal static string Sampling_AllowableErrorAmountRequired {
            get {
                return ResourceManager.GetString("Sampling.AllowableErrorAmountRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Degree of Reliability:.
        /// </summary>
        internal static string Sampling_DegreeOfReliabilityLbl {
            get {
                return ResourceManager.GetString("Sampling.DegreeOfReliabilityLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deviation Rate:.
        /// </summary>
        internal static string Sampling_DeviationRateLbl {
            get {
                return ResourceManager.GetString("Sampling.DeviationRateLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Error must smaller than sample size.
        /// </summary>
        internal static string Sampling_ErroneousAmountInvalid {
            get {
                return ResourceManager.GetString("Sampling.ErroneousAmountInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allowable number of errors(x1) and accepted amount(x2) do not meet (x2&gt;x1).
        /// </summary>
        internal static string Sampling_ErrorAmountInvalid {
            get {
                return ResourceManager.GetString("Sampling.ErrorAmountInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter acceptable error amount.
        /// </summary>
        internal static string Sampling_ErrorAmountRequired {
            get {
                return ResourceManager.GetString("Sampling.ErrorAmountRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Errors:.
        /// </summary>
        internal static string Sampling_ErrorRecordLbl {
            get {
                return ResourceManager.GetString("Sampling.ErrorRecordLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter expected error amount.
        /// </summary>
        internal static string Sampling_ExpectedErrorAmountRequired {
            get {
                return ResourceManager.GetString("Sampling.ExpectedErrorAmountRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter expected error rate.
        /// </summary>
        internal static string Sampling_ExpectedErrorRateRequired {
            get {
                return ResourceManager.GetString("Sampling.ExpectedErrorRateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter assumed error rate.
        /// </summary>
        internal static string Sampling_FallacyRequired {
            get {
                return ResourceManager.GetString("Sampling.FallacyRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter sampling interval.
        /// </summary>
        internal static string Sampling_IntervalValueRequired {
            get {
                return ResourceManager.GetString("Sampling.IntervalValueRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of errors must be less than the total record count.
        /// </summary>
        internal static string Sampling_NumberOfErrorsInvalid {
            get {
                return ResourceManager.GetString("Sampling.NumberOfErrorsInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter number of exceptions.
        /// </summary>
        internal static string Sampling_NumberOfErrorsRequired {
            get {
                return ResourceManager.GetString("Sampling.NumberOfErrorsRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The audit population must be less than or equal to the total record count.
        /// </summary>
        internal static string Sampling_PopulationInvalid {
            get {
                return ResourceManager.GetString("Sampling.PopulationInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter audit population.
        /// </summary>
        internal static string Sampling_PopulationRequired {
            get {
                return ResourceManager.GetString("Sampling.PopulationRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recorded amount of an item must be less than population amount.
        /// </summary>
        internal static string Sampling_RecordedAmountOfItemInvalid {
            get {
                return ResourceManager.GetString("Sampling.RecordedAmountOfItemInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimal sample size:.
        /// </summary>
        internal static string Sampling_SampleSizeRequired {
            get {
                return ResourceManager.GetString("Sampling.SampleSizeRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sampling:.
        /// </summary>
        internal static string Sampling_SizeLbl {
            get {
                return ResourceManager.GetString("Sampling.SizeLbl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter the maximum deviation rate.
        /// </summary>
        internal static string Sampling_TolerableErrorRateRequired {
            get {
                return ResourceManager.GetString("Sampling.TolerableErrorRateRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trust Value:.
        /// </summary>
        internal static string Sampling_TrustLevelInvalid {
            get {
                return ResourceManager.GetString("Sampling.TrustLevelInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save Table Location.
        /// </summary>
        internal static string Save_location {
            get {
                return ResourceManager.GetString("Save_location", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Screen sharing session is being connected...
        /// </summary>
        internal static string Screen_Text {
            get {
                return ResourceManager.GetString("Screen_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Script.
        /// </summary>
        internal static string Scripting_language {
            get {
                return ResourceManager.GetString("Scripting_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for file name.
        /// </summary>
        internal static string Search_File_Name {
            get {
                return ResourceManager.GetString("Search_File_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for file name or table name.
        /// </summary>
        internal static string Search_File_Or_Table {
            get {
                return ResourceManager.GetString("Search_File_Or_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search for table name in Script.
        /// </summary>
        internal static string Search_Table_in_Script {
            get {
                return ResourceManager.GetString("Search_Table_in_Script", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sequence.
        /// </summary>
        internal static string Sequence_language {
            get {
                return ResourceManager.GetString("Sequence_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We check port {0} to connect and got error &quot;{1}&quot;, please check firewall setting and relay port before make sure&quot;, thank you for using.
        /// </summary>
        internal static string SOCKET_WARNING_MESSAGE {
            get {
                return ResourceManager.GetString("SOCKET_WARNING_MESSAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sort.
        /// </summary>
        internal static string Sort_language {
            get {
                return ResourceManager.GetString("Sort_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stratify.
        /// </summary>
        internal static string Stratify_language {
            get {
                return ResourceManager.GetString("Stratify_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Successfully downloaded the update file to the specified location..
        /// </summary>
        internal static string succeed_download_update_app {
            get {
                return ResourceManager.GetString("succeed.download.update.app", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Success!.
        /// </summary>
        internal static string Success_Label {
            get {
                return ResourceManager.GetString("Success_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Looks up a localized string similar to Field not specified.
        /// </summary>
        internal static string Summary__Aggregation_Field {
            get {
                return ResourceManager.GetString("Summary. Aggregation_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary.
        /// </summary>
        internal static string Summary_language {
            get {
                return ResourceManager.GetString("Summary_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ref No.
        /// </summary>
        internal static string Summary_Reference_number {
            get {
                return ResourceManager.GetString("Summary_Reference_number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error Query Statement!.
        /// </summary>
        internal static string Syntax_Document_Script_Is_Incorrect {
            get {
                return ResourceManager.GetString("Syntax_Document_Script_Is_Incorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synthetic.
        /// </summary>
        internal static string Synthetic_language {
            get {
                return ResourceManager.GetString("Synthetic_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table name contains illegal characters (cannot have any of the characters below) &apos;[], *\\\?:/@\&lt;\&gt;|=~!.
        /// </summary>
        internal static string Table_name_contains_illegal_characters {
            get {
                return ResourceManager.GetString("Table_name_contains_illegal_characters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table does not exist.
        /// </summary>
        internal static string Table_TableNotExist {
            get {
                return ResourceManager.GetString("Table.TableNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all.
        /// </summary>
        internal static string TabPage_Btn_Close_All_Tooltip {
            get {
                return ResourceManager.GetString("TabPage.Btn_Close_All_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string TabPage_Btn_Left_Tooltip {
            get {
                return ResourceManager.GetString("TabPage.Btn_Left_Tooltip", resourceCulture);
            }
        }

        internal static string TabPage_Btn_Right_Tooltip {
            get {
                return ResourceManager.GetString("TabPage.Btn_Right_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window list.
        /// </summary>
        internal static string TabPage_Btn_Show_Tabpage_Tooltip {
            get {
                return ResourceManager.GetString("TabPage.Btn_Show_Tabpage_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Doc.
        /// </summary>
        internal static string TabPage_Document {
            get {
                return ResourceManager.GetString("TabPage_Document", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all but pinned tab.
        /// </summary>
        internal static string TabPageContextMenuCloseAllButPinned {
            get {
                return ResourceManager.GetString("TabPageContextMenuCloseAllButPinned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all tabs.
        /// </summary>
        internal static string TabPageContextMenuCloseAllTabs {
            get {
                return ResourceManager.GetString("TabPageContextMenuCloseAllTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close other tabs.
        /// </summary>
        internal static string TabPageContextMenuCloseOtherTabs {
            get {
                return ResourceManager.GetString("TabPageContextMenuCloseOtherTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close this tab.
        /// </summary>
        internal static string TabPageContextMenuCloseThisTab {
            get {
                return ResourceManager.GetString("TabPageContextMenuCloseThisTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pin tab.
        /// </summary>
        internal static string TabPageContextMenuPinTab {
            get {
                return ResourceManager.GetString("TabPageContextMenuPinTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UnPin tab.
        /// </summary>
        internal static string TabPageContextMenuUnPinTab {
            get {
                return ResourceManager.GetString("TabPageContextMenuUnPinTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to task {0} already exists.
        /// </summary>
        internal static string TaskScheduler_task_already_exists {
            get {
                return ResourceManager.GetString("TaskScheduler.task_already_exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to task {0} not found.
        /// </summary>
        internal static string TaskScheduler_task_not_found {
            get {
                return ResourceManager.GetString("TaskScheduler.task_not_found", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data is empty.
        /// </summary>
        internal static string Template_Empty_Data {
            get {
                return ResourceManager.GetString("Template_Empty_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template Import.
        /// </summary>
        internal static string Template_Import {
            get {
                return ResourceManager.GetString("Template_Import", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot reference absolute path mivenor file in the project.
        /// </summary>
        internal static string Template_import_not_relative_path {
            get {
                return ResourceManager.GetString("Template_import_not_relative_path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From Template.
        /// </summary>
        internal static string TemplateImport_language {
            get {
                return ResourceManager.GetString("TemplateImport_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split from field not specified?.
        /// </summary>
        internal static string TextSplit_Empty_Split_Field {
            get {
                return ResourceManager.GetString("TextSplit.Empty_Split_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field you specify to split by does not support splitting or there is a mistake in the syntax?.
        /// </summary>
        internal static string TextSplit_Invalid_Delimiter {
            get {
                return ResourceManager.GetString("TextSplit.Invalid_Delimiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Split Field.
        /// </summary>
        internal static string TextSplit_language {
            get {
                return ResourceManager.GetString("TextSplit_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to cannot reference absolute path.
        /// </summary>
        internal static string This_is_not_relative_path {
            get {
                return ResourceManager.GetString("This_is_not_relative_path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to download update app.
        /// </summary>
        internal static string title_download_update_app {
            get {
                return ResourceManager.GetString("title.download.update.app", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switch worksheets to import.
        /// </summary>
        internal static string TitleExcelFolderImport_SheetSelect {
            get {
                return ResourceManager.GetString("TitleExcelFolderImport.SheetSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting Field For Table {0} With Folder Data Source.
        /// </summary>
        internal static string TitleFolferImport_FieldSetting {
            get {
                return ResourceManager.GetString("TitleFolferImport.FieldSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Tables To Import.
        /// </summary>
        internal static string TitleImportFormAccess {
            get {
                return ResourceManager.GetString("TitleImportFormAccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From Text (Csv).
        /// </summary>
        internal static string TitleImportFormCsv {
            get {
                return ResourceManager.GetString("TitleImportFormCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From Mail (Email).
        /// </summary>
        internal static string TitleImportFormEmail {
            get {
                return ResourceManager.GetString("TitleImportFormEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Sheet To Import.
        /// </summary>
        internal static string TitleImportFormExcel {
            get {
                return ResourceManager.GetString("TitleImportFormExcel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import From Xml (Xml).
        /// </summary>
        internal static string TitleImportFormXML {
            get {
                return ResourceManager.GetString("TitleImportFormXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting Field.
        /// </summary>
        internal static string TitleImportSettingField {
            get {
                return ResourceManager.GetString("TitleImportSettingField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintain Table.
        /// </summary>
        internal static string TitleMaintainTableForm {
            get {
                return ResourceManager.GetString("TitleMaintainTableForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Setting File.
        /// </summary>
        internal static string TitleTextFileFolderImport_Settingfile {
            get {
                return ResourceManager.GetString("TitleTextFileFolderImport.Settingfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Option.
        /// </summary>
        internal static string ToolSettingMenuItemText {
            get {
                return ResourceManager.GetString("ToolSettingMenuItemText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add New Field.
        /// </summary>
        internal static string ToolTip_AddNewField {
            get {
                return ResourceManager.GetString("ToolTip.AddNewField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string ToolTip_Apply {
            get {
                return ResourceManager.GetString("ToolTip.Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculator Builder.
        /// </summary>
        internal static string ToolTip_CalculatorBuilder {
            get {
                return ResourceManager.GetString("ToolTip.CalculatorBuilder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear.
        /// </summary>
        internal static string ToolTip_Clear {
            get {
                return ResourceManager.GetString("ToolTip.Clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create New Folder.
        /// </summary>
        internal static string ToolTip_CreateNewFolder {
            get {
                return ResourceManager.GetString("ToolTip.CreateNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create New Script.
        /// </summary>
        internal static string ToolTip_CreateNewScript {
            get {
                return ResourceManager.GetString("ToolTip.CreateNewScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Script.
        /// </summary>
        internal static string ToolTip_CreateScript {
            get {
                return ResourceManager.GetString("ToolTip.CreateScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Field.
        /// </summary>
        internal static string ToolTip_DeleteField {
            get {
                return ResourceManager.GetString("ToolTip.DeleteField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Add New Field.
        /// </summary>
        internal static string ToolTip_EditAddNewField {
            get {
                return ResourceManager.GetString("ToolTip.EditAddNewField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Title Item.
        /// </summary>
        internal static string ToolTip_EditItem {
            get {
                return ResourceManager.GetString("ToolTip.EditItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execute Script.
        /// </summary>
        internal static string ToolTip_ExecuteScript {
            get {
                return ResourceManager.GetString("ToolTip.ExecuteScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expression Builder.
        /// </summary>
        internal static string ToolTip_ExpressionBuilder {
            get {
                return ResourceManager.GetString("ToolTip.ExpressionBuilder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open Folder Explorer.
        /// </summary>
        internal static string ToolTip_Folder_Explorer {
            get {
                return ResourceManager.GetString("ToolTip_Folder_Explorer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main Tain Table.
        /// </summary>
        internal static string ToolTip_MainTainTable {
            get {
                return ResourceManager.GetString("ToolTip.MainTainTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Refresh.
        /// </summary>
        internal static string ToolTip_Refresh {
            get {
                return ResourceManager.GetString("ToolTip.Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search.
        /// </summary>
        internal static string ToolTip_Search {
            get {
                return ResourceManager.GetString("ToolTip_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send Table To Nova.
        /// </summary>
        internal static string ToolTip_Send_Table_Nova {
            get {
                return ResourceManager.GetString("ToolTip.Send_Table_Nova", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send Table To Nova Specify Script.
        /// </summary>
        internal static string ToolTip_Send_Table_Nova_Specify {
            get {
                return ResourceManager.GetString("ToolTip.Send_Table_Nova_Specify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Table Save Destination.
        /// </summary>
        internal static string ToolTip_TableSaveDestination {
            get {
                return ResourceManager.GetString("ToolTip.TableSaveDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 10 minutes.
        /// </summary>
        internal static string TriggerSettingsForm_10Minute {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.10Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 12 Hour.
        /// </summary>
        internal static string TriggerSettingsForm_12Hour {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.12Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 15 Minute.
        /// </summary>
        internal static string TriggerSettingsForm_15Minute {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.15Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Day.
        /// </summary>
        internal static string TriggerSettingsForm_1Day {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.1Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Hour.
        /// </summary>
        internal static string TriggerSettingsForm_1Hour {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.1Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1 Minute.
        /// </summary>
        internal static string TriggerSettingsForm_1Minute {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.1Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 2 Hour.
        /// </summary>
        internal static string TriggerSettingsForm_2Hour {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.2Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 30 Minute.
        /// </summary>
        internal static string TriggerSettingsForm_30Minute {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.30Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 30 Second.
        /// </summary>
        internal static string TriggerSettingsForm_30Second {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.30Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3 Day.
        /// </summary>
        internal static string TriggerSettingsForm_3Day {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.3Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 4 Hour.
        /// </summary>
        internal static string TriggerSettingsForm_4Hour {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.4Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 5 Minute.
        /// </summary>
        internal static string TriggerSettingsForm_5Minute {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.5Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 8 Hour.
        /// </summary>
        internal static string TriggerSettingsForm_8Hour {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.8Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to April.
        /// </summary>
        internal static string TriggerSettingsForm_April {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to August.
        /// </summary>
        internal static string TriggerSettingsForm_August {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to December.
        /// </summary>
        internal static string TriggerSettingsForm_December {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start time has expired.
        /// </summary>
        internal static string TriggerSettingsForm_error_start_time_later_time_it_expires {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.error_start_time_later_time_it_expires", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to February.
        /// </summary>
        internal static string TriggerSettingsForm_February {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First week of month.
        /// </summary>
        internal static string TriggerSettingsForm_FirstWeekOfMonth {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.FirstWeekOfMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fourth week of month.
        /// </summary>
        internal static string TriggerSettingsForm_FourthWeekOfMonth {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.FourthWeekOfMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Friday.
        /// </summary>
        internal static string TriggerSettingsForm_Friday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Indefinitely.
        /// </summary>
        internal static string TriggerSettingsForm_Indefinitely {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Indefinitely", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The repetition interval must be less than or equal to the repetition duration.
        /// </summary>
        internal static string TriggerSettingsForm_invalid_repetition_interval {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.invalid_repetition_interval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to January.
        /// </summary>
        internal static string TriggerSettingsForm_January {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to July.
        /// </summary>
        internal static string TriggerSettingsForm_July {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to June.
        /// </summary>
        internal static string TriggerSettingsForm_June {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last week of month.
        /// </summary>
        internal static string TriggerSettingsForm_LastWeekOfMonth {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.LastWeekOfMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to March.
        /// </summary>
        internal static string TriggerSettingsForm_March {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to May.
        /// </summary>
        internal static string TriggerSettingsForm_May {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Monday.
        /// </summary>
        internal static string TriggerSettingsForm_Monday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to November.
        /// </summary>
        internal static string TriggerSettingsForm_November {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to October.
        /// </summary>
        internal static string TriggerSettingsForm_October {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saturday.
        /// </summary>
        internal static string TriggerSettingsForm_Saturday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Second week of month.
        /// </summary>
        internal static string TriggerSettingsForm_SecondWeekOfMonth {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.SecondWeekOfMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to September.
        /// </summary>
        internal static string TriggerSettingsForm_September {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sunday.
        /// </summary>
        internal static string TriggerSettingsForm_Sunday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Third week of month.
        /// </summary>
        internal static string TriggerSettingsForm_ThirdWeekOfMonth {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.ThirdWeekOfMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thursday.
        /// </summary>
        internal static string TriggerSettingsForm_Thursday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tuesday.
        /// </summary>
        internal static string TriggerSettingsForm_Tuesday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wednesday.
        /// </summary>
        internal static string TriggerSettingsForm_Wednesday {
            get {
                return ResourceManager.GetString("TriggerSettingsForm.Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CRLF.
        /// </summary>
        internal static string Type_Break_Line_CRLF {
            get {
                return ResourceManager.GetString("Type_Break_Line_CRLF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LF.
        /// </summary>
        internal static string Type_Break_Line_LF {
            get {
                return ResourceManager.GetString("Type_Break_Line_LF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to open table.
        /// </summary>
        internal static string Unable_open_table {
            get {
                return ResourceManager.GetString("Unable_open_table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unfreeze every pane.
        /// </summary>
        internal static string UnfreezeMenuTooltip {
            get {
                return ResourceManager.GetString("UnfreezeMenuTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to user declined overwrite table.
        /// </summary>
        internal static string User_Declined_Overwrite_Table {
            get {
                return ResourceManager.GetString("User_Declined_Overwrite_Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate the text used to export content.
        /// </summary>
        internal static string validate_export_strings {
            get {
                return ResourceManager.GetString("validate_export_strings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initial value is empty..
        /// </summary>
        internal static string Validate_Initvalue_Empty {
            get {
                return ResourceManager.GetString("Validate.Initvalue.Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum must be greater than or equal to 1?.
        /// </summary>
        internal static string Validate_max_page {
            get {
                return ResourceManager.GetString("Validate_max_page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum must be greater than or equal to 1?.
        /// </summary>
        internal static string Validate_min_page {
            get {
                return ResourceManager.GetString("Validate_min_page", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Verify.
        /// </summary>
        internal static string Verify_language {
            get {
                return ResourceManager.GetString("Verify_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking for updates.
        /// </summary>
        internal static string version_checking {
            get {
                return ResourceManager.GetString("version_checking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed Field.
        /// </summary>
        internal static string VStack_Fixed_Field {
            get {
                return ResourceManager.GetString("VStack.Fixed_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vertical Stack.
        /// </summary>
        internal static string VStack_language {
            get {
                return ResourceManager.GetString("VStack_language", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fixed Field requires Input?.
        /// </summary>
        internal static string VStack_Required_Fixed_Field {
            get {
                return ResourceManager.GetString("VStack.Required_Fixed_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack Field requires Input?.
        /// </summary>
        internal static string VStack_Required_Stack_Field {
            get {
                return ResourceManager.GetString("VStack.Required_Stack_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicate field is not allowed (T, D, V, R).
        /// </summary>
        internal static string VStack_Validate_Duplicate_Field {
            get {
                return ResourceManager.GetString("VStack.Validate_Duplicate_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stack Field.
        /// </summary>
        internal static string VStack_Vertical_Stack_Field {
            get {
                return ResourceManager.GetString("VStack.Vertical_Stack_Field", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are currently using a trial version. You can reactivate your Draveto product to generate a record up to {0} row?.
        /// </summary>
        internal static string warning_maximum_error_limit {
            get {
                return ResourceManager.GetString("warning_maximum_error_limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result may not match the requirements please insert again.
        /// </summary>
        internal static string Warning_Message_Difference_Percentage_Fuzzydup {
            get {
                return ResourceManager.GetString("Warning_Message_Difference_Percentage_Fuzzydup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot change level, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Different_Threshold {
            get {
                return ResourceManager.GetString("Warning_Message_Different_Threshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Codepage cannot change, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_encodes_different {
            get {
                return ResourceManager.GetString("Warning_Message_encodes_different", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percent of Complement cannot change, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Group_Complement {
            get {
                return ResourceManager.GetString("Warning_Message_Group_Complement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required deviation pattern, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Group_Deviation {
            get {
                return ResourceManager.GetString("Warning_Message_Group_Deviation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required duplicate pattern, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Group_Duplicates {
            get {
                return ResourceManager.GetString("Warning_Message_Group_Duplicates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required fuzzy match pattern, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Group_Fuzzydup {
            get {
                return ResourceManager.GetString("Warning_Message_Group_Fuzzydup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Required key length, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Group_Keyword_Extract {
            get {
                return ResourceManager.GetString("Warning_Message_Group_Keyword_Extract", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other activation not limited capacity, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Other_Fuzzydup {
            get {
                return ResourceManager.GetString("Warning_Message_Other_Fuzzydup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of range, result set contains all records.
        /// </summary>
        internal static string Warning_Message_Out_Side_Limit {
            get {
                return ResourceManager.GetString("Warning_Message_Out_Side_Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current project being used, new operations scripting will not be related?.
        /// </summary>
        internal static string Warning_Message_Project_Opened {
            get {
                return ResourceManager.GetString("Warning_Message_Project_Opened", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maxsize capacity cannot change, makes conditional input does not conform.
        /// </summary>
        internal static string Warning_Message_Result_Size_Fuzzydup {
            get {
                return ResourceManager.GetString("Warning_Message_Result_Size_Fuzzydup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name does not have Excel file extension.
        /// </summary>
        internal static string Warning_Message_Template_File_Invalid_Format {
            get {
                return ResourceManager.GetString("Warning_Message_Template_File_Invalid_Format", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File name to import was not available.
        /// </summary>
        internal static string Warning_Message_Template_File_Not_Exists {
            get {
                return ResourceManager.GetString("Warning_Message_Template_File_Not_Exists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field in Table Nova {0} not available, order does not match Column.
        /// </summary>
        internal static string Warning_Message_Unavailable_Nova {
            get {
                return ResourceManager.GetString("Warning_Message_Unavailable_Nova", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data in the table Nova.
        /// </summary>
        internal static string Warning_Nova_Empty_Data {
            get {
                return ResourceManager.GetString("Warning_Nova_Empty_Data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Data Structure.
        /// </summary>
        internal static string Xml_Data_Structure {
            get {
                return ResourceManager.GetString("Xml_Data_Structure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error to parse string to Xml structure.
        /// </summary>
        internal static string Xml_Error_Parse {
            get {
                return ResourceManager.GetString("Xml_Error_Parse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error parsing.
        /// </summary>
        internal static string Xml_error_parsing {
            get {
                return ResourceManager.GetString("Xml.error_parsing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid Xml syntax.
        /// </summary>
        internal static string Xml_invalid_syntax {
            get {
                return ResourceManager.GetString("Xml.invalid_syntax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate Syntax.
        /// </summary>
        internal static string Xml_validateSyntax {
            get {
                return ResourceManager.GetString("Xml.validateSyntax", resourceCulture);
            }
        }
    }
}
