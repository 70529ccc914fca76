namespace GarbeRa.UI.Properties
{
    // Keys the code reads through Languages that no Languages.*.Designer.cs file declares.
    // Each reads the key of its own name, as the generated properties do.
    internal partial class Languages
    {
        /// <summary>
        /// Each getter looks up its string on every read with resourceCulture, so a changed culture
        /// applies from the next read. The literal, not the property name, is what the lookup uses:
        /// renaming the property keeps the lookup working, while changing the literal needs a
        /// matching resource entry. ResourceManager.GetString returns null when no entry of that
        /// name is found.
        /// </summary>
        internal static string Filter_AllFilter {
            get {
                return ResourceManager.GetString("Filter_AllFilter", resourceCulture);
            }
        }

        /// <summary>
        /// Find set: a group box caption, four lbl texts, four lblExplain texts and one lblOther
        /// text. The set is read by numbered key names, so numbering must stay consecutive per
        /// function.
        /// </summary>
        internal static string FunctionsForm_Find_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lbl3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lbl4_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lbl4_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lblExplain3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lblExplain3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lblExplain4_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lblExplain4_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Find_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Find_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Between set: caption, three lbl, three lblExplain and one lblOther. The key layout
        /// follows Find.
        /// </summary>
        internal static string FunctionsForm_Between_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lbl3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lblExplain3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lblExplain3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Between_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Between_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// At set: caption, three lbl, three lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_At_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lbl3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lblExplain3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lblExplain3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_At_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_At_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Occurs set: caption, two lbl, two lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_Occurs_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Occurs_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Occurs_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Occurs_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Occurs_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Occurs_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Occurs_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Hour, Minute, Month, Day, INT, Maximum, Minimum and ABS each hold the same four keys:
        /// caption, lbl1, lblExplain1 and lblOther1.
        /// </summary>
        internal static string FunctionsForm_Hour_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Hour_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Hour_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Hour_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Hour_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Hour_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Hour_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Hour_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minute_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minute_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minute_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minute_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minute_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minute_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minute_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minute_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Month_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Month_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Month_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Month_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Month_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Month_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Month_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Month_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Day_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Day_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Day_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Day_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Day_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Day_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Day_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Day_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_INT_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_INT_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_INT_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_INT_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_INT_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_INT_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_INT_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_INT_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Maximum_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Maximum_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Maximum_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Maximum_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Maximum_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Maximum_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Maximum_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Maximum_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minimum_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minimum_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minimum_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minimum_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minimum_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minimum_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Minimum_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Minimum_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_ABS_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_ABS_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_ABS_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_ABS_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_ABS_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_ABS_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_ABS_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_ABS_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Ctodt set: caption, three lbl, three lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_Ctodt_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lbl3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lblExplain3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lblExplain3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Ctodt_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Ctodt_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Age, Length, JIS and Mod each hold caption, two lbl, two lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_Age_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Age_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Age_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Age_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Age_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Age_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Age_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Length_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Length_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_JIS_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_JIS_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Mod_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Mod_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Now holds only caption, lbl1 and lblOther1; there is no lblExplain key for it.
        /// </summary>
        internal static string FunctionsForm_Now_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Now_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Now_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Now_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Now_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Now_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// GoMonth and Leadingzeros list lblOther1 before lbl2. Property order has no effect on
        /// lookup, and each set still holds caption, two lbl, two lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_GoMonth_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_GoMonth_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_GoMonth_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_GoMonth_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_GoMonth_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_GoMonth_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_GoMonth_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Leadingzeros_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Leadingzeros_lblExplain2_Text", resourceCulture);
            }
        }

        /// <summary>
        /// DATETIME set: caption, two lbl, two lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_DATETIME_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_DATETIME_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_DATETIME_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_DATETIME_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_DATETIME_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_DATETIME_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_DATETIME_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Match set: caption, three lbl, three lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_Match_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lbl3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lblExplain3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lblExplain3_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Match_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Match_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Omit holds caption and lbl1 to lbl3 only; there are no lblExplain or lblOther keys for
        /// it.
        /// </summary>
        internal static string FunctionsForm_Omit_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Omit_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Omit_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Omit_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Omit_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Omit_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Omit_lbl3_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Omit_lbl3_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Offset and EOMonth each hold caption, two lbl, two lblExplain and one lblOther.
        /// </summary>
        internal static string FunctionsForm_Offset_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Offset_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Offset_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Offset_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Offset_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_Offset_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_Offset_lblOther1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_groupBoxOption_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_groupBoxOption_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_lbl1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_lbl1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_lbl2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_lbl2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_lblExplain1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_lblExplain1_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_lblExplain2_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_lblExplain2_Text", resourceCulture);
            }
        }

        internal static string FunctionsForm_EOMonth_lblOther1_Text {
            get {
                return ResourceManager.GetString("FunctionsForm_EOMonth_lblOther1_Text", resourceCulture);
            }
        }

        /// <summary>
        /// Captions for extract, export and folder export. The same naming as
        /// TemplateImport_language in the import form.
        /// </summary>
        internal static string ExtractExcel_language {
            get {
                return ResourceManager.GetString("ExtractExcel_language", resourceCulture);
            }
        }

        internal static string Extract_language {
            get {
                return ResourceManager.GetString("Extract_language", resourceCulture);
            }
        }

        internal static string Export_language {
            get {
                return ResourceManager.GetString("Export_language", resourceCulture);
            }
        }

        internal static string FolderExport_language {
            get {
                return ResourceManager.GetString("FolderExport_language", resourceCulture);
            }
        }

        internal static string ExportLog_Warning_Script_File {
            get {
                return ResourceManager.GetString("ExportLog_Warning_Script_File", resourceCulture);
            }
        }

        internal static string Error_Select_GroupSum {
            get {
                return ResourceManager.GetString("Error_Select_GroupSum", resourceCulture);
            }
        }

        internal static string Error_table_has_changed {
            get {
                return ResourceManager.GetString("Error_table_has_changed", resourceCulture);
            }
        }

        internal static string Folder_Label {
            get {
                return ResourceManager.GetString("Folder_Label", resourceCulture);
            }
        }

        /// <summary>
        /// Three template error texts numbered 0 to 2. Code that picks one by number must stay
        /// within that range, or the lookup returns null.
        /// </summary>
        internal static string Error_Template_0 {
            get {
                return ResourceManager.GetString("Error_Template_0", resourceCulture);
            }
        }

        internal static string Error_Template_1 {
            get {
                return ResourceManager.GetString("Error_Template_1", resourceCulture);
            }
        }

        internal static string Error_Template_2 {
            get {
                return ResourceManager.GetString("Error_Template_2", resourceCulture);
            }
        }

        internal static string Error_Message_Nova_Error {
            get {
                return ResourceManager.GetString("Error_Message_Nova_Error", resourceCulture);
            }
        }

        internal static string Error_Message_Nova_Table_Limit_Exceeded {
            get {
                return ResourceManager.GetString("Error_Message_Nova_Table_Limit_Exceeded", resourceCulture);
            }
        }

        internal static string FreezeMenuTooltipTopColumn {
            get {
                return ResourceManager.GetString("FreezeMenuTooltipTopColumn", resourceCulture);
            }
        }

        internal static string ExportLog_Confirm_Message {
            get {
                return ResourceManager.GetString("ExportLog_Confirm_Message", resourceCulture);
            }
        }

        internal static string Error_Message_Network_Login {
            get {
                return ResourceManager.GetString("Error_Message_Network_Login", resourceCulture);
            }
        }
    }
}
