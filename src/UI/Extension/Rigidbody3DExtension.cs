/*
 * Extensions for a 3D Rigidbody: the per-axis setters copy the velocity struct, change one
 * component and write it back, and AddForceLimitVelocity adds a force only while the body's speed
 * stays under a cap.
 */
using UnityEngine;

namespace UI.Extension
{
    public static class Rigidbody3DExtension
    {
        public static void SetVelocityX(this Rigidbody rigidbody, float x)
        {
            Vector3 curVelocity = rigidbody.velocity;
            curVelocity.x = x;
            rigidbody.velocity = curVelocity;
        }

        public static void SetVelocityY(this Rigidbody rigidbody, float y)
        {
            Vector3 curVelocity = rigidbody.velocity;
            curVelocity.y = y;
            rigidbody.velocity = curVelocity;
        }

        public static void SetVelocityZ(this Rigidbody rigidbody, float z)
        {
            Vector3 curVelocity = rigidbody.velocity;
            curVelocity.z = z;
            rigidbody.velocity = curVelocity;
        }

        public static void AddForceLimitVelocity(this Rigidbody rigidbody, Vector3 force, float maxVelocity)
        {
            Vector3 currentVelocity = rigidbody.velocity;

            Vector3 forceDirection = force.normalized;
            float speedInForceDirection = Vector3.Dot(currentVelocity, forceDirection);

            // No force is added once the speed along the force's direction reaches the cap.
            if (speedInForceDirection < maxVelocity)
            {
                float currentSpeedSqr = Vector3.SqrMagnitude(currentVelocity);

                // Cap squared minus the squared speed perpendicular to the force. With velocity
                // (3,4,0), force (0,10,0) and cap 5, the speed along the force is 4, the
                // perpendicular part squared is 9 and the available value is 16, so the force is
                // trimmed to 4 and (0,4,0) is added.
                float availableSpeedSqr = (maxVelocity * maxVelocity) - (currentSpeedSqr - (speedInForceDirection * speedInForceDirection));

                if (availableSpeedSqr > 0)
                {
                    float availableSpeed = Mathf.Sqrt(availableSpeedSqr);
                    Vector3 adjustedForce = forceDirection * Mathf.Min(Vector3.Magnitude(force), availableSpeed);
                    rigidbody.AddForce(adjustedForce);
                }
            }
        }
    }
}
