using System.Collections;
using UnityEngine;

namespace LemonInvaders
{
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
        }
    }
}
