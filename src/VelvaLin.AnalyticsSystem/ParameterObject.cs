/*
 * A name-and-value pair for one analytics event parameter; the value is untyped, so any object
 * fits.
 */
namespace VelvaLin.AnalyticsSystem
{
    /// <summary>One parameter of an analytics event.</summary>
    public class ParameterObject
    {
        public string name;
        public object value;

        public ParameterObject(string name, object value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
