/*
 * Lets a user build or edit one Task Scheduler trigger through a dialog, handed in and out through
 * TriggerInfo. The trigger can run once, daily, weekly, monthly on given days, or monthly on given
 * weekdays. On load an existing trigger is copied into the controls. The header radio buttons
 * choose which schedule panel is shown, while checkbox and checked-list handlers keep flag fields
 * for weekdays, weeks and months up to date, and ValidateForm enables or disables the settings
 * button after each change. Clicking that button checks repetition and expiry, builds a new
 * trigger from the controls and flag fields, and closes with OK; other user closes ask for
 * confirmation first.
 */
using Microsoft.Win32.TaskScheduler;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace Forms
{
    public partial class TriggerSettingsForm : Form
    {
        /// <summary>
        /// Input and output of the dialog. Load reads it to fill the controls when it is not null.
        /// BtnSettings_Click replaces it with a newly built trigger object, so callers should read
        /// it after an OK result instead of expecting the instance they passed in to be changed.
        /// </summary>
        public Trigger TriggerInfo { get; set; }
        /// <summary>
        /// Maps each schedule radio button to the panel it shows. It is filled once in
        /// InitializeRadioButtonPanelMapping and looked up by GroupRadioButton_CheckedChanged.
        /// </summary>
        private Dictionary<RadioButton, Panel> _radioButtonPanelMap = new();
        /// <summary>
        /// The distinct schedule panels, so HideAllPanels and PreMeasurePanels can walk them in one
        /// loop.
        /// </summary>
        private List<Panel> _allPanels = new();
        /// <summary>
        /// Set while DayAndWeekPanelMonthlyCheckedChanged changes the two monthly mode checkboxes
        /// itself. The CheckedChanged events raised by those changes then return at once instead of
        /// running the handler again.
        /// </summary>
        private bool _isInternalChangePanelMonthly = false;
        // Days of the week when configured in the Weekly panel
        private DaysOfTheWeek _daysInPanelWeekly;

        // Days of the week when configured in the Monthly panel (DOW type)
        private DaysOfTheWeek _daysInPanelMonthly;

        // Months of the year when configured in the Monthly panel
        private MonthsOfTheYear _monthsOfTheYear;

        // Week of month when configured in the Monthly panel (DOW type)
        private WhichWeek _weekOfMonth;
        /// <summary>
        /// Cleared only in BtnSettings_Click, so the close caused by the OK result passes
        /// TriggerSettingsForm_FormClosing without the confirmation prompt.
        /// </summary>
        private bool _isCloseByUser { get; set; } = true;

        /// <summary>
        /// Order matters here. InitializeComponent must create the controls before the panel map
        /// and data sources use them. The monthly lists are bound before their
        /// SelectedIndicesChanged handlers are attached, so binding does not run those handlers.
        /// </summary>
        public TriggerSettingsForm()
        {
            InitializeComponent();
            InitializeRadioButtonPanelMapping();
            SetupDataSourcePanelMonthly();
            SetupDataSourcePanelAdvanced();
            MaximizeBox = false;
            Size = new Size(FunctionUtils.GetPixel(858, this), FunctionUtils.GetPixel(624, this));
            // Filling the parent lets the auto-size row set up in
            // InitializeRadioButtonPanelMapping grow with the visible schedule panel.
            tableLayoutBody.Dock = DockStyle.Fill;
            // Caps the daily interval at three typed characters (up to 999) and the weekly one at
            // two (up to 99). BtnSettings_Click reads these values with short.Parse.
            mivenorTbnIntervalDaily.MaxLength = 3;
            mivenorTbnIntervalWeekly.MaxLength = 2;
            // Text and selection changes re-run ValidateForm, so the settings button follows the
            // current input.
            mivenorTbnIntervalDaily.TextChangeEvent += () => ValidateForm();
            mivenorTbnIntervalWeekly.TextChangeEvent += () => ValidateForm();
            mivenorCkCbSetTimeDayOpsMonthly.SelectedIndicesChanged += (s, e) => ValidateForm();
            // Rebuilds _weekOfMonth from scratch on each change: every checked list index is
            // mapped to its WhichWeek flag and OR-ed in. For example, indices 0 and 4 give
            // FirstWeek | LastWeek, and an empty selection leaves 0.
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly.SelectedIndicesChanged += (s, e) =>
            {
                _weekOfMonth = 0;
                if (mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected.Count > 0)
                {
                    for (int i = 0; i < mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected.Count; i++)
                    {
                        int item = mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected[i];
                        _weekOfMonth |= GetWeekOfMonthByIndex(item);
                    }
                }
                ValidateForm();
            };

            // Same rebuild for the monthly weekdays, where index 0 is Monday and 6 is Sunday. For
            // example, indices 1 and 6 give Tuesday | Sunday.
            mivenorCkCbSetDayOFWeekOpsMonthly.SelectedIndicesChanged += (s, e) =>
            {
                _daysInPanelMonthly = 0;
                if (mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected.Count > 0)
                {
                    for (int i = 0; i < mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected.Count; i++)
                    {
                        int item = mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected[i];
                        _daysInPanelMonthly |= GetDayOfWeekByIndex(item);
                    }
                }
                ValidateForm();
            };
            // Same rebuild for months, where index 0 is January. For example, indices 0 and 11
            // give January | December. Both monthly trigger types built in BtnSettings_Click take
            // their months from this field.
            mivenorCkCbSetTimeMonthOpsMonthly.SelectedIndicesChanged += (s, e) =>
            {
                _monthsOfTheYear = 0;
                if (mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected.Count > 0)
                {
                    for (int i = 0; i < mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected.Count; i++)
                    {
                        int item = mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected[i];
                        _monthsOfTheYear |= GetMonthOfTheYearByIndex(item);
                    }
                }
                ValidateForm();
            };
            // Overrides the custom format set by the designer with the short date format at
            // runtime. The two time pickers keep their custom up-down format.
            dtpDateStart.Format = DateTimePickerFormat.Short;
            dtpDateExpiry.Format = DateTimePickerFormat.Short;
            this.AddCloseWhenPressESC();
        }

        /// <summary>
        /// Sets the combo box item heights first, then fills each control group from the trigger
        /// when one was handed in. Checking a radio button here raises
        /// GroupRadioButton_CheckedChanged, which shows that schedule's panel. Checking a weekday
        /// box raises CheckboxDaysOfTheWeekCheckedChanged, which rebuilds _daysInPanelWeekly.
        /// </summary>
        private void TriggerSettingsForm_Load(object sender, EventArgs e)
        {
            mivenorComboboxSpecifyDelayTime.ItemHeight = FunctionUtils.GetPixel(22, mivenorComboboxSpecifyDelayTime);
            mivenorComboboxRepeatinterval.ItemHeight = FunctionUtils.GetPixel(22, mivenorComboboxRepeatinterval);
            mivenorComboboxDuration.ItemHeight = FunctionUtils.GetPixel(22, mivenorComboboxDuration);
            mivenorComboboxTimeUntilStop.ItemHeight = FunctionUtils.GetPixel(22, mivenorComboboxTimeUntilStop);            
            // Without a trigger the form keeps the designer and data-source defaults: Once
            // selected, enabled, and day-of-month monthly mode.
            if (TriggerInfo != null)
            {
                // Both pickers get the full start boundary. BtnSettings_Click reads back only the
                // date part of the first and the time part of the second.
                dtpDateStart.Value = TriggerInfo.StartBoundary;
                dtpTimeStart.Value = TriggerInfo.StartBoundary;

                switch (TriggerInfo)
                {
                    // A one-time trigger needs only its radio button, because its start already
                    // sits in the pickers.
                    case TimeTrigger:
                        rdbOnce.Checked = true;
                        break;

                    case DailyTrigger dt:
                        rdbDaily.Checked = true;
                        // Written as text because the number box holds its value as a string; for
                        // example, an interval of 2 days becomes "2".
                        mivenorTbnIntervalDaily.Value = dt.DaysInterval.ToString();
                        break;

                    case WeeklyTrigger wt:
                        rdbWeekly.Checked = true;
                        mivenorTbnIntervalWeekly.Value = wt.WeeksInterval.ToString();
                        var days = wt.DaysOfWeek;
                        cbMonday.Checked = days.HasFlag(DaysOfTheWeek.Monday);
                        cbTuesday.Checked = days.HasFlag(DaysOfTheWeek.Tuesday);
                        cbWednesday.Checked = days.HasFlag(DaysOfTheWeek.Wednesday);
                        cbThursday.Checked = days.HasFlag(DaysOfTheWeek.Thursday);
                        cbFriday.Checked = days.HasFlag(DaysOfTheWeek.Friday);
                        cbSaturday.Checked = days.HasFlag(DaysOfTheWeek.Saturday);
                        cbSunday.Checked = days.HasFlag(DaysOfTheWeek.Sunday);
                        break;

                    // Months go from flag to list index, so March becomes 2. Days of month are
                    // 1-based in the trigger and 0-based in the list, so day 15 becomes index 14.
                    case MonthlyTrigger mt:
                        rdbMonthly.Checked = true;
                        var months = mt.MonthsOfYear;
                        var selectedMonthIndices = Enum.GetValues(typeof(MonthsOfTheYear)).Cast<MonthsOfTheYear>().Where(m => months.HasFlag(m)).Select(m => GetMonthIndex(m)).ToList();
                        mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected = selectedMonthIndices;
                        var selectedDayIndices = mt.DaysOfMonth.Select(day => day - 1).ToList();
                        mivenorCkCbSetTimeDayOpsMonthly.ListIndexSelected = selectedDayIndices;
                        break;

                    case MonthlyDOWTrigger dow:
                        rdbMonthly.Checked = true;
                        // Checking this box raises DayAndWeekPanelMonthlyCheckedChanged. That
                        // handler unchecks the day-of-month mode and enables the week and weekday
                        // lists before they are filled below.
                        cbSettingTimeWeekDayOpsMonthly.Checked = true;
                        var monthsDOWTrigger = dow.MonthsOfYear;
                        var selectedMonthIndices2 = Enum.GetValues(typeof(MonthsOfTheYear)).Cast<MonthsOfTheYear>().Where(m => monthsDOWTrigger.HasFlag(m)).Select(m => GetMonthIndex(m)).ToList();
                        mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected = selectedMonthIndices2;
                        var weekOfMonth = dow.WeeksOfMonth;
                        var selectedWeekOfMonthIndices = new List<int>();
                        // Indices follow the week list built in SetupDataSourcePanelMonthly and
                        // reverse GetWeekOfMonthByIndex, with LastWeek at index 4.
                        if (weekOfMonth.HasFlag(WhichWeek.FirstWeek))
                            selectedWeekOfMonthIndices.Add(0);
                        if (weekOfMonth.HasFlag(WhichWeek.SecondWeek))
                            selectedWeekOfMonthIndices.Add(1);
                        if (weekOfMonth.HasFlag(WhichWeek.ThirdWeek))
                            selectedWeekOfMonthIndices.Add(2);
                        if (weekOfMonth.HasFlag(WhichWeek.FourthWeek))
                            selectedWeekOfMonthIndices.Add(3);
                        if (weekOfMonth.HasFlag(WhichWeek.LastWeek))
                            selectedWeekOfMonthIndices.Add(4);
                        mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected = selectedWeekOfMonthIndices;
                        DaysOfTheWeek dayOfWeek = dow.DaysOfWeek;
                        List<int> dayIndices = new List<int>();
                        // Monday is index 0 and Sunday is index 6, matching GetDayOfWeekByIndex
                        // rather than the DayOfWeek numbering.
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Monday))
                            dayIndices.Add(0);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Tuesday))
                            dayIndices.Add(1);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Wednesday))
                            dayIndices.Add(2);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Thursday))
                            dayIndices.Add(3);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Friday))
                            dayIndices.Add(4);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Saturday))
                            dayIndices.Add(5);
                        if (dayOfWeek.HasFlag(DaysOfTheWeek.Sunday))
                            dayIndices.Add(6);
                        mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected = dayIndices;
                        break;
                }

                // RandomDelay is reached through each concrete trigger type, so each type is
                // matched on its own. A trigger of any other type leaves the delay controls at
                // their defaults.
                switch (TriggerInfo)
                {
                    case TimeTrigger t:
                        SetDelayUI(t.RandomDelay);
                        break;

                    case WeeklyTrigger t:
                        SetDelayUI(t.RandomDelay);
                        break;

                    case DailyTrigger t:
                        SetDelayUI(t.RandomDelay);
                        break;

                    case MonthlyTrigger t:
                        SetDelayUI(t.RandomDelay);
                        break;

                    case MonthlyDOWTrigger t:
                        SetDelayUI(t.RandomDelay);
                        break;
                }

                // A zero interval means no repetition. The combo boxes are selected by their Value
                // strings in seconds; for example, a one-hour interval gives "3600", which selects
                // the 1 Hour entry.
                cbRepeatInterval.Checked = TriggerInfo.Repetition.Interval != TimeSpan.Zero;
                if (cbRepeatInterval.Checked)
                {
                    mivenorComboboxRepeatinterval.SelectedValue = ((int)TriggerInfo.Repetition.Interval.TotalSeconds).ToString();
                    mivenorComboboxDuration.SelectedValue = ((int)TriggerInfo.Repetition.Duration.TotalSeconds).ToString();
                    cbStopAllTask.Checked = TriggerInfo.Repetition.StopAtDurationEnd;
                }

                // A limit of zero, or of 365 days or more, is treated as no limit and leaves the
                // checkbox off. A 2-hour limit, for example, becomes "7200".
                if (TriggerInfo.ExecutionTimeLimit != TimeSpan.Zero && TriggerInfo.ExecutionTimeLimit < TimeSpan.FromDays(365))
                {
                    cbTimetoStop.Checked = true;
                    mivenorComboboxTimeUntilStop.SelectedValue = ((int)TriggerInfo.ExecutionTimeLimit.TotalSeconds).ToString();
                }

                // Both DateTime.MaxValue and DateTime.MinValue count as no expiry date.
                if (TriggerInfo.EndBoundary != DateTime.MaxValue && TriggerInfo.EndBoundary != DateTime.MinValue)
                {
                    cbDateOfExpiry.Checked = true;
                    dtpDateExpiry.Value = TriggerInfo.EndBoundary;
                    dtpTimeExpiry.Value = TriggerInfo.EndBoundary;
                }

                // Assigned last so it overrides the checked default set by the designer.
                cbEnable.Checked = TriggerInfo.Enabled;
            }
        }

        /// <summary>
        /// Validates the input and builds a new trigger of the type chosen by the radio buttons. It
        /// then applies the delay, repetition, time limit, expiry and enabled state to that trigger
        /// and sets DialogResult to OK. A failed check shows an error and returns with the dialog
        /// still open and TriggerInfo unchanged.
        /// </summary>
        private void BtnSettings_Click(object sender, EventArgs e)
        {
            if (cbRepeatInterval.Checked)
            {
                int selectedValueRepeatInterval = int.Parse(mivenorComboboxRepeatinterval.SelectedValue.ToString());
                int selectedValueDuration = int.Parse(mivenorComboboxDuration.SelectedValue.ToString());
                // A duration of 0 is the Indefinitely entry, so any interval is allowed with it.
                // Otherwise the interval may not exceed the duration: 3600 seconds against 900 is
                // rejected, while 900 against 900 passes.
                if (selectedValueDuration != 0)
                {
                    if (selectedValueRepeatInterval > selectedValueDuration)
                    {
                        MessageUtil.ShowErrorMessage(Languages.TriggerSettingsForm_invalid_repetition_interval);
                        return;
                    }
                }
            }

            // Joins the date of one picker with the time of day of the other. For example, a date
            // of the 5th and a time of 14:30:15 give 14:30:15 on the 5th.
            var startTrigger = dtpDateStart.Value.Date + dtpTimeStart.Value.TimeOfDay;

            if (cbDateOfExpiry.Checked)
            {
                var expiryTrigger = dtpDateExpiry.Value.Date + dtpTimeExpiry.Value.TimeOfDay;
                // Both values are cut to whole seconds before comparing. For example, 10:00:00.400
                // and 10:00:00.900 both become 10:00:00, count as equal, and are rejected by the
                // >= test. startTrigger stays cut to whole seconds for the trigger built below
                // only when this branch runs.
                startTrigger = NormalizeDatetime(startTrigger);
                expiryTrigger = NormalizeDatetime(expiryTrigger);
                if (startTrigger >= expiryTrigger)
                {
                    MessageUtil.ShowErrorMessage(Languages.TriggerSettingsForm_error_start_time_later_time_it_expires);
                    return;
                }
            }
            // The four header radio buttons share one container and one starts checked, so one is
            // always checked. After Once, Daily and Weekly, the remaining branches are therefore
            // the two monthly modes.
            if (rdbOnce.Checked)
            {
                TriggerInfo = new TimeTrigger { StartBoundary = startTrigger };
            }
            else if (rdbDaily.Checked)
            {
                // short.Parse throws if the text is not a whole number in the short range.
                TriggerInfo = new DailyTrigger { StartBoundary = startTrigger, DaysInterval = short.Parse(mivenorTbnIntervalDaily.Value) };
            }
            else if (rdbWeekly.Checked)
            {
                TriggerInfo = new WeeklyTrigger
                {
                    StartBoundary = startTrigger,
                    WeeksInterval = short.Parse(mivenorTbnIntervalWeekly.Value),
                    DaysOfWeek = _daysInPanelWeekly
                };
            }
            else if (cbSettingTimeDayOpsMonthly.Checked)
            {
                // Day-of-month mode: each checked item's Value string is the 1-based day, so "31"
                // becomes 31.
                int[] selectedDay = new int[mivenorCkCbSetTimeDayOpsMonthly.ListIndexSelected.Count];
                for (int i = 0; i < mivenorCkCbSetTimeDayOpsMonthly.CheckedItems.Count; i++)
                {
                    var item = mivenorCkCbSetTimeDayOpsMonthly.CheckedItems[i];
                    int slected = Convert.ToInt32(item.Value);
                    selectedDay[i] = slected;
                }
                TriggerInfo = new MonthlyTrigger
                {
                    StartBoundary = startTrigger,
                    MonthsOfYear = _monthsOfTheYear,
                    DaysOfMonth = selectedDay
                };
            }
            else
            {
                // Weekday-of-month mode uses the three flag fields kept current by the
                // SelectedIndicesChanged handlers attached in the constructor.
                TriggerInfo = new MonthlyDOWTrigger
                {
                    StartBoundary = startTrigger,
                    MonthsOfYear = _monthsOfTheYear,
                    WeeksOfMonth = _weekOfMonth,
                    DaysOfWeek = _daysInPanelMonthly
                };
            }

            // The delay in seconds comes from the selected Value string, so "1800" gives 30
            // minutes. The switch mirrors the one in Load because RandomDelay is reached per
            // trigger type.
            if (cbSpecifyTimeDelay.Checked)
            {
                var delay = TimeSpan.FromSeconds(int.Parse(mivenorComboboxSpecifyDelayTime.SelectedValue.ToString()));
                switch (TriggerInfo)
                {
                    case TimeTrigger t:
                        t.RandomDelay = delay;
                        break;

                    case DailyTrigger t:
                        t.RandomDelay = delay;
                        break;

                    case WeeklyTrigger t:
                        t.RandomDelay = delay;
                        break;

                    case MonthlyTrigger t:
                        t.RandomDelay = delay;
                        break;

                    case MonthlyDOWTrigger t:
                        t.RandomDelay = delay;
                        break;
                }
            }


            // Repetition, time limit, expiry and enabled state are set on the object created
            // above, so they must come after it. Options left unchecked keep that new object's own
            // values.
            if (cbRepeatInterval.Checked)
            {
                int selectedValueRepeatInterval = int.Parse(mivenorComboboxRepeatinterval.SelectedValue.ToString());
                int selectedValueDuration = int.Parse(mivenorComboboxDuration.SelectedValue.ToString());
                TriggerInfo.Repetition.Interval = TimeSpan.FromSeconds(selectedValueRepeatInterval);
                TriggerInfo.Repetition.Duration = TimeSpan.FromSeconds(selectedValueDuration);
                TriggerInfo.Repetition.StopAtDurationEnd = cbStopAllTask.Checked;

            }

            if (cbTimetoStop.Checked)
            {
                int selectedValue = int.Parse(mivenorComboboxTimeUntilStop.SelectedValue.ToString());
                TriggerInfo.ExecutionTimeLimit = TimeSpan.FromSeconds(selectedValue);
            }

            // The end boundary is rebuilt from the expiry pickers the same way as in the check
            // above.
            if (cbDateOfExpiry.Checked)
            {
                var endTrigger = dtpDateExpiry.Value.Date + dtpTimeExpiry.Value.TimeOfDay;
                TriggerInfo.EndBoundary = endTrigger;
            }


            TriggerInfo.Enabled = cbEnable.Checked;
            // Cleared before DialogResult is set, so the close it causes skips the confirmation in
            // TriggerSettingsForm_FormClosing.
            _isCloseByUser = false;
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Close raises FormClosing with a user close reason, so the confirmation prompt still
        /// applies here.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Rebuilds the value from year down to second, dropping milliseconds and smaller ticks.
        /// For example, 12:00:05.750 becomes 12:00:05. The result has DateTimeKind.Unspecified.
        /// </summary>
        private DateTime NormalizeDatetime(DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }

        /// <summary>
        /// Shared by every trigger case in Load; a zero delay leaves the checkbox off. Setting the
        /// checkbox raises CheckboxSpecifyTimeDelayCheckedChanged, which enables or disables the
        /// delay list to match.
        /// </summary>
        private void SetDelayUI(TimeSpan delay)
        {
            cbSpecifyTimeDelay.Checked = delay != TimeSpan.Zero;
            if (cbSpecifyTimeDelay.Checked)
            {
                mivenorComboboxSpecifyDelayTime.SelectedValue = ((int)delay.TotalSeconds).ToString();
            }
        }
        /// <summary>
        /// Enables the settings button unless the active schedule lacks required input. Once always
        /// passes. Daily needs interval text, and Weekly also needs at least one weekday. Monthly
        /// needs a month plus the lists of whichever monthly mode is checked. Only presence is
        /// checked, by text or selection count.
        /// </summary>
        private void ValidateForm()
        {
            if (rdbDaily.Checked)
            {
                if (string.IsNullOrEmpty(mivenorTbnIntervalDaily.Value))
                {
                    btnSettings.Enabled = false;
                    return;
                }
            }
            else if (rdbWeekly.Checked)
            {
                // Reads _daysInPanelWeekly rather than the checkboxes, so it relies on
                // CheckboxDaysOfTheWeekCheckedChanged having run after each weekday change.
                if (string.IsNullOrEmpty(mivenorTbnIntervalWeekly.Value) || _daysInPanelWeekly == 0)
                {
                    btnSettings.Enabled = false;
                    return;
                }
            }
            else if (rdbMonthly.Checked)
            {
                if (mivenorCkCbSetTimeMonthOpsMonthly.ListIndexSelected.Count == 0)
                {
                    btnSettings.Enabled = false;
                    return;
                }
                // DayAndWeekPanelMonthlyCheckedChanged keeps the two modes mutually exclusive, so
                // only one of these branches applies.
                if (cbSettingTimeDayOpsMonthly.Checked)
                {
                    if (mivenorCkCbSetTimeDayOpsMonthly.ListIndexSelected.Count == 0)
                    {
                        btnSettings.Enabled = false;
                        return;
                    }
                }
                else if (cbSettingTimeWeekDayOpsMonthly.Checked)
                {
                    if (mivenorCkCbSetTimeWeekOfMonthOpsMonthly.ListIndexSelected.Count == 0 || mivenorCkCbSetDayOFWeekOpsMonthly.ListIndexSelected.Count == 0)
                    {
                        btnSettings.Enabled = false;
                        return;
                    }

                }
            }
            btnSettings.Enabled = true;
        }

        /// <summary>
        /// Reverses GetMonthOfTheYearByIndex for single-month flags. Any other value, such as zero
        /// or a mix of months, returns -1.
        /// </summary>
        private int GetMonthIndex(MonthsOfTheYear month)
        {
            switch (month)
            {
                case MonthsOfTheYear.January: return 0;
                case MonthsOfTheYear.February: return 1;
                case MonthsOfTheYear.March: return 2;
                case MonthsOfTheYear.April: return 3;
                case MonthsOfTheYear.May: return 4;
                case MonthsOfTheYear.June: return 5;
                case MonthsOfTheYear.July: return 6;
                case MonthsOfTheYear.August: return 7;
                case MonthsOfTheYear.September: return 8;
                case MonthsOfTheYear.October: return 9;
                case MonthsOfTheYear.November: return 10;
                case MonthsOfTheYear.December: return 11;
                default: return -1;
            }
        }

        /// <summary>
        /// Maps a list index of the month list to its flag, from 0 for January to 11 for December,
        /// matching the order in SetupDataSourcePanelMonthly. Any other index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private MonthsOfTheYear GetMonthOfTheYearByIndex(int monthIndex)
        {
            switch (monthIndex)
            {
                case 0: return MonthsOfTheYear.January;
                case 1: return MonthsOfTheYear.February;
                case 2: return MonthsOfTheYear.March;
                case 3: return MonthsOfTheYear.April;
                case 4: return MonthsOfTheYear.May;
                case 5: return MonthsOfTheYear.June;
                case 6: return MonthsOfTheYear.July;
                case 7: return MonthsOfTheYear.August;
                case 8: return MonthsOfTheYear.September;
                case 9: return MonthsOfTheYear.October;
                case 10: return MonthsOfTheYear.November;
                case 11: return MonthsOfTheYear.December;
                default: throw new ArgumentOutOfRangeException(nameof(monthIndex));
            }
        }

        /// <summary>
        /// Follows the week list order: indices 0 to 3 are the first to fourth weeks and 4 is the
        /// last week. Other indices throw.
        /// </summary>
        private WhichWeek GetWeekOfMonthByIndex(int weekOfMonthIndex)
        {
            switch (weekOfMonthIndex)
            {
                case (0): return WhichWeek.FirstWeek;
                case (1): return WhichWeek.SecondWeek;
                case (2): return WhichWeek.ThirdWeek;
                case (3): return WhichWeek.FourthWeek;
                case (4): return WhichWeek.LastWeek;
                default: throw new ArgumentOutOfRangeException(nameof(weekOfMonthIndex));
            }
        }

        /// <summary>
        /// Follows the weekday list order, from 0 for Monday to 6 for Sunday; other indices throw.
        /// </summary>
        private DaysOfTheWeek GetDayOfWeekByIndex(int dayOfWeekIndex)
        {
            switch (dayOfWeekIndex)
            {
                case (0): return DaysOfTheWeek.Monday;
                case (1): return DaysOfTheWeek.Tuesday;
                case (2): return DaysOfTheWeek.Wednesday;
                case (3): return DaysOfTheWeek.Thursday;
                case (4): return DaysOfTheWeek.Friday;
                case (5): return DaysOfTheWeek.Saturday;
                case (6): return DaysOfTheWeek.Sunday;
                default: throw new ArgumentOutOfRangeException(nameof(dayOfWeekIndex));
            }
        }

        /// <summary>
        /// Puts all four schedule panels into one cell, column 0 and row 1 of tableLayoutBody,
        /// undocked and hidden. That row sits between the start time in row 0 and the advanced
        /// settings in row 2. Row 1 is made auto-size so its height follows whichever panel is
        /// visible.
        /// </summary>
        private void InitializeRadioButtonPanelMapping()
        {
            _radioButtonPanelMap[rdbOnce] = PanelOnce;
            _radioButtonPanelMap[rdbDaily] = panelDaily;
            _radioButtonPanelMap[rdbWeekly] = panelWeekly;
            _radioButtonPanelMap[rdbMonthly] = panelMonthly;
            // Distinct keeps one panel from being listed twice if more than one button maps to it.
            _allPanels.AddRange(_radioButtonPanelMap.Values.Distinct());
            const int column = 0;
            const int row = 1;
            tableLayoutBody.SuspendLayout();
            tableLayoutBody.RowStyles[row].SizeType = SizeType.AutoSize;
            foreach (var panel in _radioButtonPanelMap.Values)
            {
                panel.Dock = DockStyle.None;
                panel.AutoSize = false;
                panel.Visible = false;
                // Skips panels the table already holds, so a panel is never added twice.
                if (!tableLayoutBody.Controls.Contains(panel))
                {
                    tableLayoutBody.Controls.Add(panel, column, row);
                }
            }
            tableLayoutBody.ResumeLayout();
        }

        /// <summary>
        /// Shows every panel once and lays each out together with the table, then restores only the
        /// panel that was visible before. This way each panel has been through layout before the
        /// user switches to it. If none was visible, all end up hidden.
        /// </summary>
        private void PreMeasurePanels()
        {
            tableLayoutBody.SuspendLayout();

            var visiblePanel = _allPanels.FirstOrDefault(p => p.Visible);

            foreach (var panel in _allPanels)
            {
                var c = (Control)panel;
                c.Visible = true;
                c.PerformLayout();
            }

            tableLayoutBody.PerformLayout();

            foreach (var panel in _allPanels)
            {
                var c = (Control)panel;
                c.Visible = (c == visiblePanel);
            }

            tableLayoutBody.ResumeLayout();
        }

        private void HideAllPanels()
        {
            foreach (var panel in _allPanels)
            {
                panel.Visible = false;
            }
        }

        private void GroupRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being cleared and the one being set. Only
            // the newly checked button acts: it hides every panel, then shows its own and
            // revalidates.
            if (sender is RadioButton selectedRadioBtn && selectedRadioBtn.Checked)
            {
                HideAllPanels();
                if (_radioButtonPanelMap != null && _radioButtonPanelMap.ContainsKey(selectedRadioBtn))
                {
                    _radioButtonPanelMap[selectedRadioBtn].Visible = true;
                    ValidateForm();
                }
            }
        }

        /// <summary>
        /// Makes the two monthly mode checkboxes act like a radio pair: checking one unchecks the
        /// other and swaps which lists are enabled. Clicking the checked box to clear it just
        /// checks it again, so one mode always stays selected. The changes made here raise this
        /// event again, and the flag turns those calls into no-ops.
        /// </summary>
        private void DayAndWeekPanelMonthlyCheckedChanged(object sender, EventArgs e)
        {
            if (_isInternalChangePanelMonthly) return;

            _isInternalChangePanelMonthly = true;
            if (sender is CheckBox cb)
            {
                if (cb == cbSettingTimeDayOpsMonthly)
                {
                    if (cbSettingTimeWeekDayOpsMonthly.Checked)
                    {
                        cbSettingTimeWeekDayOpsMonthly.Checked = false;
                        mivenorCkCbSetTimeWeekOfMonthOpsMonthly.Enabled = false;
                        mivenorCkCbSetDayOFWeekOpsMonthly.Enabled = false;
                    }
                    cbSettingTimeDayOpsMonthly.Checked = true;
                    mivenorCkCbSetTimeDayOpsMonthly.Enabled = true;
                }
                else if (cb == cbSettingTimeWeekDayOpsMonthly)
                {
                    if (cbSettingTimeDayOpsMonthly.Checked)
                    {
                        cbSettingTimeDayOpsMonthly.Checked = false;
                        mivenorCkCbSetTimeDayOpsMonthly.Enabled = false;
                    }
                    cbSettingTimeWeekDayOpsMonthly.Checked = true;
                    mivenorCkCbSetTimeWeekOfMonthOpsMonthly.Enabled = true;
                    mivenorCkCbSetDayOFWeekOpsMonthly.Enabled = true;
                }
            }
            _isInternalChangePanelMonthly = false;
            ValidateForm();
        }

        /// <summary>
        /// Keeps the delay list usable only while its checkbox is checked; BtnSettings_Click also
        /// reads the list only then.
        /// </summary>
        private void CheckboxSpecifyTimeDelayCheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                if (cb.Checked)
                {
                    mivenorComboboxSpecifyDelayTime.Enabled = true;
                    mivenorComboboxSpecifyDelayTime.Enabled = true;
                }
                else
                {
                    mivenorComboboxSpecifyDelayTime.Enabled = false;
                    mivenorComboboxSpecifyDelayTime.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enables the interval, duration and stop-all options only together with their checkbox,
        /// then revalidates.
        /// </summary>
        private void CheckboxRepeatIntervalCheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                if (cb.Checked)
                {
                    mivenorComboboxRepeatinterval.Enabled = true;
                    mivenorComboboxDuration.Enabled = true;
                    cbStopAllTask.Enabled = true;
                }
                else
                {
                    mivenorComboboxRepeatinterval.Enabled = false;
                    mivenorComboboxDuration.Enabled = false;
                    cbStopAllTask.Enabled = false;
                }
                ValidateForm();
            }
        }

        /// <summary>
        /// Enables the time-limit list only while its checkbox is checked.
        /// </summary>
        private void CheckboxTimetoStopCheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                if (cb.Checked)
                {
                    mivenorComboboxTimeUntilStop.Enabled = true;
                }
                else
                {
                    mivenorComboboxTimeUntilStop.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Enables both expiry pickers only while the expiry checkbox is checked, matching when
        /// BtnSettings_Click reads them.
        /// </summary>
        private void CheckboxDateOfExpiryCheckedChanged(object sender, EventArgs e)
        {
            if (sender is CheckBox cb)
            {
                if (cb.Checked)
                {
                    dtpDateExpiry.Enabled = true;
                    dtpTimeExpiry.Enabled = true;
                }
                else
                {
                    dtpDateExpiry.Enabled = false;
                    dtpTimeExpiry.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the flags from all seven boxes instead of toggling the sender, so the result
        /// does not depend on which box changed. For example, Monday and Friday checked give Monday
        /// | Friday.
        /// </summary>
        private void CheckboxDaysOfTheWeekCheckedChanged(object sender, EventArgs e)
        {
            _daysInPanelWeekly = 0;
            if (cbMonday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Monday;
            }

            if (cbTuesday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Tuesday;
            }

            if (cbWednesday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Wednesday;
            }

            if (cbThursday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Thursday;
            }

            if (cbFriday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Friday;
            }

            if (cbSaturday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Saturday;
            }

            if (cbSunday.Checked)
            {
                _daysInPanelWeekly |= DaysOfTheWeek.Sunday;
            }
            ValidateForm();
        }
        /// <summary>
        /// List order defines the index mappings used elsewhere: index i holds Value i + 1. So
        /// index 0 is January, day 1, the first week or Monday. Day-of-month items carry the day
        /// number in Value, which BtnSettings_Click converts into the trigger's days.
        /// </summary>
        private void SetupDataSourcePanelMonthly()
        {
            mivenorCkCbSetTimeMonthOpsMonthly.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=1.ToString(), Display=Languages.TriggerSettingsForm_January},
                new OptionsCombobox(){Value=2.ToString(), Display=Languages.TriggerSettingsForm_February},
                new OptionsCombobox(){Value=3.ToString(), Display=Languages.TriggerSettingsForm_March},
                new OptionsCombobox(){Value=4.ToString(), Display=Languages.TriggerSettingsForm_April},
                new OptionsCombobox(){Value=5.ToString(), Display=Languages.TriggerSettingsForm_May},
                new OptionsCombobox(){Value=6.ToString(), Display=Languages.TriggerSettingsForm_June},
                new OptionsCombobox(){Value=7.ToString(), Display=Languages.TriggerSettingsForm_July},
                new OptionsCombobox(){Value=8.ToString(), Display=Languages.TriggerSettingsForm_August},
                new OptionsCombobox(){Value=9.ToString(), Display=Languages.TriggerSettingsForm_September},
                new OptionsCombobox(){Value=10.ToString(), Display=Languages.TriggerSettingsForm_October},
                new OptionsCombobox(){Value=11.ToString(), Display=Languages.TriggerSettingsForm_November},
                new OptionsCombobox(){Value=12.ToString(), Display=Languages.TriggerSettingsForm_December},
            };
            mivenorCkCbSetTimeDayOpsMonthly.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=1.ToString(), Display=1.ToString()},
                new OptionsCombobox(){Value=2.ToString(), Display=2.ToString()},
                new OptionsCombobox(){Value=3.ToString(), Display=3.ToString()},
                new OptionsCombobox(){Value=4.ToString(), Display=4.ToString()},
                new OptionsCombobox(){Value=5.ToString(), Display=5.ToString()},
                new OptionsCombobox(){Value=6.ToString(), Display=6.ToString()},
                new OptionsCombobox(){Value=7.ToString(), Display=7.ToString()},
                new OptionsCombobox(){Value=8.ToString(), Display=8.ToString()},
                new OptionsCombobox(){Value=9.ToString(), Display=9.ToString()},
                new OptionsCombobox(){Value=10.ToString(), Display=10.ToString()},
                new OptionsCombobox(){Value=11.ToString(), Display=11.ToString()},
                new OptionsCombobox(){Value=12.ToString(), Display=12.ToString()},
                new OptionsCombobox(){Value=13.ToString(), Display=13.ToString()},
                new OptionsCombobox(){Value=14.ToString(), Display=14.ToString()},
                new OptionsCombobox(){Value=15.ToString(), Display=15.ToString()},
                new OptionsCombobox(){Value=16.ToString(), Display=16.ToString()},
                new OptionsCombobox(){Value=17.ToString(), Display=17.ToString()},
                new OptionsCombobox(){Value=18.ToString(), Display=18.ToString()},
                new OptionsCombobox(){Value=19.ToString(), Display=19.ToString()},
                new OptionsCombobox(){Value=20.ToString(), Display=20.ToString()},
                new OptionsCombobox(){Value=21.ToString(), Display=21.ToString()},
                new OptionsCombobox(){Value=22.ToString(), Display=22.ToString()},
                new OptionsCombobox(){Value=23.ToString(), Display=23.ToString()},
                new OptionsCombobox(){Value=24.ToString(), Display=24.ToString()},
                new OptionsCombobox(){Value=25.ToString(), Display=25.ToString()},
                new OptionsCombobox(){Value=26.ToString(), Display=26.ToString()},
                new OptionsCombobox(){Value=27.ToString(), Display=27.ToString()},
                new OptionsCombobox(){Value=28.ToString(), Display=28.ToString()},
                new OptionsCombobox(){Value=29.ToString(), Display=29.ToString()},
                new OptionsCombobox(){Value=30.ToString(), Display=30.ToString()},
                new OptionsCombobox(){Value=31.ToString(), Display=31.ToString()},
            };
            mivenorCkCbSetTimeWeekOfMonthOpsMonthly.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=1.ToString(), Display=Languages.TriggerSettingsForm_FirstWeekOfMonth},
                new OptionsCombobox(){Value=2.ToString(), Display=Languages.TriggerSettingsForm_SecondWeekOfMonth},
                new OptionsCombobox(){Value=3.ToString(), Display=Languages.TriggerSettingsForm_ThirdWeekOfMonth},
                new OptionsCombobox(){Value=4.ToString(), Display=Languages.TriggerSettingsForm_FourthWeekOfMonth},
                new OptionsCombobox(){Value=5.ToString(), Display=Languages.TriggerSettingsForm_LastWeekOfMonth},
            };
            mivenorCkCbSetDayOFWeekOpsMonthly.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=1.ToString(), Display=Languages.TriggerSettingsForm_Monday},
                new OptionsCombobox(){Value=2.ToString(), Display=Languages.TriggerSettingsForm_Tuesday},
                new OptionsCombobox(){Value=3.ToString(), Display=Languages.TriggerSettingsForm_Wednesday},
                new OptionsCombobox(){Value=4.ToString(), Display=Languages.TriggerSettingsForm_Thursday},
                new OptionsCombobox(){Value=5.ToString(), Display=Languages.TriggerSettingsForm_Friday},
                new OptionsCombobox(){Value=6.ToString(), Display=Languages.TriggerSettingsForm_Saturday},
                new OptionsCombobox(){Value=7.ToString(), Display=Languages.TriggerSettingsForm_Sunday},
            };
        }
        /// <summary>
        /// Each list holds durations in seconds as Value strings. Load selects them by
        /// SelectedValue, and BtnSettings_Click parses them with int.Parse. Display and value
        /// members are set before each data source so binding uses them right away. Every default
        /// chosen by SelectedIndex is the 1 hour entry.
        /// </summary>
        private void SetupDataSourcePanelAdvanced()
        {
            mivenorComboboxSpecifyDelayTime.DisplayMember = "Display";
            mivenorComboboxSpecifyDelayTime.ValueMember = "Value";
            mivenorComboboxSpecifyDelayTime.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=30.ToString(), Display=Languages.TriggerSettingsForm_30Second},
                new OptionsCombobox(){Value=60.ToString(), Display=Languages.TriggerSettingsForm_1Minute},
                new OptionsCombobox(){Value =(30*60).ToString(), Display=Languages.TriggerSettingsForm_30Minute},
                new OptionsCombobox(){Value =3600.ToString(), Display=Languages.TriggerSettingsForm_1Hour},
                new OptionsCombobox(){Value =(3600*8).ToString(), Display=Languages.TriggerSettingsForm_8Hour},
                new OptionsCombobox(){Value =86400.ToString(), Display=Languages.TriggerSettingsForm_1Day},
            }; mivenorComboboxSpecifyDelayTime.SelectedIndex = 3;

            mivenorComboboxRepeatinterval.DisplayMember = "Display";
            mivenorComboboxRepeatinterval.ValueMember = "Value";
            mivenorComboboxRepeatinterval.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=(5*60).ToString(), Display=Languages.TriggerSettingsForm_5Minute},
                new OptionsCombobox(){Value=(10*60).ToString(), Display=Languages.TriggerSettingsForm_10Minute},
                new OptionsCombobox(){Value =(15*60).ToString(), Display=Languages.TriggerSettingsForm_15Minute},
                new OptionsCombobox(){Value =(30*60).ToString(), Display=Languages.TriggerSettingsForm_30Minute},
                new OptionsCombobox(){Value =3600.ToString(), Display=Languages.TriggerSettingsForm_1Hour},

            }; mivenorComboboxRepeatinterval.SelectedIndex = 4;

            mivenorComboboxDuration.DisplayMember = "Display";
            mivenorComboboxDuration.ValueMember = "Value";
            // Value 0 is the Indefinitely entry, which the repetition check in BtnSettings_Click
            // treats as having no upper bound.
            mivenorComboboxDuration.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=0.ToString(), Display=Languages.TriggerSettingsForm_Indefinitely},
                new OptionsCombobox(){Value=(15*60).ToString(), Display=Languages.TriggerSettingsForm_15Minute},
                new OptionsCombobox(){Value =(30*60).ToString(), Display=Languages.TriggerSettingsForm_30Minute},
                new OptionsCombobox(){Value =3600.ToString(), Display=Languages.TriggerSettingsForm_1Hour},
                new OptionsCombobox(){Value =(3600*12).ToString(), Display=Languages.TriggerSettingsForm_12Hour},
                new OptionsCombobox(){Value =86400.ToString(), Display=Languages.TriggerSettingsForm_1Day},
            }; mivenorComboboxDuration.SelectedIndex = 3;

            mivenorComboboxTimeUntilStop.DisplayMember = "Display";
            mivenorComboboxTimeUntilStop.ValueMember = "Value";
            mivenorComboboxTimeUntilStop.DataSource = new List<OptionsCombobox>()
            {
                new OptionsCombobox(){Value=(30*60).ToString(), Display=Languages.TriggerSettingsForm_30Minute},
                new OptionsCombobox(){Value=3600.ToString(), Display=Languages.TriggerSettingsForm_1Hour},
                new OptionsCombobox(){Value =(3600*2).ToString(), Display=Languages.TriggerSettingsForm_2Hour},
                new OptionsCombobox(){Value =(3600*4).ToString(), Display=Languages.TriggerSettingsForm_4Hour},
                new OptionsCombobox(){Value =(3600*8).ToString(), Display=Languages.TriggerSettingsForm_8Hour},
                new OptionsCombobox(){Value =(3600*12).ToString(), Display=Languages.TriggerSettingsForm_12Hour},
                new OptionsCombobox(){Value =86400.ToString(), Display=Languages.TriggerSettingsForm_1Day},
                new OptionsCombobox(){Value =(86400*3).ToString(), Display=Languages.TriggerSettingsForm_3Day},

            }; mivenorComboboxTimeUntilStop.SelectedIndex = 1;
        }

        /// <summary>
        /// Only user closes, including the Cancel button's Close call, are checked. While
        /// _isCloseByUser is set, a confirmation is shown and answering No cancels the close. After
        /// BtnSettings_Click clears the flag, the close goes through.
        /// </summary>
        private void TriggerSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (_isCloseByUser)
                {
                    e.Cancel = MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") == DialogResult.No;
                }
                else e.Cancel = false;
            }
        }

        /// <summary>
        /// Runs after the form is first shown, so PreMeasurePanels works on panels whose visibility
        /// and layout already apply.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            PreMeasurePanels();
        }
    }
}
