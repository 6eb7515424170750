/*
 * Lets the player drag a Food object in 2D world space with the primary mouse button. Each Update
 * runs the down, stay and up checks in that order, and they share the held food and validity flag.
 * On a press, Physics2D is tested at the cursor's world point; if that collider carries a Food,
 * the food becomes the held item, is told it was picked up, and the cursor-to-food offset is
 * stored. While the button stays down the food follows the cursor plus that offset, and on release
 * the callback receives the food before the held state clears.
 */
using UnityEngine;

namespace TomatoFeeding
{
    public partial class FoodPicker : MonoBehaviour
    {
        public System.Action<Food> onTouchUpWithFoodPicking;

        private bool isTouchDownValid;
        /// <summary>
        /// Food position minus touch position at press time, so the grab point stays under the
        /// cursor instead of the food's centre snapping to it; e.g. food at (2,1) and touch at
        /// (1.5,1) give (0.5,0).
        /// </summary>
        private Vector2 offsetWorldTouchPosWithFoodPos;
        private Food foodPicking;

        private Camera CurrentCamera => Camera.main;
        
        private void Update()
        {
            OnTouchDown();
            OnTouchStay();
            OnTouchUp();
        }

        private void OnTouchDown()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Cleared before the hit test so a press that finds no food leaves the stay and up
                // checks doing nothing.
                isTouchDownValid = false;
                
                Vector2 worldTouchPos = GetCurrentWorldPosition();
                Food food = FindFoodAtPos(worldTouchPos);
                if (food == null)
                {
                    return;
                }
                
                isTouchDownValid = true;
                foodPicking = food;
                food.PickUpFood();

                Vector2 foodPos = foodPicking.GetWorldPos();
                offsetWorldTouchPosWithFoodPos = foodPos - worldTouchPos;
            }
        }

        private void OnTouchStay()
        {
            if (!isTouchDownValid) 
                return;
            
            if (Input.GetMouseButton(0))
            {
                Vector2 worldTouchPos = GetCurrentWorldPosition();
                foodPicking.SetWorldPosition(worldTouchPos + offsetWorldTouchPosWithFoodPos);
            }
        }

        private void OnTouchUp()
        {
            if (!isTouchDownValid) 
                return;
            
            if (!Input.GetMouseButtonUp(0)) 
                return;

            onTouchUpWithFoodPicking?.Invoke(foodPicking);
            foodPicking = null;
            isTouchDownValid = false;
        }

        public Vector2 GetCurrentWorldPosition()
        {
            // Converts the screen-space mouse position through Camera.main on each call.
            return CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
        }

        private Food FindFoodAtPos(Vector2 worldPos)
        {
            Collider2D col = Physics2D.OverlapPoint(worldPos);
            if (col == null) 
                return null;

            return col.GetComponent<Food>();
        }

        public void RestoreFoodPickingTransform()
        {
            // Calls ReleaseFood on the currently held food and leaves the held state and flag
            // unchanged.
            foodPicking.ReleaseFood();
        }
    }
}
