/*
 * Describes one stretch of track: a pool of Segment prefabs, a segment count in Length, and the
 * distance at which the stretch starts. RoadManager reads Segments and WorldDistance to pick
 * segments for the current stretch. SpawnRoad chains Length random segments end to start, hooks
 * each one to the car's enter and exit callbacks, and adds it to RoadManager's living list.
 */
using UnityEngine;

public class Road : MonoBehaviour
{
    public Segment[] Segments;
    public float StartDistance { get; set; }
    public   float Length;
    int currentLength=0;
    private Vector3 StartPos;
    public  Vector3 EndPos;
    // Update is called once per frame
    void Update()
    {
        
    }

    

    


    public void SpawnRoad(float worldDistance)
    {
        
       
    }
   
    /// <summary>
    /// When the game begins
    /// </summary>
    public void InitRoad(Vector3 startPosition)
    {
        // All segments are instantiated at the origin, and only the first segment's start and the
        // last segment's end positions are recorded.
        for (int i = 0; i < Length; i++)
        {
            // Spawn random segment;
            Segment segment = Instantiate(Segments[Random.Range(0,Segments.Length)], Vector3.zero, Quaternion.identity);
            if(i==0)
            {
                StartPos = segment.StartPos.position;
            }
            if(i==Length-1)
            {
                EndPos = segment.EndPos.position;
            }
        
        }
    }
     public float WorldDistance()
    {
        // RoadManager moves on to the next road once the car's z exceeds this sum.
        return StartDistance + Length ;
    }
    internal void SpawnRoad(Vector3 startPos)
    {
       
        StartPos = startPos;
        Vector3 position = startPos;
        for (int i = 0; i < Length; i++)
        {
            // Each new segment begins where the previous segment's end marker lies.
            position=SpawnSegment(position).EndPos.position;
            if (i == Length-1)
            {
                EndPos = position;
            }
        }
      
    }

     private Segment SpawnSegment(Vector3 startPos)
    {
        // Spawn random segment;
        Segment segment = Instantiate(Segments[Random.Range(0, Segments.Length)]);
        segment.OnCarEnter.AddListener(Car.Instance.OnCarEnterSegment);
        segment.OnCarOut.AddListener(Car.Instance.OnCarOutSegment);
       Transform[] paths= segment.Paths.GetComponentsInChildren<Transform>();
        Debug.Log(paths.Length);
        // GetComponentsInChildren includes the Paths transform itself at index 0, so index 1 is
        // the first path point and the last entry is the end point.
        segment.StartPos = paths[1];
        segment.EndPos= paths[paths.Length-1];
        segment.transform.position = startPos;
       
        RoadManager.Instance.livingSegments.Add(segment);
        return segment;

    }
}
