using UnityEngine;

public class MatchLegs : MonoBehaviour
{
    public Transform legTarget;
    public Vector2 sizeMinMax;
    public Vector2 heightMinMax;

    /// <summary>
    /// Keeps this object at its own height under the leg and scales it from the leg's world height.
    /// </summary>
    void Update()
    {
        Vector3 v3Pos = legTarget.position;
        v3Pos.y = transform.position.y;

        // Lerp clamps t to 0..1, and equal min and max heights divide by zero.
        float size = Mathf.Lerp(sizeMinMax.x, sizeMinMax.y,
            (legTarget.position.y - heightMinMax.x) / (heightMinMax.y - heightMinMax.x));

        transform.localScale = Vector3.one * size;
        transform.position = v3Pos;
    }
}
