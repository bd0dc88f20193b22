/*
 * Geometry helpers for paths: an approximate equality test for points and a clockwise angle
 * between two directions on the horizontal plane.
 */
using UnityEngine;

namespace SimpleAI
{
	public static class PathUtils 
	{	
        private const float EPSILON = 0.000001f;

        public static bool AreVertsTheSame(Vector3 v1, Vector3 v2)
        {
            Vector3 vec = (v1 - v2);
            float sqrdist = vec.sqrMagnitude;
            // Compares the squared distance with EPSILON, so points within 0.001 units count as
            // the same.
            return (sqrdist < EPSILON) ? true : false; 
        }

        public static float CalcClockwiseAngle(Vector3 dir1, Vector3 dir2)
        {
            dir1.y = 0;
            dir2.y = 0;
            dir1.Normalize();
            dir2.Normalize();            

            //from dir1 to dir2
            Vector3 perpendicularDir = Vector3.Cross(dir1, Vector3.up);
            perpendicularDir.Normalize();
            float perpendicularComponent = Vector3.Dot(dir2, perpendicularDir);

            float angle = 0.0f;
            float dot = Vector3.Dot(dir1, dir2);
            // Dir1 forward (0,0,1) gives the perpendicular (-1,0,0); dir2 right (1,0,0) scores -1,
            // so the angle is acos(0) = pi/2, while dir2 left gives 2pi - pi/2 = 3pi/2.
            if(perpendicularComponent > 0.0f)
                angle = (2.0f * Mathf.PI) - Mathf.Acos(dot);
            else
                angle = Mathf.Acos(dot);

            return angle;            
        }
    }
}
