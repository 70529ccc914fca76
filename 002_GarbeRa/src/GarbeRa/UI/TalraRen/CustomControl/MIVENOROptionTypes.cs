using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GarbeRa.Services.Constants;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    /// <summary>
    /// A row of radio buttons, one for each value of an option group (where the result goes,
    /// which rows a statistic covers, ...). The group is picked from the first value the form
    /// sets, by the member names the forms use; a name the enum does not hold is left out.
    /// Each button shows its member name.
    /// </summary>
    public abstract class MIVENOROptionGroup<T> : UserControl where T : struct, Enum
    {
        private readonly FlowLayoutPanel _panel;
        private readonly List<RadioButton> _buttons = new List<RadioButton>();
        private List<T> _values = new List<T>();
        private T _type;
        private bool _suppressEvents;

        protected MIVENOROptionGroup()
        {
            _panel = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                AutoSize = false,
            };
            Controls.Add(_panel);
            // Until the form sets a value, the first group is shown with its default picked.
            var first = Groups.Select(Resolve).FirstOrDefault(g => g.Count > 0);
            if (first != null)
            {
                TypeValue = first[0];
            }
        }

        /// <summary>The option groups, each a list of member names, the first being the default.</summary>
        protected abstract string[][] Groups { get; }

        /// <summary>Called when the user picks another option.</summary>
        protected abstract void OnUserClick();

        protected T TypeValue
        {
            get => _type;
            set
            {
                _type = value;
                if (!_values.Contains(value))
                {
                    BuildButtons(FindGroup(value));
                }
                _suppressEvents = true;
                try
                {
                    for (int i = 0; i < _buttons.Count; i++)
                    {
                        _buttons[i].Checked = _values[i].Equals(value);
                    }
                }
                finally
                {
                    _suppressEvents = false;
                }
            }
        }

        /// <summary>Turns the button of one value on or off; a value not shown is ignored.</summary>
        protected void SetValueState(T value, bool enabled)
        {
            int index = _values.IndexOf(value);
            if (index >= 0)
            {
                _buttons[index].Enabled = enabled;
            }
        }

        private static List<T> Resolve(string[] names)
        {
            return names.Where(n => Enum.IsDefined(typeof(T), n))
                        .Select(n => (T)Enum.Parse(typeof(T), n))
                        .Distinct()
                        .ToList();
        }

        /// <summary>
        /// The group whose first (default) value is the given one, else the first group that
        /// holds it, else the value alone.
        /// </summary>
        private List<T> FindGroup(T value)
        {
            var groups = Groups.Select(Resolve).Where(g => g.Count > 0).ToList();
            return groups.FirstOrDefault(g => g[0].Equals(value))
                ?? groups.FirstOrDefault(g => g.Contains(value))
                ?? new List<T> { value };
        }

        private void BuildButtons(List<T> values)
        {
            _panel.SuspendLayout();
            foreach (var button in _buttons)
            {
                _panel.Controls.Remove(button);
                button.Dispose();
            }
            _buttons.Clear();
            _values = values;
            foreach (var value in values)
            {
                var button = new RadioButton
                {
                    AutoSize = true,
                    Text = value.ToString(),
                    Tag = value,
                };
                button.CheckedChanged += Button_CheckedChanged;
                _buttons.Add(button);
                _panel.Controls.Add(button);
            }
            _panel.ResumeLayout();
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            var button = (RadioButton)sender;
            if (!button.Checked) return;
            _type = (T)button.Tag;
            if (_suppressEvents) return;
            OnUserClick();
        }
    }

    /// <summary>
    /// Where an analysis puts its result: on the screen or into a file/table (and, for some
    /// forms, the direction of a split).
    /// </summary>
    public class MIVENOROutputType : MIVENOROptionGroup<OutputType>
    {
        private static readonly string[][] OutputGroups =
        {
            new[] { "SCREEN", "TABLE" },
            new[] { "vertical", "horizontal" },
        };

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action OutputType_Click { get; set; }

        public OutputType Type
        {
            get => TypeValue;
            set => TypeValue = value;
        }

        public void SetState(OutputType type, bool enabled) => SetValueState(type, enabled);

        protected override string[][] Groups => OutputGroups;

        protected override void OnUserClick() => OutputType_Click?.Invoke();
    }

    /// <summary>
    /// Where an analysis puts its result: on the screen, into a new table, or into a graph.
    /// </summary>
    public class MIVENOROutputDestinationType : MIVENOROptionGroup<OutputType>
    {
        private static readonly string[][] DestinationGroups =
        {
            new[] { "SCREEN", "TABLE", "GRAPH" },
        };

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action OutputDestinationType_Click { get; set; }

        public OutputType Type
        {
            get => TypeValue;
            set => TypeValue = value;
        }

        protected override string[][] Groups => DestinationGroups;

        protected override void OnUserClick() => OutputDestinationType_Click?.Invoke();
    }

    /// <summary>
    /// Which rows a statistic covers: all of them (INCLUDE), or only the target data.
    /// </summary>
    public class MIVENORStatisticType : MIVENOROptionGroup<StatisticType>
    {
        private static readonly string[][] StatisticGroups =
        {
            new[] { "INCLUDE", "ENCLUDE" },
        };

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action StatisticType_Click { get; set; }

        public StatisticType Type
        {
            get => TypeValue;
            set => TypeValue = value;
        }

        protected override string[][] Groups => StatisticGroups;

        protected override void OnUserClick() => StatisticType_Click?.Invoke();
    }
}
