using System.Collections.Generic;
using UnityEngine;

namespace Lemon
{
    /// <summary>The dotted line showing where a throw goes: up to the first wall, or the whole path with its bounces while
    /// LemonManager.IsSpawnLineCreator (find way), in LemonManager.lineColor.</summary>
    public class GuideLine : MonoBehaviour
    {
        private const int GuideCount = 40;

        [SerializeField]
        private Camera camera;
        [SerializeField]
        private Guide guidePrefab;
        private int guideUsed;
        private List<Guide> guideList;
        private Transform myTransform;
        private float gap;
        private float radius;

        private void Awake()
        {
            myTransform = transform;
            guideList = new List<Guide>();
            gap = 2f;
            radius = 0.5f;
        }

        /// <summary>Makes the dots (once), all hidden.</summary>
        public void Init()
        {
            while (guideList.Count < GuideCount)
            {
                guideList.Add(Instantiate(guidePrefab, myTransform));
            }
            Release();
        }

        /// <summary>Hides the line.</summary>
        public void Release()
        {
            foreach (Guide guide in guideList)
            {
                guide.gameObject.SetActive(false);
            }
        }

        /// <summary>Lays the dots from ballPos along _dir: to the first wall ("Ground"), or on through the bounces while the whole path is asked for.</summary>
        public void UpdateGuideLine(Vector3 ballPos, Vector3 _dir)
        {
            Init();
            guideUsed = 0;
            int ground = LayerMask.GetMask("Ground");
            RaycastHit2D hit = Physics2D.Raycast(ballPos, _dir, float.PositiveInfinity, ground);
            if (!LemonManager.instance.IsSpawnLineCreator)
            {
                SetGuideShort(hit.point, ballPos, _dir);
                return;
            }
            while (hit && SetGuide(hit, ballPos, _dir))
            {
                _dir = Vector2.Reflect(_dir, hit.normal);
                ballPos = hit.point + hit.normal * radius;
                hit = Physics2D.Raycast(ballPos, _dir, float.PositiveInfinity, ground);
            }
        }

        /// <summary>Dots every gap from curBallPos to hit.</summary>
        public void SetGuideShort(Vector3 hit, Vector3 curBallPos, Vector3 dir)
        {
            float length = Vector3.Distance(curBallPos, hit);
            for (float distance = 0f; distance < length && guideUsed < guideList.Count; distance += gap)
            {
                guideList[guideUsed++].Show(curBallPos + dir.normalized * distance, LemonManager.instance.lineColor);
            }
        }

        /// <summary>One stretch of the path up to the wall it hits; true while dots are left for the stretch after the bounce.</summary>
        private bool SetGuide(RaycastHit2D hit, Vector3 curBallPos, Vector3 dir)
        {
            SetGuideShort(hit.point, curBallPos, dir);
            SetLastGuide(hit, dir, hit.point);
            return guideUsed < guideList.Count;
        }

        /// <summary>A dot on the bounce point.</summary>
        private void SetLastGuide(RaycastHit2D hit, Vector3 dir, Vector3 endPos)
        {
            if (guideUsed < guideList.Count)
            {
                guideList[guideUsed++].Show(endPos, LemonManager.instance.lineColor);
            }
        }
    }
}
