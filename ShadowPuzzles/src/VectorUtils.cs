/*
 * Extension helpers that convert between Vector2 and Vector3 by dropping z or setting it to zero,
 * compare only x and y, and project one 2D vector onto another.
 */
using UnityEngine;
 
public static class VectorUtils
{
    public static Vector2 ToVector2(this Vector3 vector)
    {
        return new Vector2(vector.x, vector.y);
    }
    
    public static Vector3 ToVector3(this Vector2 vector)
    {
        return new Vector3(vector.x, vector.y, 0);
    }
 
    public static bool EqualsByVector2(this Vector2 vector, Vector2 anotherVector)
    {
        // Comparison is exact per component, with no tolerance.
        return vector.x.Equals(anotherVector.x) && vector.y.Equals(anotherVector.y);
    }
    
    public static bool EqualsByVector2(this Vector3 vector, Vector2 anotherVector)
    {
        return vector.x.Equals(anotherVector.x) && vector.y.Equals(anotherVector.y);
    }
 
    public static Vector2 Project2(Vector2 vector, Vector2 onNormal, out float d)
    {
        d = Vector2.Dot(onNormal, onNormal);
        // Example: projecting (2, 3) onto (1, 0) gives d = 1, then d = 2 and the result (2, 0); a
        // near-zero normal returns Vector2.zero with d left as its squared length.
        if (d < float.Epsilon)
        {
            return Vector2.zero;
        }
 
        d = Vector2.Dot(vector, onNormal) / d;
        return onNormal * d;
    }
}
