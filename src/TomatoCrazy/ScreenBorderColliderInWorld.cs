using UnityEngine;

namespace TomatoCrazy
{
    //Colider viền của game tomato crazy mode
    public class ScreenBorderColliderInWorld : MonoBehaviour
    {
        [SerializeField]
        private Transform wallLeft;
        
        [SerializeField]
        private Transform wallRight;
        
        [SerializeField]
        private Transform wallTop;

        [SerializeField]
        private Transform wallBottom;
        
        //-------
        
        private void Start()
        {
            //Tính khoảng cách từ góc trái dưới màn hình đến góc trên bên phải màn hình
            Camera cam = Camera.main;
            // Viewport (1, 1) is the top-right corner of the screen.
            Vector3 viewPortPoint = new Vector3(1, 1, 0);
            var cameraRightTopPointInWorld = cam.ViewportToWorldPoint(viewPortPoint);
            // The bottom-left is the top-right mirrored through the camera position. For example,
            // a camera at (0, 0) with top-right at (5, 10) gives (-5, -10).
            var cameraLeftBottomPointWorld = cam.transform.position * 2 - cameraRightTopPointInWorld;
        
            //Trải rộng vùng wall theo khoảng cách vừa tính được
            wallLeft.position = new Vector3(cameraLeftBottomPointWorld.x, wallLeft.position.y, wallLeft.position.z);
            // The right and top walls mirror the left and bottom ones through the world origin,
            // not the camera. With the numbers above the walls sit at x -5 and 5 and y 10 and -10.
            wallRight.position = new Vector3(-cameraLeftBottomPointWorld.x, wallRight.position.y, wallRight.position.z);
            wallTop.position = new Vector3(wallTop.position.x, -cameraLeftBottomPointWorld.y, wallTop.position.z);
            wallBottom.position = new Vector3(wallBottom.position.x, cameraLeftBottomPointWorld.y, wallBottom.position.z);
        }
    }
}
