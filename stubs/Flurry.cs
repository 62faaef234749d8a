// Stand-in for the Flurry analytics SDK: each call writes one line to standard error; nothing is sent.
using System;
using System.Collections.Generic;
using FlurryWP7SDK.Models;

namespace FlurryWP7SDK
{
    public static class Api
    {
        public static void StartSession(string apiKey) => Log("StartSession " + apiKey);
        public static void SetVersion(string version) => Log("SetVersion " + version);
        /// <summary>
        /// The parameters list is ignored here, whereas Flurry records the parameters with the
        /// event.
        /// </summary>
        public static void LogEvent(string eventName, List<Parameter> parameters, bool timed) => Log("LogEvent " + eventName + (timed ? " (timed)" : ""));
        public static void EndTimedEvent(string eventName, List<Parameter> parameters) => Log("EndTimedEvent " + eventName);
        public static void LogError(string message, Exception exception) => Log("LogError " + message + ": " + exception.Message);

        private static void Log(string line)
        {
            Console.Error.WriteLine("flurry: " + line);
        }
    }
}

namespace FlurryWP7SDK.Models
{
    public class Parameter
    {
    }
}
