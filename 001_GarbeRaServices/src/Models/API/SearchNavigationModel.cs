/*
 * Groups the types used by navigation search: a SearchMode choice of all, files or tables, a
 * result item that points at a path and line, and a history entry that records a past search. Both
 * item types carry a reference-table flag and a reference project name.
 */
using System;

namespace GarbeRa.Services.Models.API
{
    public class SearchNavigationModel
    {
        public enum SearchMode
        {
            All,
            File,
            Table
        }

        public class SearchResultItem
        {
            public Guid? HistoryId { get; set; }
            public string Keyword { get; set; } = "";
            public string FullPath { get; set; } = "";
            public string RelativePath { get; set; } = "";
            public int LineNumber { get; set; }
            public bool IsTable { get; set; }
            public bool IsFile { get; set; }
            public bool IsSearch { get; set; }
            public bool IsHistory { get; set; }
            public bool IsReferenceTable { get; set; }
            public string ReferenceProjectName { get; set; } = "";
        }

        public class SearchHistoryItem
        {
            /// <summary>
            /// A new entry gets a fresh Guid and the local current time, and deserialization
            /// replaces these only when the keys are present.
            /// </summary>
            public Guid Id { get; set; } = Guid.NewGuid();
            public string Keyword { get; set; } = "";
            /// <summary>
            /// Stored as a string rather than as the SearchMode enum.
            /// </summary>
            public string SearchMode { get; set; } = "";
            public string DisplayName { get; set; } = "";
            public string RelativePath { get; set; } = "";
            public string FullPath { get; set; } = "";
            public DateTime LastAccessed { get; set; } = DateTime.Now;
            public int LineNumber { get; set; } = 0;
            public bool IsReferenceTable { get; set; } = false;
            public string ReferenceProjectName { get; set; } = "";
        }
    }
}
