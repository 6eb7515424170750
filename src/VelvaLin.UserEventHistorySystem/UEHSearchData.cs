/*
 * Reference-type pair of a name and a parameter string.
 */
namespace VelvaLin.UserEventHistorySystem
{
    public class UEHSearchData
    {
        public string name;
        public string parameter;
    }
}
