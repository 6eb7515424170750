/*
 * Leaves the content's visibility untouched on any tab state transition.
 */
namespace VelvaLin.TabSystem
{
    public class TabContentDoNothing : TabContent
    {
        public override void OnTabViewTransition()
        {
        }
    }
}
