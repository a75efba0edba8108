/*
 * Holds search text, six display flags and the news items for a news stream list.
 * IsFilteredWithoutText is true when any flag is set, IsFiltered also accepts non-blank search
 * text, and FilterCount counts only the flags.
 */
using Talteto.Models.Shared.StaticContent;
using System;
using System.Collections.Generic;

namespace ElroVo.ViewModels.Filters
{
    public class NewsStreamFilterViewModel
    {
        public string SearchString { get; set; } = string.Empty;

        public bool ShowPinned { get; set; }

        public bool ShowUnread { get; set; }

        public bool ShowRead { get; set; }

        public bool ShowNormal { get; set; }

        public bool ShowImportant { get; set; }

        public bool ShowUrgent { get; set; }

        public List<StaticContentItem> NewsItems { get; set; }

        public bool IsFilteredWithoutText => 
            ShowPinned || 
            ShowUnread || 
            ShowRead || 
            ShowNormal || 
            ShowImportant || 
            ShowUrgent;

        public bool IsFiltered => !string.IsNullOrEmpty(SearchString.Trim()) ||
            ShowPinned ||
            ShowUnread ||
            ShowRead ||
            ShowNormal ||
            ShowImportant ||
            ShowUrgent;

        public int FilterCount
        {
            get
            {
                // Adds one per set flag, so the result runs from 0 to 6; ShowPinned and ShowUrgent
                // alone give 2.
                int i = 0;

                if (ShowPinned) i++;
                if (ShowUnread) i++;
                if (ShowRead) i++;
                if (ShowNormal) i++;
                if (ShowImportant) i++;
                if (ShowUrgent) i++;

                return i;
            }
        }
    }
}
