namespace GarbeRa.UI.TalraRen.CustomControl.MIVENORDefaultMenu
{
    partial class MIVENORTableUserInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            pnlTotal = new Panel();
            tblpnTotal = new TableLayoutPanel();
            tblInforMessage = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            gridRanking = new DataGridView();
            Items = new DataGridViewTextBoxColumn();
            MonthPeriod = new DataGridViewTextBoxColumn();
            Group = new DataGridViewTextBoxColumn();
            Region = new DataGridViewTextBoxColumn();
            World = new DataGridViewTextBoxColumn();
            GroupRankStatus = new DataGridViewTextBoxColumn();
            RegionRankStatus = new DataGridViewTextBoxColumn();
            WorldRankStatus = new DataGridViewTextBoxColumn();
            gridTotalization = new DataGridView();
            DayCount = new DataGridViewTextBoxColumn();
            MonthCount = new DataGridViewTextBoxColumn();
            StartAppCount = new DataGridViewTextBoxColumn();
            CommandCount = new DataGridViewTextBoxColumn();
            ExcuteCommandTimes = new DataGridViewTextBoxColumn();
            lblUserInfo = new Label();
            gridUserInfo = new DataGridView();
            GroupName = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            UserId = new DataGridViewTextBoxColumn();
            NickName = new DataGridViewTextBoxColumn();
            lblVersionList = new Label();
            lblTotalization = new Label();
            lblRanking = new Label();
            pnlTotal.SuspendLayout();
            tblpnTotal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tblInforMessage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridRanking).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridTotalization).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridUserInfo).BeginInit();
            SuspendLayout();
            // 
            // pnlTotal
            // 
            pnlTotal.Controls.Add(tblpnTotal);
            pnlTotal.Dock = DockStyle.Fill;
            pnlTotal.Location = new Point(0, 0);
            pnlTotal.Margin = new Padding(2, 3, 2, 3);
            pnlTotal.Name = "pnlTotal";
            pnlTotal.Size = new Size(1381, 773);
            pnlTotal.TabIndex = 0;
            // 
            // tblpnTotal
            // 
            tblpnTotal.ColumnCount = 1;
            tblpnTotal.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tblpnTotal.Controls.Add(tblInforMessage, 0, 7);
            tblpnTotal.Controls.Add(gridRanking, 0, 5);
            tblpnTotal.Controls.Add(gridTotalization, 0, 3);
            tblpnTotal.Controls.Add(lblUserInfo, 0, 0);
            tblpnTotal.Controls.Add(gridUserInfo, 0, 1);
            tblpnTotal.Controls.Add(lblVersionList, 0, 6);
            tblpnTotal.Controls.Add(lblTotalization, 0, 2);
            tblpnTotal.Controls.Add(lblRanking, 0, 4);
            tblpnTotal.Dock = DockStyle.Fill;
            tblpnTotal.Location = new Point(0, 0);
            tblpnTotal.Margin = new Padding(2, 3, 2, 3);
            tblpnTotal.Name = "tblpnTotal";
            tblpnTotal.RowCount = 8;
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 56F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 80F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 104F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tblpnTotal.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
            tblpnTotal.Size = new Size(1381, 773);
            tblpnTotal.TabIndex = 0;
            // 
            // tblInforMessage
            // 
            tblInforMessage.AllowUserToAddRows = false;
            tblInforMessage.AllowUserToDeleteRows = false;
            tblInforMessage.AllowUserToResizeColumns = false;
            tblInforMessage.AllowUserToResizeRows = false;
            tblInforMessage.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            tblInforMessage.BackgroundColor = Color.White;
            tblInforMessage.BorderStyle = BorderStyle.None;
            tblInforMessage.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            tblInforMessage.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(68, 114, 196);
            dataGridViewCellStyle1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle1.ForeColor = Color.White;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            tblInforMessage.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            tblInforMessage.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            tblInforMessage.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2 });
            tblInforMessage.Dock = DockStyle.Fill;
            tblInforMessage.EnableHeadersVisualStyles = false;
            tblInforMessage.Location = new Point(0, 336);
            tblInforMessage.Margin = new Padding(0);
            tblInforMessage.Name = "tblInforMessage";
            tblInforMessage.ReadOnly = true;
            tblInforMessage.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            tblInforMessage.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            tblInforMessage.RowHeadersVisible = false;
            tblInforMessage.RowHeadersWidth = 62;
            tblInforMessage.RowTemplate.Height = 25;
            tblInforMessage.ScrollBars = ScrollBars.Vertical;
            tblInforMessage.SelectionMode = DataGridViewSelectionMode.CellSelect;
            tblInforMessage.Size = new Size(1381, 437);
            tblInforMessage.TabIndex = 8;
            tblInforMessage.CellDoubleClick += TblInforMessage_CellDoubleClick;
            // 
            // Column1
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.SelectionBackColor = Color.LightGray;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            Column1.DefaultCellStyle = dataGridViewCellStyle3;
            Column1.HeaderText = "Notification date";
            Column1.MinimumWidth = 8;
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            // 
            // Column2
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.SelectionBackColor = Color.LightGray;
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            Column2.DefaultCellStyle = dataGridViewCellStyle4;
            Column2.HeaderText = "Title";
            Column2.MinimumWidth = 8;
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            // 
            // gridRanking
            // 
            gridRanking.AllowUserToAddRows = false;
            gridRanking.AllowUserToDeleteRows = false;
            gridRanking.AllowUserToResizeColumns = false;
            gridRanking.AllowUserToResizeRows = false;
            gridRanking.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridRanking.BackgroundColor = Color.White;
            gridRanking.BorderStyle = BorderStyle.None;
            gridRanking.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = Color.FromArgb(68, 114, 196);
            dataGridViewCellStyle5.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle5.ForeColor = Color.White;
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            gridRanking.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            gridRanking.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridRanking.Columns.AddRange(new DataGridViewColumn[] { Items, MonthPeriod, Group, Region, World, GroupRankStatus, RegionRankStatus, WorldRankStatus });
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle6.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.False;
            gridRanking.DefaultCellStyle = dataGridViewCellStyle6;
            gridRanking.Dock = DockStyle.Fill;
            gridRanking.EnableHeadersVisualStyles = false;
            gridRanking.Location = new Point(0, 208);
            gridRanking.Margin = new Padding(0);
            gridRanking.Name = "gridRanking";
            gridRanking.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle7.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle7.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.True;
            gridRanking.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            gridRanking.RowHeadersVisible = false;
            gridRanking.RowHeadersWidth = 62;
            gridRanking.RowTemplate.Height = 25;
            gridRanking.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridRanking.Size = new Size(1381, 104);
            gridRanking.TabIndex = 7;
            gridRanking.CellPainting += GridRanking_CellPainting;
            // 
            // Items
            // 
            Items.HeaderText = "Items";
            Items.MinimumWidth = 8;
            Items.Name = "Items";
            Items.ReadOnly = true;
            // 
            // MonthPeriod
            // 
            MonthPeriod.HeaderText = "MonthPeriod";
            MonthPeriod.MinimumWidth = 8;
            MonthPeriod.Name = "MonthPeriod";
            MonthPeriod.ReadOnly = true;
            // 
            // Group
            // 
            Group.HeaderText = "Group";
            Group.MinimumWidth = 8;
            Group.Name = "Group";
            Group.ReadOnly = true;
            // 
            // Region
            // 
            Region.HeaderText = "Region";
            Region.MinimumWidth = 8;
            Region.Name = "Region";
            Region.ReadOnly = true;
            // 
            // World
            // 
            World.HeaderText = "World";
            World.MinimumWidth = 8;
            World.Name = "World";
            World.ReadOnly = true;
            // 
            // GroupRankStatus
            // 
            GroupRankStatus.HeaderText = "GroupRankStatus";
            GroupRankStatus.MinimumWidth = 8;
            GroupRankStatus.Name = "GroupRankStatus";
            GroupRankStatus.ReadOnly = true;
            GroupRankStatus.Visible = false;
            // 
            // RegionRankStatus
            // 
            RegionRankStatus.HeaderText = "RegionRankStatus";
            RegionRankStatus.MinimumWidth = 8;
            RegionRankStatus.Name = "RegionRankStatus";
            RegionRankStatus.ReadOnly = true;
            RegionRankStatus.Visible = false;
            // 
            // WorldRankStatus
            // 
            WorldRankStatus.HeaderText = "WorldRankStatus";
            WorldRankStatus.MinimumWidth = 8;
            WorldRankStatus.Name = "WorldRankStatus";
            WorldRankStatus.ReadOnly = true;
            WorldRankStatus.Visible = false;
            // 
            // gridTotalization
            // 
            gridTotalization.AllowUserToAddRows = false;
            gridTotalization.AllowUserToDeleteRows = false;
            gridTotalization.AllowUserToResizeColumns = false;
            gridTotalization.AllowUserToResizeRows = false;
            gridTotalization.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridTotalization.BackgroundColor = Color.White;
            gridTotalization.BorderStyle = BorderStyle.None;
            gridTotalization.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = Color.FromArgb(68, 114, 196);
            dataGridViewCellStyle8.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle8.ForeColor = Color.White;
            dataGridViewCellStyle8.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
            gridTotalization.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            gridTotalization.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridTotalization.Columns.AddRange(new DataGridViewColumn[] { DayCount, MonthCount, StartAppCount, CommandCount, ExcuteCommandTimes });
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle9.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle9.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle9.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle9.WrapMode = DataGridViewTriState.False;
            gridTotalization.DefaultCellStyle = dataGridViewCellStyle9;
            gridTotalization.Dock = DockStyle.Fill;
            gridTotalization.EnableHeadersVisualStyles = false;
            gridTotalization.Location = new Point(0, 104);
            gridTotalization.Margin = new Padding(0);
            gridTotalization.Name = "gridTotalization";
            gridTotalization.ReadOnly = true;
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle10.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle10.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
            gridTotalization.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            gridTotalization.RowHeadersVisible = false;
            gridTotalization.RowHeadersWidth = 62;
            gridTotalization.RowTemplate.Height = 25;
            gridTotalization.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridTotalization.Size = new Size(1381, 80);
            gridTotalization.TabIndex = 6;
            gridTotalization.Paint += GridTotalization_Paint;
            // 
            // DayCount
            // 
            DayCount.HeaderText = "DayCount";
            DayCount.MinimumWidth = 8;
            DayCount.Name = "DayCount";
            DayCount.ReadOnly = true;
            // 
            // MonthCount
            // 
            MonthCount.HeaderText = "MonthCount";
            MonthCount.MinimumWidth = 8;
            MonthCount.Name = "MonthCount";
            MonthCount.ReadOnly = true;
            // 
            // StartAppCount
            // 
            StartAppCount.HeaderText = "StartAppCount";
            StartAppCount.MinimumWidth = 8;
            StartAppCount.Name = "StartAppCount";
            StartAppCount.ReadOnly = true;
            // 
            // CommandCount
            // 
            CommandCount.HeaderText = "CommandCount";
            CommandCount.MinimumWidth = 8;
            CommandCount.Name = "CommandCount";
            CommandCount.ReadOnly = true;
            // 
            // ExcuteCommandTimes
            // 
            ExcuteCommandTimes.HeaderText = "ExcuteCommandTimes";
            ExcuteCommandTimes.MinimumWidth = 8;
            ExcuteCommandTimes.Name = "ExcuteCommandTimes";
            ExcuteCommandTimes.ReadOnly = true;
            // 
            // lblUserInfo
            // 
            lblUserInfo.AutoSize = true;
            lblUserInfo.BackColor = Color.White;
            lblUserInfo.Dock = DockStyle.Fill;
            lblUserInfo.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            lblUserInfo.ForeColor = Color.Navy;
            lblUserInfo.Location = new Point(0, 0);
            lblUserInfo.Margin = new Padding(0);
            lblUserInfo.Name = "lblUserInfo";
            lblUserInfo.Padding = new Padding(10, 0, 0, 0);
            lblUserInfo.Size = new Size(1381, 24);
            lblUserInfo.TabIndex = 0;
            lblUserInfo.Text = "ユーザー情報";
            lblUserInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gridUserInfo
            // 
            gridUserInfo.AllowUserToAddRows = false;
            gridUserInfo.AllowUserToDeleteRows = false;
            gridUserInfo.AllowUserToResizeColumns = false;
            gridUserInfo.AllowUserToResizeRows = false;
            gridUserInfo.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            gridUserInfo.BackgroundColor = Color.White;
            gridUserInfo.BorderStyle = BorderStyle.None;
            gridUserInfo.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = Color.FromArgb(68, 114, 196);
            dataGridViewCellStyle11.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle11.ForeColor = Color.White;
            dataGridViewCellStyle11.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = DataGridViewTriState.True;
            gridUserInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle11;
            gridUserInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridUserInfo.Columns.AddRange(new DataGridViewColumn[] { GroupName, dataGridViewTextBoxColumn1, UserId, NickName });
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = SystemColors.Window;
            dataGridViewCellStyle12.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle12.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle12.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle12.WrapMode = DataGridViewTriState.False;
            gridUserInfo.DefaultCellStyle = dataGridViewCellStyle12;
            gridUserInfo.Dock = DockStyle.Fill;
            gridUserInfo.EnableHeadersVisualStyles = false;
            gridUserInfo.Location = new Point(0, 24);
            gridUserInfo.Margin = new Padding(0);
            gridUserInfo.Name = "gridUserInfo";
            gridUserInfo.ReadOnly = true;
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = SystemColors.ControlLightLight;
            dataGridViewCellStyle13.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point);
            dataGridViewCellStyle13.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = DataGridViewTriState.True;
            gridUserInfo.RowHeadersDefaultCellStyle = dataGridViewCellStyle13;
            gridUserInfo.RowHeadersVisible = false;
            gridUserInfo.RowHeadersWidth = 62;
            gridUserInfo.RowTemplate.Height = 25;
            gridUserInfo.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridUserInfo.Size = new Size(1381, 56);
            gridUserInfo.TabIndex = 1;
            // 
            // GroupName
            // 
            GroupName.HeaderText = "GroupName";
            GroupName.MinimumWidth = 8;
            GroupName.Name = "GroupName";
            GroupName.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.HeaderText = "Region";
            dataGridViewTextBoxColumn1.MinimumWidth = 8;
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // UserId
            // 
            UserId.HeaderText = "UserId";
            UserId.MinimumWidth = 8;
            UserId.Name = "UserId";
            UserId.ReadOnly = true;
            // 
            // NickName
            // 
            NickName.HeaderText = "NickName";
            NickName.MinimumWidth = 8;
            NickName.Name = "NickName";
            NickName.ReadOnly = true;
            // 
            // lblVersionList
            // 
            lblVersionList.AutoSize = true;
            lblVersionList.BackColor = Color.White;
            lblVersionList.Dock = DockStyle.Fill;
            lblVersionList.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            lblVersionList.ForeColor = Color.Navy;
            lblVersionList.Location = new Point(0, 312);
            lblVersionList.Margin = new Padding(0);
            lblVersionList.Name = "lblVersionList";
            lblVersionList.Padding = new Padding(10, 0, 0, 0);
            lblVersionList.Size = new Size(1381, 24);
            lblVersionList.TabIndex = 2;
            lblVersionList.Text = "メッセージ一覧";
            lblVersionList.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblTotalization
            // 
            lblTotalization.AutoSize = true;
            lblTotalization.BackColor = Color.White;
            lblTotalization.Dock = DockStyle.Fill;
            lblTotalization.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            lblTotalization.ForeColor = Color.Navy;
            lblTotalization.Location = new Point(0, 80);
            lblTotalization.Margin = new Padding(0);
            lblTotalization.Name = "lblTotalization";
            lblTotalization.Padding = new Padding(10, 0, 0, 0);
            lblTotalization.Size = new Size(1381, 24);
            lblTotalization.TabIndex = 3;
            lblTotalization.Text = "集計";
            lblTotalization.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblRanking
            // 
            lblRanking.AutoSize = true;
            lblRanking.BackColor = Color.White;
            lblRanking.Dock = DockStyle.Fill;
            lblRanking.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point);
            lblRanking.ForeColor = Color.Navy;
            lblRanking.Location = new Point(0, 184);
            lblRanking.Margin = new Padding(0);
            lblRanking.Name = "lblRanking";
            lblRanking.Padding = new Padding(10, 0, 0, 0);
            lblRanking.Size = new Size(1381, 24);
            lblRanking.TabIndex = 4;
            lblRanking.Text = "ランキング";
            lblRanking.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // MIVENORTableUserInfo
            // 
            AutoScaleDimensions = new SizeF(8F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlTotal);
            Margin = new Padding(2, 3, 2, 3);
            Name = "MIVENORTableUserInfo";
            Size = new Size(1381, 773);
            pnlTotal.ResumeLayout(false);
            tblpnTotal.ResumeLayout(false);
            tblpnTotal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)tblInforMessage).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridRanking).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridTotalization).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridUserInfo).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Panel pnlTotal;
        private TableLayoutPanel tblpnTotal;
        private Label lblUserInfo;
        private DataGridView gridUserInfo;
        private Label lblVersionList;
        private Label lblTotalization;
        private Label lblRanking;
        private DataGridView gridRanking;
        private DataGridView gridTotalization;
        private DataGridView tblInforMessage;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn DayCount;
        private DataGridViewTextBoxColumn MonthCount;
        private DataGridViewTextBoxColumn StartAppCount;
        private DataGridViewTextBoxColumn CommandCount;
        private DataGridViewTextBoxColumn ExcuteCommandTimes;
        private DataGridViewTextBoxColumn GroupName;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn UserId;
        private DataGridViewTextBoxColumn NickName;
        private DataGridViewTextBoxColumn Items;
        private DataGridViewTextBoxColumn MonthPeriod;
        private DataGridViewTextBoxColumn Group;
        private DataGridViewTextBoxColumn Region;
        private DataGridViewTextBoxColumn World;
        private DataGridViewTextBoxColumn GroupRankStatus;
        private DataGridViewTextBoxColumn RegionRankStatus;
        private DataGridViewTextBoxColumn WorldRankStatus;
    }
}
