/*
 * Leaves the button's look unchanged on any tab state transition.
 */
namespace VelvaLin.TabSystem
{
    public class TabButtonDoNothing : TabButton
    {
        public override void OnTabViewTransition()
        {
        }
    }
}
