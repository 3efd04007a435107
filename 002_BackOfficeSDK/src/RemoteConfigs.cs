/*
 * Public static front for one RemoteConfigsService, created when the class is first used. Init
 * takes the application id and production flag from DorberoSettings, and the version from
 * Application.version or the caller. Fetching, resetting and applying A/B first check
 * initialization and only log an error when it is missing; the A/B getter, export and import
 * forward directly.
 */
using System;

using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BackOfficeSDK
{
    public static class RemoteConfigs
    {
        /// <summary>
        /// Subscriptions go straight to the service's event.
        /// </summary>
        public static event Action<ConfigResponse> FetchCompleted
        {
            add { service.FetchCompleted += value; }
            remove { service.FetchCompleted -= value; }
        }

        public static bool IsInitialized => service.IsInitialized;

        public static void SetLogger(ILogger logger)
        {
            // Passing null turns off all logging, since the debug helper checks for a logger
            // before each message.
            RemoteConfigsDebug.currentLogger = logger;
        }

        public static void Init()
        {
            service.Init(DorberoSettings.Instance.ApplicationId,
                DorberoSettings.Instance.IsProduction,
                Application.version);
        }

        public static void Init(string applicationVersion)
        {
            service.Init(DorberoSettings.Instance.ApplicationId,
                DorberoSettings.Instance.IsProduction,
                applicationVersion);
        }

        public static void FetchConfigs(ConfigFilters filters)
        {
            if (service.IsInitialized)
            {
                service.Fetch(filters);
            }
            else
            {
                DebugNotInitializedError();
            }
        }

        public static void ResetAll()
        {
            if (service.IsInitialized)
            {
                service.ResetAll();
            }
            else
            {
                DebugNotInitializedError();
            }
        }

        public static void ResetAb()
        {
            if (service.IsInitialized)
            {
                service.ResetAb();
            }
            else
            {
                DebugNotInitializedError();
            }
        }

        public static void ApplyAb()
        {
            if (service.IsInitialized)
            {
                service.ApplyAb();
            }
            else
            {
                DebugNotInitializedError();
            }
        }

        public static IAbConfig GetAbConfig()
        {
            // Before Init the service's runtime config is a default struct, so this returns null.
            return service.GetRuntimeConfig().ab;
        }

        public static string ExportAb()
        {
            // Produces JSON of the active A/B data and its sync counter, which ImportAb accepts
            // back.
            return service.ExportAb();
        }

        public static bool ImportAb(string abString)
        {
            return service.ImportAb(abString);
        }

        private static void DebugNotInitializedError()
        {
            RemoteConfigsDebug.LogError("Remote Configs init required");
        }

        private static RemoteConfigsService service = new RemoteConfigsService();
    }
}
