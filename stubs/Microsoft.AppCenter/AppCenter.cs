// Stand-in for Microsoft.AppCenter (package not served here): nothing is sent anywhere; what the
// app hands over (app secret, services started, user id) is kept in memory for anyone to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static readonly List<Type> _startedServices = new List<Type>();

        public static string AppSecret { get; private set; }
        public static string UserId { get; private set; }
        public static bool Configured => AppSecret != null;

        public static IReadOnlyList<Type> StartedServices
        {
            get { lock (_startedServices) return _startedServices.ToList(); }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            lock (_startedServices)
            {
                AppSecret = appSecret;
                _startedServices.AddRange(services.Where(s => !_startedServices.Contains(s)));
            }
        }

        public static void SetUserId(string userId) => UserId = userId;
    }
}
