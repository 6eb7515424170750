using System.Collections.Generic;
using UnityEngine;

namespace Lemon
{
    public class GuideLine : MonoBehaviour
    {
        [SerializeField]
        private Camera camera;
        private List<Guide> guideList;
        private Transform myTransform;
        private float gap;
        private float radius;

        private void Awake()
        {

        }

        public void Init()
        {

        }

        public void Release()
        {

        }

        public void UpdateGuideLine(Vector3 ballPos, Vector3 _dir)
        {

        }

        public void SetGuideShort(Vector3 hit, Vector3 curBallPos, Vector3 dir)
        {

        }

        private bool SetGuide(RaycastHit2D hit, Vector3 curBallPos, Vector3 dir)
        {
            return false;
        }

        private void SetLastGuide(RaycastHit2D hit, Vector3 dir, Vector3 endPos)
        {

        }
    }
}
