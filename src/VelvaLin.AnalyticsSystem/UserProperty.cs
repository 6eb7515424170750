using System;
using System.Globalization;
using Firebase.Analytics;

namespace VelvaLin.AnalyticsSystem
{
    /// <summary>A Firebase user property: setting a value that differs from the last one sent sends it.</summary>
    public class UserProperty<T>
    {
        private readonly string name;
        private T current;
        private bool sent;

        public UserProperty(string name, T defaultValue)
        {
            this.name = name;
            current = defaultValue;
        }

        public T value
        {
            get { return current; }
            set
            {
                if (sent && Equals(current, value))
                    return;
                current = value;
                sent = true;
                FirebaseAnalytics.SetUserProperty(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
