/*
 * Base type for obstacle spawners.
 */
using UnityEngine;

public abstract class IObstacle : MonoBehaviour
{
    /// <summary>
    /// In DoubleObstacle, ratio is the fraction of the segment's Distance at which the obstacle is
    /// placed.
    /// </summary>
    public abstract void Spawn(Segment segment,float ratio);
}
