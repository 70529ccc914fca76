/*
 * Holds a name paired with a DateTime value, with no behaviour of its own.
 */
using System;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.UI;
using GarbeRa.UI.Utils;

namespace GarbeRa.UI.TalraRen.CustomControl
{
    public class MappingDatetime
    {
        public string Name { get; set; }
        public DateTime Value { get; set; }
    }
}
