/*
 * Abstract MonoBehaviour that analytics back ends implement. It has an initializer returning a
 * WaitToken, event logging with no parameter, one parameter or a list of them, and user
 * properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>
    /// Base class cho các AnalyticsService.
    /// </summary>
    public abstract class AnalyticsService : MonoBehaviour
    {
        public abstract WaitToken Initialize();
        public abstract void LogEvent(string eventName);
        public abstract void LogEvent(string eventName, ParameterObject parameter);
        public abstract void LogEvent(string eventName, List<ParameterObject> listParameter);
        public abstract void SetUserProperty(string propertyName, string propertyValue);
    }
}
