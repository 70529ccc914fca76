/*
 * Shows one user's profile, usage totals, rankings and message list in four read-only grids
 * stacked in a table layout. Callers supply data by setting the UserRanking and VersionListModel
 * properties, whose setters append grid rows; the ranking setter also resizes the layout rows to
 * fit. Setting UserInfoReadMessageListModel before VersionListModel lets already-read messages be
 * shaded gray. Double-clicking a message reports it as opened through the hardware service,
 * records it as read and shows a detail dialog. Two paint handlers draw merged group headers over
 * the totals grid and trend arrows beside ranking cells, using hidden status columns.
 */
using System.Drawing.Drawing2D;

namespace GarbeRa.UI.TalraRen.CustomControl.MIVENORDefaultMenu
{
    public partial class MIVENORTableUserInfo : UserControl
    {
        /// <summary>
        /// Version ids the user has already read. The VersionListModel setter reads it once to
        /// shade rows, and the double-click handler appends to it, so it must be non-null before a
        /// message is opened.
        /// </summary>
        public List<Services.Models.API.UserInfoReadMessageListModel>? UserInfoReadMessageListModel { get; set; }
        /// <summary>
        /// Backing list for the message table; element i is shown as row i, and the double-click
        /// handler relies on that to map a clicked row back to its version.
        /// </summary>
        private List<Services.Models.API.VersionListModel>? _versionListModel { get; set; }
        /// <summary>
        /// Write-only: setting it appends one message row per version and does not clear rows
        /// already in the table.
        /// </summary>
        public List<Services.Models.API.VersionListModel>? VersionListModel
        {
            set
            {
                _versionListModel = value;
                // The notification date is converted to local time and formatted with the current
                // UI culture's short date pattern; VersionReleaseDate must not be null or the loop
                // throws.
                var dateTimeFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat;
                // Taken once here, so messages read after this point are shaded by the
                // double-click handler rather than by this setter.
                List<string>? lstVersionIdMessageRead = UserInfoReadMessageListModel?.Select(x => x.VersionId).ToList();
                var lstIndexMessageUnread = new List<int>();
                if (_versionListModel?.Count > 0)
                {
                    for (int i = 0; i < _versionListModel.Count; i++)
                    {
                        string dateRelease = _versionListModel[i].VersionReleaseDate!.Value.ToLocalTime().ToString(dateTimeFormat.ShortDatePattern);
                        // For "ja" the Japanese title is shown, falling back to the Japanese
                        // release note when the title is null or empty; any other language uses
                        // the English title and English note the same way.
                        if (Services.Utils.AppSettingUtils.Language == "ja")
                        {
                            if (_versionListModel[i].TitleJaVer != string.Empty && _versionListModel[i].TitleJaVer != null)
                            {
                                tblInforMessage.Rows.Add(dateRelease, _versionListModel[i].TitleJaVer);
                            }
                            else
                            {
                                tblInforMessage.Rows.Add(dateRelease, _versionListModel[i].VersionReleaseNote);
                            }
                        }
                        else
                        {
                            if (_versionListModel[i].TitleEngVer != string.Empty && _versionListModel[i].TitleEngVer != null)
                            {
                                tblInforMessage.Rows.Add(dateRelease, _versionListModel[i].TitleEngVer);
                            }
                            else
                            {
                                tblInforMessage.Rows.Add(dateRelease, _versionListModel[i].versionReleaseNoteEngVer);
                            }
                        }
                        // Collects indexes of versions whose id appears in the read list. Row
                        // index i matches list index i only if the table had no rows before this
                        // setter ran.
                        if (lstVersionIdMessageRead != null && lstVersionIdMessageRead.Count > 0 && lstVersionIdMessageRead.Contains(_versionListModel[i].VersionId!))
                        {
                            lstIndexMessageUnread.Add(i);
                        }
                    }
                    // Rows whose version has already been read get a light gray background, the
                    // same shade the double-click handler applies.
                    foreach (var index in lstIndexMessageUnread)
                    {
                        tblInforMessage.Rows[index].DefaultCellStyle.BackColor = Color.LightGray;
                    }
                }
            }
        }
        /// <summary>
        /// Holds the last non-null ranking; setting null leaves both it and the grids unchanged.
        /// </summary>
        private Services.Models.API.RankingModel? _rankingUser { get; set; }
        public Services.Models.API.RankingModel? UserRanking
        {
            get { return _rankingUser; }
            set
            {
                var valUserRanking = value;
                if (valUserRanking != null)
                {
                    _rankingUser = valUserRanking;
                    //Add Data for Group UserInfo
                    gridUserInfo.Rows.Add(valUserRanking.NickName, valUserRanking.GroupName, GetRegionFromCountryId(valUserRanking.Region!), valUserRanking.UserId);
                    //Add Data for Totalization
                    gridTotalization.Rows.Add(valUserRanking.NumberOfConsecutiveLoginDays > 0 ? $"{valUserRanking.NumberOfConsecutiveLoginDays}" : "-", valUserRanking.NumberOfConsecutiveLoginMonths > 0 ? $"{valUserRanking.NumberOfConsecutiveLoginMonths}" : "-", valUserRanking.StartedAppCount > 0 ? FormatWithCommas(valUserRanking.StartedAppCount + "") : "-", valUserRanking.ExcuteCommandCount > 0 ? FormatWithCommas(valUserRanking.ExcuteCommandCount + "") : "-", ConvertDisplayTime(valUserRanking.ExecutionCommandTime));
                    //Add Data for Ranking
                    gridRanking.Rows.Add(Properties.Languages.DefaultForm_Ranking_StartAppRanking, valUserRanking.StartedAppThisMonthCount <= 0 ? "-" : FormatWithCommas(valUserRanking.StartedAppThisMonthCount + ""), valUserRanking.GroupRankAppStart > 0 ? FormatRangeRankUser(valUserRanking.GroupRankAppStart) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.RegionRankAppStart > 0 ? FormatRangeRankUser(valUserRanking.RegionRankAppStart) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.WorldRankAppStart > 0 ? FormatRangeRankUser(valUserRanking.WorldRankAppStart) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.GroupRankAppStartStatus, valUserRanking.RegionRankAppStartStatus, valUserRanking.WorldRankAppStartStatus);
                    // Same layout for the command-count ranking; a rank of zero or below shows "-"
                    // and so gets no arrow.
                    gridRanking.Rows.Add(Properties.Languages.DefaultForm_Ranking_CommandCountRanking, valUserRanking.ExcuteCommandThisMonthCount <= 0 ? "-" : FormatWithCommas(valUserRanking.ExcuteCommandThisMonthCount + ""), valUserRanking.GroupRankExcuteCommand > 0 ? FormatRangeRankUser(valUserRanking.GroupRankExcuteCommand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.RegionRankExcuteCommand > 0 ? FormatRangeRankUser(valUserRanking.RegionRankExcuteCommand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.WorldRankExcuteCommand > 0 ? FormatRangeRankUser(valUserRanking.WorldRankExcuteCommand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.GroupRankExcuteCommandStatus, valUserRanking.RegionRankExcuteCommandStatus, valUserRanking.WorldRankExcuteCommandStatus);
                    // Average command time shows "-" through ConvertDisplayTime when it is zero or
                    // less, rather than through a separate check.
                    gridRanking.Rows.Add(Properties.Languages.DefaultForm_Ranking_ExcuteCommandRanking, ConvertDisplayTime(valUserRanking.ExecutionCommandThisMonthTime), valUserRanking.GroupRankAverageExcuteComand > 0 ? FormatRangeRankUser(valUserRanking.GroupRankAverageExcuteComand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.RegionRankAverageExcuteCommand > 0 ? FormatRangeRankUser(valUserRanking.RegionRankAverageExcuteCommand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.WorldRankAverageExcuteComand > 0 ? FormatRangeRankUser(valUserRanking.WorldRankAverageExcuteComand) + " " + Properties.Languages.DefaultForm_Ranking_Suffix : "-", valUserRanking.GroupRankAverageExcuteStatus, valUserRanking.RegionRankAverageExcuteCommandStatus, valUserRanking.WorldRankAverageExcuteComandStatus);
                    // Rows are auto-sized first so that Rows[0].Height reflects the wrapped
                    // content before the layout row heights are computed from it.
                    gridUserInfo.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                    // Room for the header, one data row and one spare row; e.g. with 25 px rows
                    // and a 24 px header, 25 + 24 + 25 = 74.
                    tblpnTotal.RowStyles[1] = new RowStyle(SizeType.Absolute, gridUserInfo.Rows[0].Height + gridUserInfo.ColumnHeadersHeight + gridUserInfo.Rows[0].Height);
                    gridTotalization.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                    // The totals grid holds two rows (the label row from InitDataGridview plus the
                    // data row), so it takes two row heights plus the header plus one spare.
                    tblpnTotal.RowStyles[3] = new RowStyle(SizeType.Absolute, (gridTotalization.Rows[0].Height * 2) + gridTotalization.ColumnHeadersHeight + gridTotalization.Rows[0].Height);
                    gridRanking.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                    // Three ranking rows plus header plus one spare; all heights use row 0, so
                    // taller later rows can overflow.
                    tblpnTotal.RowStyles[5] = new RowStyle(SizeType.Absolute, (gridRanking.Rows[0].Height * 3) + gridRanking.ColumnHeadersHeight + gridRanking.Rows[0].Height);
                }
            }
        }
        public MIVENORTableUserInfo()
        {
            // InitDataGridview must run after InitializeComponent because it indexes the grid
            // columns created there.
            InitializeComponent();
            InitDataGridview();
        }
        /// <summary>
        /// Replaces the designer's header and label texts with localized resource strings and turns
        /// off column sorting so rows stay in the order the setters add them.
        /// </summary>
        private void InitDataGridview()
        {
            //GridUserInfo
            gridUserInfo.Columns[0].HeaderText = Properties.Languages.DefaultForm_UserInfo_NickName;
            gridUserInfo.Columns[1].HeaderText = Properties.Languages.DefaultForm_UserInfo_GroupName;
            gridUserInfo.Columns[2].HeaderText = Properties.Languages.DefaultForm_UserInfo_Region;
            gridUserInfo.Columns[3].HeaderText = Properties.Languages.DefaultForm_UserInfo_UserId;
            //GridTotalization
            gridTotalization.Rows.Add(Properties.Languages.DefaultForm_Totalization_DayCount, Properties.Languages.DefaultForm_Totalization_MonthCount, Properties.Languages.DefaultForm_Totalization_StartAppCount, Properties.Languages.DefaultForm_Totalization_CommandCount, Properties.Languages.DefaultForm_Totalization_ExcuteCommandTime);
            //GridRanking
            gridRanking.Columns[0].HeaderText = Properties.Languages.DefaultForm_Ranking_Items;
            gridRanking.Columns[1].HeaderText = Properties.Languages.DefaultForm_Ranking_MonthPeriod;
            gridRanking.Columns[2].HeaderText = Properties.Languages.DefaultForm_Ranking_Group;
            gridRanking.Columns[3].HeaderText = Properties.Languages.DefaultForm_Ranking_Region;
            gridRanking.Columns[4].HeaderText = Properties.Languages.DefaultForm_Ranking_World;
            foreach (DataGridViewColumn col in gridUserInfo.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            foreach (DataGridViewColumn col in gridTotalization.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            foreach (DataGridViewColumn col in gridRanking.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            lblUserInfo.Text = Properties.Languages.DefaultForm_UserInfo_Label;
            lblVersionList.Text = Properties.Languages.DefaultForm_VerisonList_Label;
            lblTotalization.Text = Properties.Languages.DefaultForm_Totalization_Label;
            lblRanking.Text = Properties.Languages.DefaultForm_Ranking_Label;
            //TableMessage
            tblInforMessage.Columns[0].HeaderText = Properties.Languages.DefaultForm_VersionMessage_NotificationDate;
            tblInforMessage.Columns[1].HeaderText = Properties.Languages.DefaultForm_VersionMessage_Title;
            tblInforMessage.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            tblInforMessage.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            foreach (DataGridViewColumn col in tblInforMessage.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            tblInforMessage.RowHeadersVisible = false;
            // The date column keeps a fixed 150 px width while the title column fills the rest;
            // wrapping plus AllCells row sizing lets long titles grow their row height.
            tblInforMessage.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            tblInforMessage.Columns[0].Width = 150;
            foreach (DataGridViewRow row in tblInforMessage.Rows)
            {
                row.Height = Utils.FunctionUtils.GetPixel(row.Height, tblInforMessage, true, null, true);
            }
            tblInforMessage.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        }
        /// <summary>
        /// Runs after the grid paints itself, so it overlays the header row: columns 0-1 become one
        /// caption and columns 2-4 another. Passing -1 as the row index returns header cell
        /// rectangles, clipped to the visible part.
        /// </summary>
        private void GridTotalization_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rectCell0 = gridTotalization.GetCellDisplayRectangle(0, -1, true);
            Rectangle rectCell1 = gridTotalization.GetCellDisplayRectangle(1, -1, true);
            Rectangle rectCell2 = gridTotalization.GetCellDisplayRectangle(2, -1, true);
            Rectangle rectCell3 = gridTotalization.GetCellDisplayRectangle(3, -1, true);
            Rectangle rectCell4 = gridTotalization.GetCellDisplayRectangle(4, -1, true);
            int mergedWidth1 = rectCell0.Width + rectCell1.Width;
            // Shifting X left by 1 and shrinking the height by 1 lines the drawn border up with
            // the grid's own header lines; e.g. two 276 px columns give one 552 px merged cell.
            Rectangle rectMerge1 = new Rectangle(rectCell0.X - 1, rectCell0.Y, mergedWidth1, rectCell0.Height - 1);
            using (Brush backgroundBrush = new SolidBrush(gridTotalization.ColumnHeadersDefaultCellStyle.BackColor))
            using (Brush textBrush = new SolidBrush(gridTotalization.ColumnHeadersDefaultCellStyle.ForeColor))
            using (Pen gridLinePen = new Pen(gridTotalization.GridColor))
            using (StringFormat strFormat = new StringFormat())
            {
                strFormat.Alignment = StringAlignment.Center;
                strFormat.LineAlignment = StringAlignment.Center;
                e.Graphics.FillRectangle(backgroundBrush, rectMerge1);
                e.Graphics.DrawRectangle(gridLinePen, rectMerge1);
                TextFormatFlags flags = TextFormatFlags.WordBreak | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                // Text is drawn in white, centered, and wrapped inside the merged rectangle with
                // the header font.
                TextRenderer.DrawText(e.Graphics, Properties.Languages.DefaultForm_Totalization_ContinousStartApp!, gridTotalization.ColumnHeadersDefaultCellStyle.Font!, rectMerge1, Color.White, flags);
                int mergedWidth2 = rectCell2.Width + rectCell3.Width + rectCell4.Width;
                Rectangle rectMerge2 = new Rectangle(rectCell2.X - 1, rectCell2.Y, mergedWidth2, rectCell2.Height - 1);
                e.Graphics.FillRectangle(backgroundBrush, rectMerge2);
                e.Graphics.DrawRectangle(gridLinePen, rectMerge2);
                TextRenderer.DrawText(e.Graphics, Properties.Languages.DefaultForm_Totalization_Totalization!, gridTotalization.ColumnHeadersDefaultCellStyle.Font!, rectMerge2, Color.White, flags);
            }
        }
        /// <summary>
        /// For the group, region and world columns in data rows, paints the cell normally, then
        /// adds a 20x20 trend arrow near the right edge and marks the event handled so the default
        /// painting does not run again.
        /// </summary>
        private void GridRanking_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex >= 2 && e.RowIndex <= 4 && e.RowIndex >= 0)
            {
                e.PaintBackground(e.ClipBounds, true);
                e.PaintContent(e.ClipBounds);
                // The status for column c lives in hidden column c + 3, so group, region and world
                // map to columns 5, 6 and 7.
                string? valueStatus = gridRanking.Rows[e.RowIndex].Cells[e.ColumnIndex + 3].Value?.ToString();
                string? value = gridRanking.Rows[e.RowIndex].Cells[e.ColumnIndex].Value?.ToString();
                if(value != "-" && !string.IsNullOrEmpty(value))
                {
                    // UP and DOWN select the matching arrow; any other status, including null,
                    // selects the flat arrow.
                    var bm = valueStatus == Services.Constants.RANKING_STATUS.UP.ToString() ? Properties.Resources.icon_arrow_up :
                        valueStatus == Services.Constants.RANKING_STATUS.DOWN.ToString() ? Properties.Resources.icon_arrow_down :
                        Properties.Resources.icon_arrow_middle;
                    // Ranges produced by FormatRangeRankUser ("11-50", "51-100", "> 100") always
                    // get the flat arrow; e.g. rank 30 shows "11-50" with a flat arrow even when
                    // its status is UP.
                    if(value.Contains("-") ||value.Contains('>'))
                    {
                        bm = Properties.Resources.icon_arrow_middle;
                    }
                    // The arrow is placed 10 px from the right edge and vertically centered using
                    // the bitmap's own size, then drawn scaled to 20x20.
                    e.Graphics.DrawImage(bm, e.CellBounds.X + e.CellBounds.Width - bm.Width - 10, e.CellBounds.Y + e.CellBounds.Height / 2 - bm.Height / 2, 20, 20);
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Row -1 is the header row and is ignored. The value sent to the service is the text of
        /// whichever cell was clicked: the date in column 0, the title in column 1.
        /// </summary>
        private async void TblInforMessage_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (_versionListModel != null && _versionListModel.Count > 0 && e.RowIndex >= 0)
            {
                //Update VersionReader
                await Services.Core.ServiceProvider.GetService<Services.IHardwareService>()?.SendUserOpenMessage(_versionListModel[e.RowIndex].VersionId!, tblInforMessage.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString()!)!;
                var openForm = new Forms.MessageDetailForm();
                // Row 0 is treated as the latest version, matching the order in which
                // VersionListModel added rows.
                openForm.VersionRow.IsLastestVerision = e.RowIndex == 0;
                openForm.VersionRow.VersionReleaseNote = tblInforMessage.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                // The language branch chooses which note and title the dialog receives, mirroring
                // the choice made when the row was filled.
                if (Services.Utils.AppSettingUtils.Language == "ja")
                {
                    openForm.VersionRow.VersionReleaseNote = _versionListModel[e.RowIndex].VersionReleaseNote;
                    openForm.VersionRow.TitleJaVer = _versionListModel[e.RowIndex].TitleJaVer;
                }
                else
                {
                    openForm.VersionRow.VersionReleaseNote = _versionListModel[e.RowIndex].versionReleaseNoteEngVer;
                    openForm.VersionRow.TitleEngVer = _versionListModel[e.RowIndex].TitleEngVer;
                }
                openForm.VersionRow.VersionNumber = _versionListModel[e.RowIndex].VersionNumber;
                openForm.VersionRow.VersionReleaseDate = _versionListModel[e.RowIndex].VersionReleaseDate!.Value.ToLocalTime();
                // Marks the version as read both in the list and in the row color before the modal
                // dialog blocks, so the change is visible behind the dialog.
                UserInfoReadMessageListModel!.Add(new Services.Models.API.UserInfoReadMessageListModel() { VersionId = _versionListModel[e.RowIndex].VersionId });
                tblInforMessage.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightGray;
                openForm.ShowDialog();
            }
        }
        #region Method Handle
        /// <summary>
        /// Maps the exact, case-sensitive codes "JPN" and "VN" to localized country names and
        /// returns "Unknow" for any other code; a null code makes TryGetValue throw.
        /// </summary>
        private string GetRegionFromCountryId(string countryId)
        {
            Dictionary<string, string> countryMappings = new Dictionary<string, string>
            {
                {"JPN", Properties.Languages.DefaultForm_UserInfo_Country_Japan},
                {"VN", Properties.Languages.DefaultForm_UserInfo_Country_VietNam}
            };

            if (countryMappings.TryGetValue(countryId, out string? country))
            {
                return country;
            }

            return "Unknow";
        }
        /// <summary>
        /// The input is in hours. It is converted to seconds and shown in the largest unit that
        /// fits, rounded to one decimal: 0.01 gives 36 s, 0.5 gives 1800 s, shown as "30 m", and
        /// 1.5 gives "1.5 h". Zero or negative gives "-".
        /// </summary>
        private string? ConvertDisplayTime(double value)
        {
            if (value > 0)
            {
                double second = value * 3600;
                if (second < 60)
                {
                    var rounded = Math.Round(second, 1);
                    return $"{rounded} s";
                }
                if (second >= 60 && second < 3600)
                {
                    var minute = Math.Round(second / 60, 1);
                    return $"{minute} m";
                }
                var hour = Math.Round(second / 3600, 1);
                return $"{hour} h";
            }
            return "-";
        }        
        /// <summary>
        /// Parses with the current culture and returns "N0", a whole number with culture group
        /// separators, e.g. "1234567" becomes "1,234,567" under an English culture. Unparseable
        /// input returns an empty string.
        /// </summary>
        public string? FormatWithCommas(string numberString)
        {            
            if (!decimal.TryParse(numberString, out decimal number))
            {
                return string.Empty;
            }
            return string.Format("{0:N0}", number);
        }
        /// <summary>
        /// Exact ranks are shown only below 11; larger ranks become a bucket, e.g. 37 gives "11-50"
        /// and 150 gives "&gt; 100". Callers pass only positive ranks.
        /// </summary>
        public string? FormatRangeRankUser(int ranking)
        {
            if(ranking < 11)
            {
                return ranking.ToString();
            }
            else if (ranking >= 11 && ranking <= 50)
            {
                return "11-50";
            }            
            else if(ranking >= 51 && ranking <= 100)
            {
                return "51-100";
            }
            return "> 100";
        }
        #endregion
    }
}
