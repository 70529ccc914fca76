namespace Forms
{
    partial class TriggerSettingsForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerSettingsForm));
            pnlBody = new Panel();
            PanelOnce = new Panel();
            tableLayoutBody = new TableLayoutPanel();
            panelStartTime = new Panel();
            lblOnceHeaderSetTimeOps = new Label();
            dtpTimeStart = new DateTimePicker();
            dtpDateStart = new DateTimePicker();
            PanelAdvanceSettings = new Panel();
            mivenorComboboxTimeUntilStop = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            mivenorComboboxDuration = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            mivenorComboboxRepeatinterval = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            mivenorComboboxSpecifyDelayTime = new GarbeRa.UI.TalraRen.MIVENORJoinCombobox();
            cbSpecifyTimeDelay = new CheckBox();
            lblAdvanceSettings = new Label();
            dtpTimeExpiry = new DateTimePicker();
            cbEnable = new CheckBox();
            dtpDateExpiry = new DateTimePicker();
            cbRepeatInterval = new CheckBox();
            cbDateOfExpiry = new CheckBox();
            cbTimetoStop = new CheckBox();
            lblOnceAvdSettingsOps = new Label();
            cbStopAllTask = new CheckBox();
            panelDaily = new Panel();
            mivenorTbnIntervalDaily = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
            lblDailyTimeUnit = new Label();
            lblDailyTimeRange = new Label();
            panelWeekly = new Panel();
            lblOpsDayOfWeek2 = new Label();
            mivenorTbnIntervalWeekly = new GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber();
            cbSunday = new CheckBox();
            cbSaturday = new CheckBox();
            cbFriday = new CheckBox();
            cbThursday = new CheckBox();
            cbWednesday = new CheckBox();
            cbTuesday = new CheckBox();
            cbMonday = new CheckBox();
            lblWeeklyTimeUnit = new Label();
            lblWeeklySetTimeOptions = new Label();
            panelMonthly = new Panel();
            mivenorCkCbSetDayOFWeekOpsMonthly = new GarbeRa.UI.TalraRen.MIVENORCheckedComboBox();
            mivenorCkCbSetTimeMonthOpsMonthly = new GarbeRa.UI.TalraRen.MIVENORCheckedComboBox();
            mivenorCkCbSetTimeDayOpsMonthly = new GarbeRa.UI.TalraRen.MIVENORCheckedComboBox();
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly = new GarbeRa.UI.TalraRen.MIVENORCheckedComboBox();
            cbSettingTimeWeekDayOpsMonthly = new CheckBox();
            cbSettingTimeDayOpsMonthly = new CheckBox();
            lblMonthlySetTimeOptions = new Label();
            pnlFooter = new Panel();
            btnCancel = new Button();
            btnSettings = new Button();
            pnlHeader = new Panel();
            lblProject = new Label();
            rdbOnce = new RadioButton();
            rdbDaily = new RadioButton();
            rdbWeekly = new RadioButton();
            rdbMonthly = new RadioButton();
            pnlBody.SuspendLayout();
            tableLayoutBody.SuspendLayout();
            panelStartTime.SuspendLayout();
            PanelAdvanceSettings.SuspendLayout();
            panelDaily.SuspendLayout();
            panelWeekly.SuspendLayout();
            panelMonthly.SuspendLayout();
            pnlFooter.SuspendLayout();
            pnlHeader.SuspendLayout();
            SuspendLayout();
            // 
            // pnlBody
            // 
            pnlBody.Controls.Add(PanelOnce);
            pnlBody.Controls.Add(tableLayoutBody);
            pnlBody.Controls.Add(panelDaily);
            pnlBody.Controls.Add(panelWeekly);
            pnlBody.Controls.Add(panelMonthly);
            resources.ApplyResources(pnlBody, "pnlBody");
            pnlBody.Name = "pnlBody";
            // 
            // PanelOnce
            // 
            resources.ApplyResources(PanelOnce, "PanelOnce");
            PanelOnce.Name = "PanelOnce";
            // 
            // tableLayoutBody
            // 
            resources.ApplyResources(tableLayoutBody, "tableLayoutBody");
            tableLayoutBody.Controls.Add(panelStartTime, 0, 0);
            tableLayoutBody.Controls.Add(PanelAdvanceSettings, 0, 2);
            tableLayoutBody.Name = "tableLayoutBody";
            // 
            // panelStartTime
            // 
            panelStartTime.Controls.Add(lblOnceHeaderSetTimeOps);
            panelStartTime.Controls.Add(dtpTimeStart);
            panelStartTime.Controls.Add(dtpDateStart);
            resources.ApplyResources(panelStartTime, "panelStartTime");
            panelStartTime.Name = "panelStartTime";
            // 
            // lblOnceHeaderSetTimeOps
            // 
            resources.ApplyResources(lblOnceHeaderSetTimeOps, "lblOnceHeaderSetTimeOps");
            lblOnceHeaderSetTimeOps.BackColor = Color.White;
            lblOnceHeaderSetTimeOps.Name = "lblOnceHeaderSetTimeOps";
            // 
            // dtpTimeStart
            // 
            resources.ApplyResources(dtpTimeStart, "dtpTimeStart");
            dtpTimeStart.Format = DateTimePickerFormat.Custom;
            dtpTimeStart.Name = "dtpTimeStart";
            dtpTimeStart.ShowUpDown = true;
            // 
            // dtpDateStart
            // 
            resources.ApplyResources(dtpDateStart, "dtpDateStart");
            dtpDateStart.Format = DateTimePickerFormat.Custom;
            dtpDateStart.Name = "dtpDateStart";
            // 
            // PanelAdvanceSettings
            // 
            PanelAdvanceSettings.Controls.Add(mivenorComboboxTimeUntilStop);
            PanelAdvanceSettings.Controls.Add(mivenorComboboxDuration);
            PanelAdvanceSettings.Controls.Add(mivenorComboboxRepeatinterval);
            PanelAdvanceSettings.Controls.Add(mivenorComboboxSpecifyDelayTime);
            PanelAdvanceSettings.Controls.Add(cbSpecifyTimeDelay);
            PanelAdvanceSettings.Controls.Add(lblAdvanceSettings);
            PanelAdvanceSettings.Controls.Add(dtpTimeExpiry);
            PanelAdvanceSettings.Controls.Add(cbEnable);
            PanelAdvanceSettings.Controls.Add(dtpDateExpiry);
            PanelAdvanceSettings.Controls.Add(cbRepeatInterval);
            PanelAdvanceSettings.Controls.Add(cbDateOfExpiry);
            PanelAdvanceSettings.Controls.Add(cbTimetoStop);
            PanelAdvanceSettings.Controls.Add(lblOnceAvdSettingsOps);
            PanelAdvanceSettings.Controls.Add(cbStopAllTask);
            resources.ApplyResources(PanelAdvanceSettings, "PanelAdvanceSettings");
            PanelAdvanceSettings.Name = "PanelAdvanceSettings";
            // 
            // mivenorComboboxTimeUntilStop
            // 
            mivenorComboboxTimeUntilStop.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(mivenorComboboxTimeUntilStop, "mivenorComboboxTimeUntilStop");
            mivenorComboboxTimeUntilStop.FormattingEnabled = true;
            mivenorComboboxTimeUntilStop.Name = "mivenorComboboxTimeUntilStop";
            // 
            // mivenorComboboxDuration
            // 
            mivenorComboboxDuration.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(mivenorComboboxDuration, "mivenorComboboxDuration");
            mivenorComboboxDuration.FormattingEnabled = true;
            mivenorComboboxDuration.Name = "mivenorComboboxDuration";
            // 
            // mivenorComboboxRepeatinterval
            // 
            mivenorComboboxRepeatinterval.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(mivenorComboboxRepeatinterval, "mivenorComboboxRepeatinterval");
            mivenorComboboxRepeatinterval.FormattingEnabled = true;
            mivenorComboboxRepeatinterval.Name = "mivenorComboboxRepeatinterval";
            // 
            // mivenorComboboxSpecifyDelayTime
            // 
            mivenorComboboxSpecifyDelayTime.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(mivenorComboboxSpecifyDelayTime, "mivenorComboboxSpecifyDelayTime");
            mivenorComboboxSpecifyDelayTime.FormattingEnabled = true;
            mivenorComboboxSpecifyDelayTime.Name = "mivenorComboboxSpecifyDelayTime";
            // 
            // cbSpecifyTimeDelay
            // 
            resources.ApplyResources(cbSpecifyTimeDelay, "cbSpecifyTimeDelay");
            cbSpecifyTimeDelay.Name = "cbSpecifyTimeDelay";
            cbSpecifyTimeDelay.UseVisualStyleBackColor = true;
            cbSpecifyTimeDelay.CheckedChanged += CheckboxSpecifyTimeDelayCheckedChanged;
            // 
            // lblAdvanceSettings
            // 
            resources.ApplyResources(lblAdvanceSettings, "lblAdvanceSettings");
            lblAdvanceSettings.BackColor = Color.White;
            lblAdvanceSettings.Name = "lblAdvanceSettings";
            // 
            // dtpTimeExpiry
            // 
            resources.ApplyResources(dtpTimeExpiry, "dtpTimeExpiry");
            dtpTimeExpiry.Format = DateTimePickerFormat.Custom;
            dtpTimeExpiry.Name = "dtpTimeExpiry";
            dtpTimeExpiry.ShowUpDown = true;
            // 
            // cbEnable
            // 
            resources.ApplyResources(cbEnable, "cbEnable");
            cbEnable.Checked = true;
            cbEnable.CheckState = CheckState.Checked;
            cbEnable.Name = "cbEnable";
            cbEnable.UseVisualStyleBackColor = true;
            // 
            // dtpDateExpiry
            // 
            resources.ApplyResources(dtpDateExpiry, "dtpDateExpiry");
            dtpDateExpiry.Format = DateTimePickerFormat.Custom;
            dtpDateExpiry.Name = "dtpDateExpiry";
            // 
            // cbRepeatInterval
            // 
            resources.ApplyResources(cbRepeatInterval, "cbRepeatInterval");
            cbRepeatInterval.Name = "cbRepeatInterval";
            cbRepeatInterval.UseVisualStyleBackColor = true;
            cbRepeatInterval.CheckedChanged += CheckboxRepeatIntervalCheckedChanged;
            // 
            // cbDateOfExpiry
            // 
            resources.ApplyResources(cbDateOfExpiry, "cbDateOfExpiry");
            cbDateOfExpiry.Name = "cbDateOfExpiry";
            cbDateOfExpiry.UseVisualStyleBackColor = true;
            cbDateOfExpiry.CheckedChanged += CheckboxDateOfExpiryCheckedChanged;
            // 
            // cbTimetoStop
            // 
            resources.ApplyResources(cbTimetoStop, "cbTimetoStop");
            cbTimetoStop.Name = "cbTimetoStop";
            cbTimetoStop.UseVisualStyleBackColor = true;
            cbTimetoStop.CheckedChanged += CheckboxTimetoStopCheckedChanged;
            // 
            // lblOnceAvdSettingsOps
            // 
            resources.ApplyResources(lblOnceAvdSettingsOps, "lblOnceAvdSettingsOps");
            lblOnceAvdSettingsOps.Name = "lblOnceAvdSettingsOps";
            // 
            // cbStopAllTask
            // 
            resources.ApplyResources(cbStopAllTask, "cbStopAllTask");
            cbStopAllTask.Name = "cbStopAllTask";
            cbStopAllTask.UseVisualStyleBackColor = true;
            // 
            // panelDaily
            // 
            resources.ApplyResources(panelDaily, "panelDaily");
            panelDaily.Controls.Add(mivenorTbnIntervalDaily);
            panelDaily.Controls.Add(lblDailyTimeUnit);
            panelDaily.Controls.Add(lblDailyTimeRange);
            panelDaily.Name = "panelDaily";
            // 
            // mivenorTbnIntervalDaily
            // 
            mivenorTbnIntervalDaily.BorderColor = SystemColors.ControlDark;
            mivenorTbnIntervalDaily.FontSizeGroupBox = 9F;
            mivenorTbnIntervalDaily.GroupBoxName = "";
            mivenorTbnIntervalDaily.IsOnlyNumber = false;
            mivenorTbnIntervalDaily.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTbnIntervalDaily, "mivenorTbnIntervalDaily");
            mivenorTbnIntervalDaily.Name = "mivenorTbnIntervalDaily";
            mivenorTbnIntervalDaily.PlaceholderText = "";
            mivenorTbnIntervalDaily.TypeOfTextbox = '\0';
            mivenorTbnIntervalDaily.Value = "1";
            // 
            // lblDailyTimeUnit
            // 
            resources.ApplyResources(lblDailyTimeUnit, "lblDailyTimeUnit");
            lblDailyTimeUnit.Name = "lblDailyTimeUnit";
            // 
            // lblDailyTimeRange
            // 
            resources.ApplyResources(lblDailyTimeRange, "lblDailyTimeRange");
            lblDailyTimeRange.Name = "lblDailyTimeRange";
            // 
            // panelWeekly
            // 
            resources.ApplyResources(panelWeekly, "panelWeekly");
            panelWeekly.Controls.Add(lblOpsDayOfWeek2);
            panelWeekly.Controls.Add(mivenorTbnIntervalWeekly);
            panelWeekly.Controls.Add(cbSunday);
            panelWeekly.Controls.Add(cbSaturday);
            panelWeekly.Controls.Add(cbFriday);
            panelWeekly.Controls.Add(cbThursday);
            panelWeekly.Controls.Add(cbWednesday);
            panelWeekly.Controls.Add(cbTuesday);
            panelWeekly.Controls.Add(cbMonday);
            panelWeekly.Controls.Add(lblWeeklyTimeUnit);
            panelWeekly.Controls.Add(lblWeeklySetTimeOptions);
            panelWeekly.Name = "panelWeekly";
            // 
            // lblOpsDayOfWeek2
            // 
            resources.ApplyResources(lblOpsDayOfWeek2, "lblOpsDayOfWeek2");
            lblOpsDayOfWeek2.Name = "lblOpsDayOfWeek2";
            // 
            // mivenorTbnIntervalWeekly
            // 
            mivenorTbnIntervalWeekly.BorderColor = SystemColors.ControlDark;
            mivenorTbnIntervalWeekly.FontSizeGroupBox = 9F;
            mivenorTbnIntervalWeekly.GroupBoxName = "";
            mivenorTbnIntervalWeekly.IsOnlyNumber = false;
            mivenorTbnIntervalWeekly.IsTextBoxInImportForm = false;
            resources.ApplyResources(mivenorTbnIntervalWeekly, "mivenorTbnIntervalWeekly");
            mivenorTbnIntervalWeekly.Name = "mivenorTbnIntervalWeekly";
            mivenorTbnIntervalWeekly.PlaceholderText = "";
            mivenorTbnIntervalWeekly.TypeOfTextbox = '\0';
            mivenorTbnIntervalWeekly.Value = "1";
            // 
            // cbSunday
            // 
            resources.ApplyResources(cbSunday, "cbSunday");
            cbSunday.Name = "cbSunday";
            cbSunday.UseVisualStyleBackColor = true;
            cbSunday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbSaturday
            // 
            resources.ApplyResources(cbSaturday, "cbSaturday");
            cbSaturday.Name = "cbSaturday";
            cbSaturday.UseVisualStyleBackColor = true;
            cbSaturday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbFriday
            // 
            resources.ApplyResources(cbFriday, "cbFriday");
            cbFriday.Name = "cbFriday";
            cbFriday.UseVisualStyleBackColor = true;
            cbFriday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbThursday
            // 
            resources.ApplyResources(cbThursday, "cbThursday");
            cbThursday.Name = "cbThursday";
            cbThursday.UseVisualStyleBackColor = true;
            cbThursday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbWednesday
            // 
            resources.ApplyResources(cbWednesday, "cbWednesday");
            cbWednesday.Name = "cbWednesday";
            cbWednesday.UseVisualStyleBackColor = true;
            cbWednesday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbTuesday
            // 
            resources.ApplyResources(cbTuesday, "cbTuesday");
            cbTuesday.Name = "cbTuesday";
            cbTuesday.UseVisualStyleBackColor = true;
            cbTuesday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // cbMonday
            // 
            resources.ApplyResources(cbMonday, "cbMonday");
            cbMonday.Name = "cbMonday";
            cbMonday.UseVisualStyleBackColor = true;
            cbMonday.CheckedChanged += CheckboxDaysOfTheWeekCheckedChanged;
            // 
            // lblWeeklyTimeUnit
            // 
            resources.ApplyResources(lblWeeklyTimeUnit, "lblWeeklyTimeUnit");
            lblWeeklyTimeUnit.Name = "lblWeeklyTimeUnit";
            // 
            // lblWeeklySetTimeOptions
            // 
            resources.ApplyResources(lblWeeklySetTimeOptions, "lblWeeklySetTimeOptions");
            lblWeeklySetTimeOptions.Name = "lblWeeklySetTimeOptions";
            // 
            // panelMonthly
            // 
            resources.ApplyResources(panelMonthly, "panelMonthly");
            panelMonthly.Controls.Add(mivenorCkCbSetDayOFWeekOpsMonthly);
            panelMonthly.Controls.Add(mivenorCkCbSetTimeMonthOpsMonthly);
            panelMonthly.Controls.Add(mivenorCkCbSetTimeDayOpsMonthly);
            panelMonthly.Controls.Add(mivenorCkCbSetTimeWeekOfMonthOpsMonthly);
            panelMonthly.Controls.Add(cbSettingTimeWeekDayOpsMonthly);
            panelMonthly.Controls.Add(cbSettingTimeDayOpsMonthly);
            panelMonthly.Controls.Add(lblMonthlySetTimeOptions);
            panelMonthly.Name = "panelMonthly";
            // 
            // mivenorCkCbSetDayOFWeekOpsMonthly
            // 
            resources.ApplyResources(mivenorCkCbSetDayOFWeekOpsMonthly, "mivenorCkCbSetDayOFWeekOpsMonthly");
            mivenorCkCbSetDayOFWeekOpsMonthly.GroupBoxName = "";
            mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected = (List<int>)resources.GetObject("mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected");
            mivenorCkCbSetDayOFWeekOpsMonthly.Name = "mivenorCkCbSetDayOFWeekOpsMonthly";
            // 
            // mivenorCkCbSetTimeMonthOpsMonthly
            // 
            mivenorCkCbSetTimeMonthOpsMonthly.GroupBoxName = "";
            mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected = (List<int>)resources.GetObject("mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected");
            resources.ApplyResources(mivenorCkCbSetTimeMonthOpsMonthly, "mivenorCkCbSetTimeMonthOpsMonthly");
            mivenorCkCbSetTimeMonthOpsMonthly.Name = "mivenorCkCbSetTimeMonthOpsMonthly";
            // 
            // mivenorCkCbSetTimeDayOpsMonthly
            // 
            mivenorCkCbSetTimeDayOpsMonthly.GroupBoxName = "";
            mivenorCkCbSetTimeDayOpsMonthly.ListIndexSelected = (List<int>)resources.GetObject("mivenorCkCbSetTimeDayOpsMonthly.ListIndexSelected");
            resources.ApplyResources(mivenorCkCbSetTimeDayOpsMonthly, "mivenorCkCbSetTimeDayOpsMonthly");
            mivenorCkCbSetTimeDayOpsMonthly.Name = "mivenorCkCbSetTimeDayOpsMonthly";
            // 
            // mivenorCkCbSetTimeWeekOfMonthOpsMonthly
            // 
            resources.ApplyResources(mivenorCkCbSetTimeWeekOfMonthOpsMonthly, "mivenorCkCbSetTimeWeekOfMonthOpsMonthly");
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly.GroupBoxName = "";
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected = (List<int>)resources.GetObject("mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected");
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly.Name = "mivenorCkCbSetTimeWeekOfMonthOpsMonthly";
            // 
            // cbSettingTimeWeekDayOpsMonthly
            // 
            resources.ApplyResources(cbSettingTimeWeekDayOpsMonthly, "cbSettingTimeWeekDayOpsMonthly");
            cbSettingTimeWeekDayOpsMonthly.Name = "cbSettingTimeWeekDayOpsMonthly";
            cbSettingTimeWeekDayOpsMonthly.UseVisualStyleBackColor = true;
            cbSettingTimeWeekDayOpsMonthly.CheckedChanged += DayAndWeekPanelMonthlyCheckedChanged;
            // 
            // cbSettingTimeDayOpsMonthly
            // 
            resources.ApplyResources(cbSettingTimeDayOpsMonthly, "cbSettingTimeDayOpsMonthly");
            cbSettingTimeDayOpsMonthly.Checked = true;
            cbSettingTimeDayOpsMonthly.CheckState = CheckState.Checked;
            cbSettingTimeDayOpsMonthly.Name = "cbSettingTimeDayOpsMonthly";
            cbSettingTimeDayOpsMonthly.UseVisualStyleBackColor = true;
            cbSettingTimeDayOpsMonthly.CheckedChanged += DayAndWeekPanelMonthlyCheckedChanged;
            // 
            // lblMonthlySetTimeOptions
            // 
            resources.ApplyResources(lblMonthlySetTimeOptions, "lblMonthlySetTimeOptions");
            lblMonthlySetTimeOptions.Name = "lblMonthlySetTimeOptions";
            // 
            // pnlFooter
            // 
            pnlFooter.Controls.Add(btnCancel);
            pnlFooter.Controls.Add(btnSettings);
            resources.ApplyResources(pnlFooter, "pnlFooter");
            pnlFooter.Name = "pnlFooter";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += BtnCancel_Click;
            // 
            // btnSettings
            // 
            resources.ApplyResources(btnSettings, "btnSettings");
            btnSettings.BackColor = Color.FromArgb(76, 92, 129);
            btnSettings.ForeColor = Color.White;
            btnSettings.Name = "btnSettings";
            btnSettings.UseVisualStyleBackColor = false;
            btnSettings.Click += BtnSettings_Click;
            // 
            // pnlHeader
            // 
            resources.ApplyResources(pnlHeader, "pnlHeader");
            pnlHeader.Controls.Add(lblProject);
            pnlHeader.Controls.Add(rdbOnce);
            pnlHeader.Controls.Add(rdbDaily);
            pnlHeader.Controls.Add(rdbWeekly);
            pnlHeader.Controls.Add(rdbMonthly);
            pnlHeader.Name = "pnlHeader";
            // 
            // lblProject
            // 
            resources.ApplyResources(lblProject, "lblProject");
            lblProject.Name = "lblProject";
            // 
            // rdbOnce
            // 
            resources.ApplyResources(rdbOnce, "rdbOnce");
            rdbOnce.Checked = true;
            rdbOnce.Name = "rdbOnce";
            rdbOnce.TabStop = true;
            rdbOnce.UseVisualStyleBackColor = true;
            rdbOnce.CheckedChanged += GroupRadioButton_CheckedChanged;
            // 
            // rdbDaily
            // 
            resources.ApplyResources(rdbDaily, "rdbDaily");
            rdbDaily.Name = "rdbDaily";
            rdbDaily.UseVisualStyleBackColor = true;
            rdbDaily.CheckedChanged += GroupRadioButton_CheckedChanged;
            // 
            // rdbWeekly
            // 
            resources.ApplyResources(rdbWeekly, "rdbWeekly");
            rdbWeekly.Name = "rdbWeekly";
            rdbWeekly.UseVisualStyleBackColor = true;
            rdbWeekly.CheckedChanged += GroupRadioButton_CheckedChanged;
            // 
            // rdbMonthly
            // 
            resources.ApplyResources(rdbMonthly, "rdbMonthly");
            rdbMonthly.Name = "rdbMonthly";
            rdbMonthly.UseVisualStyleBackColor = true;
            rdbMonthly.CheckedChanged += GroupRadioButton_CheckedChanged;
            // 
            // TriggerSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(pnlFooter);
            Controls.Add(pnlBody);
            Controls.Add(pnlHeader);
            ForeColor = Color.Black;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "TriggerSettingsForm";
            FormClosing += TriggerSettingsForm_FormClosing;
            Load += TriggerSettingsForm_Load;
            pnlBody.ResumeLayout(false);
            tableLayoutBody.ResumeLayout(false);
            panelStartTime.ResumeLayout(false);
            panelStartTime.PerformLayout();
            PanelAdvanceSettings.ResumeLayout(false);
            PanelAdvanceSettings.PerformLayout();
            panelDaily.ResumeLayout(false);
            panelDaily.PerformLayout();
            panelWeekly.ResumeLayout(false);
            panelWeekly.PerformLayout();
            panelMonthly.ResumeLayout(false);
            panelMonthly.PerformLayout();
            pnlFooter.ResumeLayout(false);
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Panel PanelAdvanceSettings;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.RadioButton rdbMonthly;
        private System.Windows.Forms.RadioButton rdbWeekly;
        private System.Windows.Forms.RadioButton rdbDaily;
        private System.Windows.Forms.Panel panelWeekly;
        private System.Windows.Forms.RadioButton rdbOnce;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.CheckBox cbSunday;
        private System.Windows.Forms.CheckBox cbSaturday;
        private System.Windows.Forms.CheckBox cbFriday;
        private System.Windows.Forms.CheckBox cbThursday;
        private System.Windows.Forms.CheckBox cbWednesday;
        private System.Windows.Forms.CheckBox cbTuesday;
        private System.Windows.Forms.CheckBox cbMonday;
        private System.Windows.Forms.Label lblWeeklyTimeUnit;
        private System.Windows.Forms.Label lblWeeklySetTimeOptions;
        private System.Windows.Forms.Label lblAdvanceSettings;
        private System.Windows.Forms.DateTimePicker dtpTimeExpiry;
        private System.Windows.Forms.CheckBox cbEnable;
        private System.Windows.Forms.DateTimePicker dtpDateExpiry;
        private System.Windows.Forms.CheckBox cbTimeRepeat;
        private System.Windows.Forms.CheckBox cbDateOfExpiry;
        private System.Windows.Forms.CheckBox cbTimetoStop;
        private System.Windows.Forms.Label lblOnceAvdSettingsOps;
        private System.Windows.Forms.CheckBox cbStopAllTask;
        private System.Windows.Forms.Label lblOnceHeaderSetTimeOps;
        private System.Windows.Forms.DateTimePicker dtpDateStart;
        private System.Windows.Forms.DateTimePicker dtpTimeStart;
        private System.Windows.Forms.Panel panelDaily;
        private System.Windows.Forms.Label lblDailyTimeUnit;
        private System.Windows.Forms.Label lblDailyTimeRange;
        private System.Windows.Forms.CheckBox cbSpecifyTimeDelay;
        private System.Windows.Forms.Panel panelMonthly;
        private GarbeRa.UI.TalraRen.MIVENORCheckedComboBox mivenorCkCbSetDayOFWeekOpsMonthly;
        private GarbeRa.UI.TalraRen.MIVENORCheckedComboBox mivenorCkCbSetTimeMonthOpsMonthly;
        private GarbeRa.UI.TalraRen.MIVENORCheckedComboBox mivenorCkCbSetTimeDayOpsMonthly;
        private GarbeRa.UI.TalraRen.MIVENORCheckedComboBox mivenorCkCbSetTimeWeekOfMonthOpsMonthly;
        private System.Windows.Forms.CheckBox cbSettingTimeWeekDayOpsMonthly;
        private System.Windows.Forms.CheckBox cbSettingTimeDayOpsMonthly;
        private System.Windows.Forms.Label lblMonthlySetTimeOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutBody;
        private System.Windows.Forms.Panel panelStartTime;
        private System.Windows.Forms.Panel PanelOnce;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTbnIntervalDaily;
        private GarbeRa.UI.TalraRen.MIVENORTextBoxGroupNumber mivenorTbnIntervalWeekly;
        private System.Windows.Forms.CheckBox cbRepeatInterval;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorComboboxSpecifyDelayTime;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorComboboxTimeUntilStop;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorComboboxDuration;
        private GarbeRa.UI.TalraRen.MIVENORJoinCombobox mivenorComboboxRepeatinterval;
        private System.Windows.Forms.Label lblOpsDayOfWeek2;
        private System.Windows.Forms.Button btnCancel;
    }
}
