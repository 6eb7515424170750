/*
 * Value-type pair of an event name and its parameter string.
 */
namespace VelvaLin.UserEventHistorySystem
{
    public struct OnUEHChangedData
    {
        public string eventName;
        public string eventParameter;
    }
}
