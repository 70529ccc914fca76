using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Forms;
using GarbeRa.Services.Models;
using GarbeRa.UI.Properties;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.ChartDefaultSettings
{
    /// <summary>
    /// Editor of the default chart settings (data labels, legend, title, axes, size) that new
    /// charts start from. The settings are the JSON file beside the chart page; they are edited in
    /// a property grid and written by the save button. Closing with unsaved edits asks first.
    /// </summary>
    public class MIVENORChartDefaultSettings : UserControl
    {
        private readonly PropertyGrid propertyGrid;
        private readonly Button btnSave;
        private DefaultChartJson _settings;
        private bool _isChanged;

        /// <summary>
        /// Tells the hosting form whether it must still ask before closing (false lets it close).
        /// </summary>
        public event Action<bool> NeedToCheckSavedChangesStatusChanged;

        public MIVENORChartDefaultSettings()
        {
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
            propertyGrid.PropertyValueChanged += (s, e) => _isChanged = true;
            btnSave = new Button { Dock = DockStyle.Bottom, Text = Languages.Common_SaveFileChart, Height = 32 };
            btnSave.Click += (s, e) => Save();
            Controls.Add(propertyGrid);
            Controls.Add(btnSave);
            Load += (s, e) => LoadSettings();
            // Each nested section opens as an expandable entry of the grid.
            foreach (var type in new[] { typeof(Datalabels), typeof(Legend), typeof(Labels), typeof(Title), typeof(Scales), typeof(Axis), typeof(Ticks), typeof(FontOption), typeof(Location) })
            {
                System.ComponentModel.TypeDescriptor.AddAttributes(type, new System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter)));
            }
        }

        /// <summary>The settings file read by the chart page.</summary>
        public static string SettingsPath => Path.Combine(Application.StartupPath, "TalraRen", "Chart", "html", "chartDefaultSettings.json");

        private void LoadSettings()
        {
            _settings = null;
            if (File.Exists(SettingsPath))
            {
                try
                {
                    _settings = JsonSerializer.Deserialize<DefaultChartJson>(File.ReadAllText(SettingsPath));
                }
                catch (JsonException ex)
                {
                    MessageUtil.ShowErrorMessage(ex.Message);
                }
            }
            _settings ??= new DefaultChartJson();
            _settings.ChartDefaultSettings ??= new GarbeRa.Services.Models.ChartDefaultSettings
            {
                Datalabels = new Datalabels(),
                Legend = new Legend { Labels = new Labels(), Title = new Title() },
                Title = new Title(),
                Scales = new Scales
                {
                    X = new Axis { Ticks = new Ticks(), Title = new Title() },
                    Y = new Axis { Ticks = new Ticks(), Title = new Title() },
                },
                Location = new Location(),
            };
            propertyGrid.SelectedObject = _settings.ChartDefaultSettings;
            _isChanged = false;
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllText(SettingsPath, JsonSerializer.Serialize(_settings, new JsonSerializerOptions { WriteIndented = true }));
            _isChanged = false;
        }

        /// <summary>
        /// Called by the form when it is asked to close: without unsaved edits, or once the user
        /// agrees to drop them, the form is told it may close and is closed once the closing
        /// handler that cancelled this close has returned.
        /// </summary>
        public Task HandleCheckSavedChangesStatusWhenCloseForm()
        {
            if (_isChanged && MessageUtil.ShowConfirmMessage(Languages._999_999_999, "GARBERA") != DialogResult.Yes)
            {
                return Task.CompletedTask;
            }
            NeedToCheckSavedChangesStatusChanged?.Invoke(false);
            BeginInvoke(new Action(() => FindForm()?.Close()));
            return Task.CompletedTask;
        }
    }
}
