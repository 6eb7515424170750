using System.Collections;
using Lemon;
using UnityEngine;

namespace LemonInvaders
{
    /// <summary>Puts the walls on the camera's top, left and right edges once the screen is set, and gives the round that range to move in.</summary>
    public class SetupBorder : MonoBehaviour
    {
        [SerializeField] GameObject wallTop;
        [SerializeField] GameObject wallLeft;
        [SerializeField] GameObject wallRight;

        float rangeX;
        float rangeY;

        void Start()
        {
            StartCoroutine(DelayGetRangeMove());
        }

        IEnumerator DelayGetRangeMove()
        {
            yield return null;
            yield return null;
            rangeY = Camera.main.orthographicSize;
            rangeX = rangeY * Camera.main.aspect;
            wallTop.transform.position = new Vector3(0f, rangeY);
            wallLeft.transform.position = new Vector3(-rangeX, 0f);
            wallRight.transform.position = new Vector3(rangeX, 0f);
            LemonManager.instance.RangeMoveX = rangeX;
            LemonManager.instance.RangeMoveY = rangeY;
        }
    }
}
