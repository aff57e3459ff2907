/*
 * Places between zero and MaxAmountSingleLine copies of its own object side by side at one point
 * along a segment. The copies start from a random lane and wrap across the segment's lanes, and
 * each copy is recorded in the segment's obstacle list.
 */
using UnityEngine;

[System.Serializable]
public class Obstacle : IObstacle
{
    public int MaxAmountSingleLine = 1;
    public float Width = 2f;
    public override void Spawn(Segment segment, float ratio)
    {
        int LaneID = Random.Range(0, segment.WidthAmout);
        // The integer Random.Range excludes its upper bound, so count ranges from 0 to
        // MaxAmountSingleLine.
        int count = Random.Range(0, MaxAmountSingleLine + 1);

        for (int i=0;i< count;i++)
        {
            int newLaneId = (LaneID + i) % segment.WidthAmout;
            GameObject obstacle = Object.Instantiate(gameObject);
            // cal obstacle z-axis position
            float distance = segment.Distance * ratio;
            // Lanes are 2 units apart and are centred by subtracting half the lane count (integer
            // division): with 3 lanes, lane 0 sits at -2 and lane 2 at +2. The ratio sets the
            // forward offset as a fraction of the segment's Distance.
            obstacle.transform.position = segment.GetStartPosition() + Vector3.right * (newLaneId - segment.WidthAmout / 2) * 2f + Vector3.forward * distance + Vector3.up * segment.Height;
            segment.obstacles.Add(obstacle);

        }
       
    }
}
