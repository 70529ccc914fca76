/*
 * Handles the main window's analysis buttons, its single chart window, the sideways scrolling of
 * the ribbon tabs and the Nova panel. Several analysis buttons follow the same path: take focus
 * off the active control, get a validated table model, let QuickExecuteCommand try to handle the
 * command, and otherwise open a modal form that carries the table and the open tab's filter
 * condition. Only one chart form is tracked, in _currentChartForm; a new request while one is open
 * is stored in _pendingChartFormInformation and the open form is closed, its FormClosed handler
 * replays the request, and a cancelled close discards it. Ribbon scrolling moves every child
 * control of the selected tab by pixelScroll and counts the steps in scrollTabNum, which
 * UpdateScrollButtonVisibility uses to undo the scrolling and to show or hide the two scroll
 * panels.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Utils;
using GarbeRa.UI.Properties;
using GarbeRa.UI.TalraRen;
using GarbeRa.UI.Utils;
namespace GarbeRa.UI.Forms
{
    public partial class MainForm : Form
    {
        private async void BtnBenfordForm_Click(object sender, EventArgs e)
        {
            // Setting ActiveControl to null takes focus off whichever control held it before the
            // dialog opens.
            ActiveControl = null;
            // A null table model ends the handler, and nothing opens.
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            // QuickExecuteCommand returns true when it has dealt with the BENFORD command itself,
            // and the dialog opens only when it returns false.
            var handled = await QuickExecuteCommand(COMMAND_TYPE_CPP.BENFORD, tableObj);
            if (!handled)
            {
                // The open tab's filter condition for _openingTablePath; a null or empty result
                // leaves FilterConditon unset on the form.
                var currentTabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

                var benfordFrom = new BenfordForm
                {
                    TableObj = tableObj,
                };

                // The dialog raises DisableButtonEvent back into this form's DisableButton
                // handler.
                benfordFrom.DisableButtonEvent += DisableButton;

                // If there is an open tab, assign the FilterCondition.
                if (!string.IsNullOrEmpty(currentTabOpenTable))
                {
                    benfordFrom.FilterConditon = currentTabOpenTable;
                }
                // ShowDialog with this form as owner blocks the handler until the dialog is
                // closed.
                benfordFrom.ShowDialog(this);
            }
        }

        private async void BtnSequenceForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            // Same flow as the Benford button, but with the SEQUENCE command and SequenceForm.
            var handled = await QuickExecuteCommand(
                COMMAND_TYPE_CPP.SEQUENCE,
                tableObj
            );

            if (!handled)
            {
                _tabControlV2.CheckTabOpenTable(_openingTablePath);

                var sequenceForm = new global::Forms.SequenceForm
                {
                    TableObj = tableObj,
                };

                sequenceForm.DisableButtonEvent += DisableButton;

                // If there is an open tab, assign the FilterCondition.
                var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

                if (!string.IsNullOrEmpty(tabOpenTable))
                {
                    sequenceForm.FilterConditon = tabOpenTable;
                }
                sequenceForm.ShowDialog(this);
            }
        }
        /// <summary>
        /// Progress callback that may arrive off the UI thread. It then re-enters itself through
        /// Invoke, which runs it on the UI thread, and returns a task that is already completed.
        /// </summary>
        private Task CallbackExecute(CallbackExecuteRes model)
        {
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(async () =>
                {
                    await CallbackExecute(model);
                }));
                return Task.CompletedTask;
            }

            if (model is not null)
            {

                // Only a non-null Percentage updates the bar, and doing so also makes the bar
                // visible; a value of 42 shows the caption "42".
                if (model.Percentage.HasValue)
                {
                    textProgress.Visible = true;
                    textProgress.Value = model.Percentage.Value;
                    textProgress.CustomText = $"{textProgress.Value}";
                }
            }
            return Task.CompletedTask;
        }


        private async void BtnVerify_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            // Same flow as the Benford button, with the VERIFY command and VerifyForm.
            var handled = await QuickExecuteCommand(
                COMMAND_TYPE_CPP.VERIFY,
                tableObj
            );

            if (!handled)
            {
                var verifyForm = new global::Forms.VerifyForm
                {
                    TableObj = tableObj,
                };

                verifyForm.DisableButtonEvent += DisableButton;

                // If there is an open tab, assign the FilterCondition.
                var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

                if (!string.IsNullOrEmpty(tabOpenTable))
                {
                    verifyForm.FilterConditon = tabOpenTable;
                }
                verifyForm.ShowDialog(this);
            }
        }

        private void BtnDocument_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var documentForm = new DocumentForm();
            documentForm.ShowDialog(this);
        }

        private void BtnChart_Click(object sender, EventArgs e)
        {
            ActiveControl = null;

            // No config path is passed, so chartConfigPath stays null, and the new form is asked
            // to refresh navigation.
            OpenSingleChartForm(isNeedRefreshNav: true);
        }

        private void BtnOpenChart_Click(object sender, EventArgs e)
        {
            ActiveControl = null;

            OpenFileDialog openFileDialog = new OpenFileDialog()
            {
                Filter = $"{Properties.Languages._010005_020_030} (*.mivenor)|*.json",
                FilterIndex = 1,
                Title = Properties.Languages._010005_020_031,
            };

            var drRes = openFileDialog.ShowDialog();

            // Only OK opens the chosen file as the chart configuration; cancelling leaves any
            // current chart untouched.
            if (drRes == DialogResult.OK)
            {
                OpenSingleChartForm(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Keeps at most one chart form tracked. With none open, the new form is wired to both
        /// close handlers, recorded as current, its path stored in
        /// AppSettingUtils.OpeningChartFilePath, and shown modeless. With one open, the request is
        /// queued and the open form is told to close, and CurrentChartForm_FormClosed later opens
        /// the queued request.
        /// </summary>
        private void OpenSingleChartForm(string? chartConfigPath = null, bool isNeedRefreshNav = false)
        {
            var form = new global::Forms.ChartForm.ChartForm(chartConfigPath, isNeedRefreshNav: isNeedRefreshNav);

            if (_currentChartForm == null)
            {
                form.FormClosed += CurrentChartForm_FormClosed;
                form.FormClosingProcessCancelled += CurrentChartForm_FormClosingProcessCancelled;
                _currentChartForm = form;

                AppSettingUtils.OpeningChartFilePath = chartConfigPath;
                form.Show();
            }
            else
            {
                // Only the latest request is kept, so a second request made before the close
                // finishes replaces the first.
                _pendingChartFormInformation = ( chartConfigPath, isNeedRefreshNav );

                // A minimized form is restored and activated before Close so that it is in front
                // while it handles its own closing.
                if (_currentChartForm.WindowState == FormWindowState.Minimized)
                {
                    _currentChartForm.WindowState = FormWindowState.Maximized;
                }

                _currentChartForm.Activate();

                _currentChartForm.Close();
            }
        }

        /// <summary>
        /// Unhooks both handlers from the closed form, clears the current slot and the stored path,
        /// then replays any queued request. Because _currentChartForm is now null, the replay takes
        /// the open branch of OpenSingleChartForm.
        /// </summary>
        private void CurrentChartForm_FormClosed(object? sender, FormClosedEventArgs e)
        {
            var form = sender as global::Forms.ChartForm.ChartForm;
            if (form != null)
            {
                form.FormClosed -= CurrentChartForm_FormClosed;
                form.FormClosingProcessCancelled -= CurrentChartForm_FormClosingProcessCancelled;
            }
            _currentChartForm = null;
            
            AppSettingUtils.OpeningChartFilePath = null;

            if (_pendingChartFormInformation != null)
            {
                var data = _pendingChartFormInformation.Value;
                // Clearing the queue before reopening stops the same request from being replayed
                // on the next close.
                _pendingChartFormInformation = null;
                OpenSingleChartForm(data.Item1, data.Item2);
            }
        }

        /// <summary>
        /// The close was cancelled, so the chart form stays current and the queued request is
        /// dropped instead of opened later.
        /// </summary>
        private void CurrentChartForm_FormClosingProcessCancelled(object? sender, EventArgs e)
        {
            _pendingChartFormInformation = null;
        }

        /// <summary>
        /// Closes the current chart form and completes only when its FormClosed event fires. If the
        /// close is cancelled and the form stays open, the returned task does not complete.
        /// </summary>
        private async Task CloseCurrentChartFormAsync()
        {
            if (_currentChartForm == null) return;

            _currentChartForm.isCloseFormOnCancelSaveChartFile = true;

            var tcs = new TaskCompletionSource();

            // The handler is attached before Close so that a close finishing synchronously still
            // completes the task; TrySetResult makes a second firing harmless.
            _currentChartForm.FormClosed += (s, e) => tcs.TrySetResult();

            _currentChartForm.Close();

            await tcs.Task;
        }

        private void BtnFolderExport_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var folderExportForm = new FolderExportForm();
            folderExportForm.ShowDialog(this);
        }

        private async void BtnKeywordExtract_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            // Unlike the Benford and Sequence buttons, there is no QuickExecuteCommand shortcut
            // here: the dialog always opens once a table model exists.
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            var keywordExtractForm = new Forms.KeywordExtractForm
            {
                TableObj = tableObj,
            };

            keywordExtractForm.DisableButtonEvent += DisableButton;

            // If there is an open tab, assign the FilterCondition.
            var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

            if (!string.IsNullOrEmpty(tabOpenTable))
            {
                keywordExtractForm.FilterConditon = tabOpenTable;
            }
            keywordExtractForm.ShowDialog(this);
        }

        private async void BtnDeviation_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            // Same direct-dialog flow as the keyword extract button, using DeviationForm.
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            var deviationForm = new DeviationForm
            {
                TableObj = tableObj,
            };

            deviationForm.DisableButtonEvent += DisableButton;

            // If there is an open tab, assign the FilterCondition.
            var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

            if (!string.IsNullOrEmpty(tabOpenTable))
            {
                deviationForm.FilterConditon = tabOpenTable;
            }
            deviationForm.ShowDialog(this);
        }

        /// <summary>
        /// On a tab switch, the tab being left is reset, meaning its controls shift back by
        /// scrollTabNum steps and the count returns to zero. The shared scroll panels then move
        /// onto the new tab.
        /// </summary>
        private void RibonMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage selectedTab = RibonMenu.SelectedTab;
            if (selectedTab != null)
            {
                if (_previousRibbonTab != null && _previousRibbonTab != selectedTab)
                {
                    UpdateScrollButtonVisibility(_previousRibbonTab, true);
                }
                _previousRibbonTab = selectedTab;
                // A control has a single parent, so the panels are removed from the old tab before
                // being added to the new one; BringToFront keeps them above the ribbon buttons.
                panelScrollRight.Parent?.Controls.Remove(panelScrollRight);
                panelScrollLeft.Parent?.Controls.Remove(panelScrollLeft);
                selectedTab.Controls.Add(panelScrollRight);
                selectedTab.Controls.Add(panelScrollLeft);
                panelScrollRight.BringToFront();
                panelScrollLeft.BringToFront();
                // With reset false, this only rechecks the new tab's overflow and panel
                // visibility.
                UpdateScrollButtonVisibility(selectedTab, false);
            }
        }

        private void TabPage_SizeChanged(object sender, EventArgs e)
        {
            // A resize can make the buttons fit or overflow, so the scroll offset and panel
            // visibility are rechecked.
            UpdateScrollButtonVisibility(RibonMenu.SelectedTab);
        }

        /// <summary>
        /// Moves every child control of the selected tab left by pixelScroll and counts one step.
        /// If pixelScroll were 50, three clicks would leave scrollTabNum at 3 and the controls 150
        /// pixels left of where they started.
        /// </summary>
        private void BtnScrollRight_Click(object sender, EventArgs e)
        {
            TabPage selectedTab = RibonMenu.SelectedTab;
            if (selectedTab.Controls.Count > 0)
            {
                foreach (Control ctrl in selectedTab.Controls)
                {
                    ctrl.Left -= pixelScroll;
                }
                scrollTabNum += 1;
                UpdateScrollButtonVisibility(selectedTab);
            }
        }

        /// <summary>
        /// Repeats one scroll step per tick while a scroll button is held. A direction of -1 steps
        /// right; any other value steps left, and only while scrollTabNum is above zero.
        /// </summary>
        private void ScrollTimer_Tick(Object sender, EventArgs e)
        {
            if (scrollDirection == -1)
            {
                BtnScrollRight_Click(sender,e);
            }
            else
            {
                if (scrollTabNum > 0)
                {
                    BtnScrollLeft_Click(sender, e);
                }
            }
        }
        private void BtnScrollLeft_Click(object sender, EventArgs e)
        {
            TabPage selectedTab = RibonMenu.SelectedTab;
            if (selectedTab.Controls.Count > 0)
            {
                // The step count never goes below zero, so controls cannot be moved right of their
                // starting place.
                if (scrollTabNum > 0)
                {
                    foreach (Control ctrl in selectedTab.Controls)
                    {
                        ctrl.Left += pixelScroll;
                    }
                    scrollTabNum -= 1;
                }
                UpdateScrollButtonVisibility(selectedTab);
            }
        }

        private void BtnTemplateImport_Click(object sender, EventArgs e)
        {
            // Open File
            using (var filePicker = new OpenFileDialog())
            {
                filePicker.Filter = $"{Languages._020005_004}|{Languages._02005_006}";
                filePicker.FilterIndex = 1;
                filePicker.Title = Languages._020005_002;
                // This starting folder is then replaced by one of the two branches below.
                filePicker.InitialDirectory = Path.Combine(AppSettingUtils.LastProjectInfo.Path, SOURCE_FORDER_IN_PROJECT);

                // The folder of the last imported template takes precedence; otherwise the folder
                // of the last project path is used.
                if (!string.IsNullOrEmpty(AppSettingUtils.LastTemplateFilePath))
                {
                    filePicker.InitialDirectory = Path.Combine(Path.GetDirectoryName(AppSettingUtils.LastTemplateFilePath)!);
                }
                else
                {
                    filePicker.InitialDirectory = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);
                }

                if (filePicker.ShowDialog() == DialogResult.OK)
                {
                    // The chosen file is remembered so the next import starts in its folder.
                    AppSettingUtils.LastTemplateFilePath = filePicker.FileName;
                    var tabTemplateImportForm = new TemplateImportForm
                    {
                        fileTemplatePath = filePicker.FileName
                    };
                    tabTemplateImportForm.ShowDialog(this);
                }
            }
        }



        private async void btnNovaClose_Click(object sender, EventArgs e)
        {
            // _novaMode is left as it is, so the title reflects the mode that was open.
            _isNovaOpen = false;
            ControlNovaUI(false, MIVENORNovaTemplate.TitleOf(_novaMode));
        }

        /// <summary>
        /// Each of the three Nova buttons passes its own mode string; pressing the button of the
        /// mode already open closes the panel.
        /// </summary>
        private async void btnNovaAiForm_Click(object sender, EventArgs e)
            => await ToggleNovaModeAsync("default");

        private async void btnNovaAiFormUserScenario_Click(object sender, EventArgs e)
            => await ToggleNovaModeAsync("manual");

        private async void btnNovaAiFormHelp_Click(object sender, EventArgs e)
            => await ToggleNovaModeAsync("help");

        /// <summary>
        /// If the panel is open in the same mode, this only closes it. Otherwise OpenNovaInMode is
        /// called, and when it returns a control, SendRoomModeAsync sends that control the mode.
        /// </summary>
        private async Task ToggleNovaModeAsync(string mode)
        {

            if (_isNovaOpen && _novaMode == mode)
            {
                _isNovaOpen = false;
                ControlNovaUI(false, MIVENORNovaTemplate.TitleOf(mode));
                return;
            }

            var uc = OpenNovaInMode(mode);
            if (uc != null) await uc.SendRoomModeAsync(mode);
        }

        /// <summary>
        /// Marks the panel open and normalises the mode: anything other than exactly "manual" or
        /// "help" becomes "default", so "Help" with a capital maps to "default". The matching
        /// ribbon button is then selected, and the pop-out window's title follows the mode if that
        /// window exists and is not disposed.
        /// </summary>
        private void OnNovaModeChanged(string mode)
        {
            _isNovaOpen = true;
            _novaMode = mode switch { "manual" => "manual",
                "help" => "help", _ => "default" };

            var btnName = _novaMode switch
            { "manual" => btnNovaAiFormUserScenario, 
                "help" => btnNovaAiFormHelp, _ => btnNovaAiForm
            };

            btnName.Select();

            if (popNovaForm != null && !popNovaForm.IsDisposed)
                popNovaForm.Text = MIVENORNovaTemplate.TitleOf(_novaMode);
        }

        /// <summary>
        /// Resolves a table path given relative to the project's 04_table folder and opens it in
        /// the navigator. Empty input, or no project folder, ends the call without doing anything.
        /// </summary>
        private void OnNovaOpenTable(string tablePath)
        {
            
            if (string.IsNullOrEmpty(tablePath)) return;
            var project = Path.GetDirectoryName(AppSettingUtils.LastProjectPath);

            if (string.IsNullOrEmpty(project))
                return;

            var tableRoot = Path.GetFullPath(Path.Combine(project, "04_table"));

            // Forward slashes become backslashes, and .hdf5 is appended unless already present in
            // any case; "sales/q1" becomes "sales\q1.hdf5".
            var normalized = tablePath.Replace("/", "\\");
            if (!normalized.EndsWith(".hdf5", StringComparison.OrdinalIgnoreCase))
                normalized += ".hdf5";

            // GetFullPath resolves any ".." segments before the containment check.
            var fullPath = Path.GetFullPath(Path.Combine(tableRoot, normalized));

            // A result not strictly below tableRoot plus a separator is ignored, so "..\x", or a
            // path equal to the root itself, opens nothing.
            if (!fullPath.StartsWith(tableRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                return;

            // Only a path the navigator already has a node for is selected and opened as a tab; an
            // unknown path is ignored silently.
            var node = navigatorTreeView.FindNodeByUrl(fullPath);
            if (node != null)
            {
                navigatorTreeView.SelectNode(node);
                _tabControlV2.OpenTabByType(node, false);
            }
        }
        /// <summary>
        /// While Panel2 is shown, it is kept at least minPanel2Width wide, converted to pixels by
        /// FunctionUtils.GetPixel. With a 1000-pixel container and a 300-pixel minimum, a split at
        /// 800 is pulled back to 700.
        /// </summary>
        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            int parentMinPanel2Width = FunctionUtils.GetPixel(minPanel2Width, splitContainer2);
            int splittedWidth = splitContainer2.Width - e.SplitX;

            if (!splitContainer2.Panel2Collapsed && splittedWidth < parentMinPanel2Width)
            {
                e.SplitX = splitContainer2.Width - parentMinPanel2Width;
            }
        }
        private async void BtnHistogramForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            // Same flow as the Benford button, with the HISTOGRAM command and HistogramForm.
            var handled = await QuickExecuteCommand(
                COMMAND_TYPE_CPP.HISTOGRAM,
                tableObj
            );

            if (!handled)
            {
                var histogramForm = new global::Forms.HistogramForm
                {
                    TableObj = tableObj,
                };

                histogramForm.DisableButtonEvent += DisableButton;

                // If there is an open tab, assign the FilterCondition.
                var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

                if (!string.IsNullOrEmpty(tabOpenTable))
                {
                    histogramForm.FilterCondition = tabOpenTable;
                }
                histogramForm.ShowDialog(this);
            }
        }

        private async void BtnStratifyForm_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            // Same flow as the Benford button, with the STRATIFY command and StratifyForm.
            var handled = await QuickExecuteCommand(
                COMMAND_TYPE_CPP.STRATIFY,
                tableObj
            );

            if (!handled)
            {
                var stratifyForm = new global::Forms.StratifyForm
                {
                    TableObj = tableObj,
                };

                stratifyForm.DisableButtonEvent += DisableButton;

                // If there is an open tab, assign the FilterCondition.
                var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

                if (!string.IsNullOrEmpty(tabOpenTable))
                {
                    stratifyForm.FilterCondition = tabOpenTable;
                }
                stratifyForm.ShowDialog(this);
            }
        }

        private async void BtnTextSplit_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            // Opens directly with no QuickExecuteCommand shortcut, as the keyword extract button
            // does.
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            var textSplitForm = new global::Forms.TextSplitForm
            {
                TableObj = tableObj,
            };

            textSplitForm.DisableButtonEvent += DisableButton;

            // If there is an open tab, assign the FilterCondition.
            var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

            if (!string.IsNullOrEmpty(tabOpenTable))
            {
                textSplitForm.FilterCondition = tabOpenTable;
            }
            textSplitForm.ShowDialog(this);
        }
        private async void BtnVStack_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            // Opens directly with no QuickExecuteCommand shortcut, as the keyword extract button
            // does.
            var tableObj = await GetTableModelAndShowValidation();
            if (tableObj == null) return;

            var vstackForm = new global::Forms.VStackForm
            {
                TableObj = tableObj,
            };

            vstackForm.DisableButtonEvent += DisableButton;

            // If there is an open tab, assign the FilterCondition.
            var tabOpenTable = _tabControlV2.CheckTabOpenTable(_openingTablePath);

            if (!string.IsNullOrEmpty(tabOpenTable))
            {
                vstackForm.FilterCondition = tabOpenTable;
            }
            vstackForm.ShowDialog(this);
        }

        private void BtnAddReference_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var referenceProjectForm = new ReferenceProjectForm();
            referenceProjectForm.ShowDialog(this);
        }

        private void BtnReferenceManager_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            // The using block disposes the dialog after ShowDialog returns. Its close and update
            // events are routed to the tab control, so reference changes made in the dialog reach
            // the open tabs.
            using (var referenceTableForm = new global::Forms.ReferenceManagerForm())
            {
                // Subscribe the closing and update events.
                referenceTableForm.CloseTabPageReference += _tabControlV2.CloseTabReference;
                referenceTableForm.UpdateTabPageReference += _tabControlV2.UpdateTabReference;

                referenceTableForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Sums only the widths of Button controls, ignoring gaps and other controls such as the
        /// scroll panels. Three 80-pixel buttons on a 250-pixel tab total 240, which counts as
        /// fitting.
        /// </summary>
        private bool AreButtonsFullyVisible(Control tab)
        {
            int totalWidth = 0;
            foreach (Control ctrl in tab.Controls)
            {
                if (ctrl is Button button)
                {
                    totalWidth += button.Width;
                }
            }
            return totalWidth <= tab.Width;
        }

        private void BtnScrollRight_MouseDown(Object sender, MouseEventArgs e)
        {
            // Holding the right button sets direction -1, which ScrollTimer_Tick treats as a right
            // step; each tick repeats the step until mouse up stops the timer.
            scrollDirection = -1;
            scrollTimer.Start();
        }
        private void btnScrollLeft_MouseDown(Object sender, MouseEventArgs e)
        {
            // Direction 1 makes each tick a left step, for as long as scrollTabNum is above zero.
            scrollDirection = 1;
            scrollTimer.Start();
        }

        private void BtnScroll_MouseUp(Object sender, MouseEventArgs e)
        {
            scrollTimer.Stop();
        }

        /// <summary>
        /// First undoes all scrolling when reset is true, or when the buttons now fit, the tab has
        /// been scrolled, and it is the remembered tab; since &amp;&amp; binds tighter than ||,
        /// reset alone is enough. Undoing moves controls right by pixelScroll times scrollTabNum,
        /// so 50 times 3 is 150 pixels, and the count returns to zero.
        /// </summary>
        private void UpdateScrollButtonVisibility(Control tab, bool reset = false)
        {
            if (tab == null) return;
            if (AreButtonsFullyVisible(tab) && scrollTabNum != 0 && (_previousRibbonTab == null || _previousRibbonTab == tab) || reset)
            {
                foreach (Control ctrl in tab.Controls)
                {
                    ctrl.Left += pixelScroll * scrollTabNum;
                }
                scrollTabNum = 0;
            }

            int totalButtonWidth = 0;
            int furthestRightEdge = 0;

            foreach (Control control in tab.Controls)
            {
                if (control is Button button)
                {
                    totalButtonWidth += button.Width;
                    furthestRightEdge = Math.Max(furthestRightEdge, control.Right);
                }
            }

            // The right panel starts visible when the button widths exceed the tab; the left panel
            // is visible whenever at least one step has been taken.
            panelScrollRight.Visible = totalButtonWidth > tab.Width;
            panelScrollLeft.Visible = scrollTabNum > 0;

            // This check decides the right panel's final state. When the furthest button edge no
            // longer overflows, the timer is stopped, which ends a held right scroll.
            if ((furthestRightEdge - scrollTabNum) > tab.Width)
            {
                panelScrollRight.Visible = true;
            }
            else
            {
                scrollTimer.Stop();
                panelScrollRight.Visible = false;
            }
        }

        private void MainForm_KeyDown(object? sender, KeyEventArgs e)
        {
            // F2 runs the tree's item-edit action on the first selected node, except for the root
            // node and reference nodes; Invalidate then repaints the tree.
            if (e.KeyCode == Keys.F2 && navigatorTreeView.SelectedNodes.Count > 0)
            {
                if (navigatorTreeView.SelectedNodes[0].IsRoot || navigatorTreeView.SelectedNodes[0].NodeType.IsReference)
                {
                    return;
                }
                navigatorTreeView.ItemEditContextMenuStripClick(sender, e);
                navigatorTreeView.Invalidate();
            }
        }

        private void MenuSettingProject_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var settingAutoSaveForm = new SettingAutoSaveForm();
            settingAutoSaveForm.ShowDialog(this);
        }

        private void ChartDefaultSetting_Click(object sender, EventArgs e)
        {
            ActiveControl = null;
            var chartDefaultSettingsForm = new global::Forms.ChartDefaultSettingsForm();
            chartDefaultSettingsForm.ShowDialog(this);
        }

        /// <summary>
        /// The window shows the project file name only for ".mivenor" projects. The comparison is
        /// case-sensitive. Any other case falls back to the product name.
        /// </summary>
        private void UpdateWindowTitle()
        {
            if (!string.IsNullOrEmpty(ProjectPath))
            {
                var extension = Path.GetExtension(ProjectPath);
                if (extension == ".mivenor")
                {
                    // The ?? "" covers GetFileName's nullable return so the title is never set to
                    // null.
                    this.Text = Path.GetFileName(ProjectPath) ?? "";
                    return;
                }
            }
            this.Text = "GarbeRa";
        }
    }
}
