/*
 * Groups static content items under a string key for grouped list display and counts the unread
 * ones.
 */
using System.Collections.Generic;
using System.Linq;
using Talteto.Models.Shared.StaticContent;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class NewsStreamGrouping : Grouping<string, StaticContentItem>
    {
        /// <summary>
        /// Counted again on every read, for example 3 read and 2 unread give 2. Nothing raises a
        /// change when an item's IsRead flips.
        /// </summary>
        public int UnreadCount => Items.Count(i => !i.IsRead);

        public NewsStreamGrouping(string key, IEnumerable<StaticContentItem> items)
            : base(key, items)
        {
        }
    }
}
