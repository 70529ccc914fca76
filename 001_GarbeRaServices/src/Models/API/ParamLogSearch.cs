/*
 * Carries a list of integer ids as the parameter of a log search.
 */
using System.Collections.Generic;

namespace GarbeRa.Services.Models.API
{
    public class ParamLogSearch
    {
        public List<int> Ids { get; set; }
    }
}
