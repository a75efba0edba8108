/*
 * Converts a backend TaltetoContext into the shared ContextGroup model. It copies the context
 * class and, when context data is present, each data field one to one.
 */
using Talteto.Backend.Context;
using Talteto.Models.Shared.Contexts;
using System;
using ContextData = Talteto.Models.Shared.Contexts.ContextData;

namespace Talteto.Shared.Mappings
{
    public static class ContextMappingExtensions
    {
        public static ContextGroup ToTaltetoContextGroup(this TaltetoContext context)
        {
            var taltetoContextGroup = new ContextGroup
            {
                ContextClass = context.ContextClass
            };
            // A null ContextData leaves ContextGroup.ContextData unassigned instead of creating an
            // empty object, so callers must handle its absence.
            if (context.ContextData != null)
            {
                taltetoContextGroup.ContextData = new ContextData
                {
                    ApplKey = context.ContextData.ApplKey,
                    AuthKey = context.ContextData.AuthKey,
                    ClocKey = context.ContextData.ClocKey,
                    CustKey = context.ContextData.CustKey,
                    DcKey = context.ContextData.DcKey,
                    DistKey = context.ContextData.DistKey,
                    EnvKey = context.ContextData.EnvKey,
                    LdeKey = context.ContextData.LdeKey,
                    Locale = context.ContextData.Locale,
                    LongDescr = context.ContextData.LongDescr,
                    SuppKey = context.ContextData.SuppKey,
                    TimeZone = context.ContextData.TimeZone
                };
            }
            return taltetoContextGroup;
        }
    }
}
