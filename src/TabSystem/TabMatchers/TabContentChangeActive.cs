/*
 * Shows this content's GameObject only while its state is Selected, and deactivates it otherwise.
 */
namespace VelvaLin.TabSystem
{
    public class TabContentChangeActive : TabContent
    {
        public override void OnTabViewTransition()
        {
            gameObject.SetActive(tabState == ETabState.Selected);
        }
    }
}
