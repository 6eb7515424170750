/*
 * Moves an object continuously through a list of waypoints at a fixed speed, switching targets
 * once it is within thresholdReachPointDistance of the current one. The next index is chosen in
 * order with wrap-around or at random. Waypoints are world positions or screen pixel positions
 * converted through the main camera. StartMove, StopMove and ResetMove only toggle movement and
 * the index; they never reposition the object.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TomatoCrazy
{
    //Cách di chuyển giữa 2 điểm của quả tomato đỏ trong game tomato crazy mode
    public class MoveWithListPoint : MonoBehaviour
    {
        [SerializeField]
        public List<Transform> listPoint;
        
        [SerializeField]
        public PointSpace pointSpace;
        
        [SerializeField]
        public MoveType moveType;
        
        [SerializeField]
        public float moveSpeed;
        
        [SerializeField]
        public float thresholdReachPointDistance;
        
        [SerializeField]
        public bool isMoving;
        
        private int targetPointIndex;

        public enum PointSpace
        {
            WorldSpace,
            ScreenSpace,
        }
        
        public enum MoveType
        {
            Sequence,
            Random,
        }

        private Camera CameraForScreenSpace => VelvaLin.UI.GUICamera.Instance.Camera;
        private Camera CameraForWorldSpace => Camera.main;

        //---------

        private void Update()
        {
            if (isMoving)
                MoveToTargetPoint();
        }

        private bool IsReachTargetPoint()
        {
            Vector3 targetPointWorldPos = GetTargetWorldPos();
            float distance = Vector3.Distance(transform.position, targetPointWorldPos);
            return distance <= thresholdReachPointDistance;
        }
        
        private void GenerateNewTargetPoint()
        {
            if (moveType == MoveType.Sequence)
            {
                targetPointIndex++;

                // With three points the order is 0, 1, 2, 0 and so on. This also recovers an index
                // left past the end of the list.
                if (targetPointIndex >= listPoint.Count)
                    targetPointIndex = 0;
            }
            
            if (moveType == MoveType.Random)
            {
                // The upper bound is exclusive, so every index can be drawn, including the one
                // just reached.
                targetPointIndex = Random.Range(0, listPoint.Count);
            }
        }

        private void MoveToTargetPoint()
        {
            Vector3 targetPointWorldPos = GetTargetWorldPos();
            
            // The step below still uses the position read before the switch; the new target is
            // followed from the next frame.
            if (IsReachTargetPoint())
                GenerateNewTargetPoint();

            Vector3 dir = (targetPointWorldPos - transform.position).normalized;
            Vector3 deltaMove = dir * (moveSpeed * Time.deltaTime);
            transform.position = transform.position + deltaMove;
        }
        
        public void StartMove()
        {
            isMoving = true;
        }

        public void StopMove()
        {
            isMoving = false;
        }

        public void ResetMove()
        {
            StopMove();
            targetPointIndex = 0;
        }

        public Vector3 TransformPointToWorldPos(Transform point)
        {
            if (pointSpace == PointSpace.ScreenSpace)
            {
                // Reads the point's world position as pixel coordinates and converts it at the
                // near clip plane.
                Vector3 screenPoint = point.transform.position;
                return CameraForWorldSpace.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, CameraForWorldSpace.nearClipPlane));
            }

            return point.transform.position;
        }

        public Vector3 GetTargetWorldPos()
        {
            // Needs at least one point. With an empty list, the index stays 0 and the access below
            // fails.
            if (targetPointIndex >= listPoint.Count)
                GenerateNewTargetPoint();

            return TransformPointToWorldPos(listPoint[targetPointIndex]);
        }
    }
}
