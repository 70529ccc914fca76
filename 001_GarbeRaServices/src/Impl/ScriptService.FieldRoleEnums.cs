/*
 * Declares private role codes nested in ScriptService for cross-total, deviation, group-sum and
 * summarize fields, each numbered explicitly from zero.
 */
using log4net;
using System.Text.Json;
using GarbeRa.Services.Constants;
using GarbeRa.Services.Core;
using GarbeRa.Services.Database.Models;
using GarbeRa.Services.Exceptions;
using GarbeRa.Services.Models;
using GarbeRa.Services.Models.API;
using GarbeRa.Services.Utils;

namespace GarbeRa.Services.Impl
{
    public partial class ScriptService : IScriptService, IBaseService
    {
        private enum TYPEOFCROSSTABFIELD
        {
            HORIZONTAL = 0,
            VERTICAL = 1,
            SUBTOTAL = 2,
        }

        /// <summary>
        /// The deviation, group-sum and summarize enums all map KEY, SUB and OTHER to 0, 1 and 2,
        /// so a raw number alone cannot tell which enum it came from.
        /// </summary>
        private enum TYPEOFDEVIATIONFIELD
        {
            KEY = 0,
            SUB = 1,
            OTHER = 2,
        }

        private enum TYPEOFGROUPSUMFIELD
        {
            KEY = 0,
            SUB = 1,
            OTHER = 2,
        }

        private enum TYPEOFSUMMARIZEFIELD
        {
            KEY = 0,
            SUB = 1,
            OTHER = 2,
        }
    }
}
