/*
 * Wraps the MvvmHelpers Grouping so StaticContentItemBlob items can be bound under one string key.
 */
using System.Collections.Generic;
using Talteto.Models.Shared.StaticContent;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class DocumentGrouping : Grouping<string, StaticContentItemBlob>
    {
        public DocumentGrouping(string key, IEnumerable<StaticContentItemBlob> items) : base(key, items)
        {
        }
    }
}
