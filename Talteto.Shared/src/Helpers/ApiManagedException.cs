/*
 * Exception subclass built from a message alone, passed straight to the base constructor.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talteto.Shared.Helpers
{
    public class ApiManagedException : Exception
    {
        public ApiManagedException(string message) : base (message)
        {
        }
    }
}
