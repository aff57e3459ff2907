/*
 * Spawns obstacles that may cover several lanes, placing copies of its own GameObject on a
 * segment's lane grid.
 */
using UnityEngine;

public class DoubleObstacle : IObstacle
{
    private Collider collider;
    public int MaxAmountSingleLine = 1;


    public override void Spawn(Segment segment, float ratio)
    {

        int index = Random.Range(0, segment.WidthAmout);



        for(int i = 0; i < MaxAmountSingleLine; i ++)
        {

            GameObject obstacle = Instantiate(this.gameObject, segment.transform);
            collider = obstacle.GetComponent<Collider>();
            // Two x-units per lane, rounded up. A collider 4 units wide spans 2 lanes.
            var laneSpan = Mathf.CeilToInt(collider.bounds.size.x / 2f);
            Debug.Log(laneSpan);

           // Only start lanes where the whole span fits are drawn.
           int laneIndex = Random.Range(0, segment.WidthAmout - laneSpan + 1);

            float distance = segment.Distance * ratio;

            // Lanes are 2 units apart, centred on the segment start. With WidthAmout 5 and a span
            // of 2, laneIndex 0 to 3 gives x offsets of -3, -1, 1 and 3. The obstacle sits at
            // ratio times Distance along the segment and at its Height.
            obstacle.transform.position = segment.GetStartPosition() + (Vector3.right * ((laneIndex - ( (segment.WidthAmout - laneSpan) / 2f)) * 2f)) + (Vector3.forward * distance) + (Vector3.up * segment.Height);

            // Recording the obstacle in the segment's obstacles list.
            segment.obstacles.Add(obstacle);
        }
    }

    public int SelectAppropriateIndex(int index,int halfOfWidth ,Segment segment )

    {

        int temp = index;

        Debug.Log("Start" + temp);
        for(int i = 0; i < segment.WidthAmout; i ++)

        {

            // Runs WidthAmout times. Whenever |temp| is at most 1, or 2 + |temp| exceeds the
            // width, temp becomes (temp + 1) % WidthAmout + 2.
            if(2  + Mathf.Abs(temp) > segment.WidthAmout || (2 + Mathf.Abs(temp) )<= 3)
            {

                temp = (temp + 1) % segment.WidthAmout +2;

                Debug.Log(temp);
            }

        }

        return temp;

    }
    // Start is called before the first frame update
    void Awake()
    {
        collider = GetComponent<Collider>();



    }
}
