/*
 * Enum of two states: None, the default value, or Accepted.
 */
namespace GdprSystem
{
    public enum GdprStatus
    {
        None,
        Accepted
    }
}
