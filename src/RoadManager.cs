/*
 * Keeps a moving window of track segments ahead of the car and recycles the ones behind it.
 * InitRoad builds LiveSegmentCount segments from the current road. While the game runs, Update
 * adds one segment at the last segment's end whenever the window is short. It also switches to the
 * next Road once the car passes the current road's WorldDistance, and retires the first segment
 * once the car has passed it. Retired segments wait in removedSegments, then lose their obstacles
 * and move to the segment1s pool. SpawnSegment reuses pooled segments by name before instantiating
 * new ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadManager : Singleton<RoadManager>
{
    public Theme Theme;

    public Road[] Roads;
    public List<Segment> livingSegments;
    public List<Segment> removedSegments;
    private Segment lastSegment;
    private Road LastRoad;
    private float worldDistance;
    public Car Car;
    private int m_CurrentRoadIndex;
    public float WorldDistance
    {
        get { return worldDistance; }
        set { worldDistance = value; }
    }
    void Start()
    {
        removedSegments = new List<Segment>();
       
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.Instance.Running)
            return;

        worldDistance =Car.transform.position.z;
        // At most one segment is added per frame.
        if (livingSegments.Count < LiveSegmentCount)
        {
            // The index stops at the last Road, so all later segments are drawn from that road's
            // pool.
            if (m_CurrentRoadIndex < Roads.Length - 1 && worldDistance > Roads[m_CurrentRoadIndex].WorldDistance())
            {
                m_CurrentRoadIndex++;
            }
            SpawnSegment(livingSegments[livingSegments.Count - 1].EndPos.position,Roads[m_CurrentRoadIndex]);
           
        }
        RemoveExcessSegement();
        // The check adds CarLenght to the car's z, so a segment is retired only when that point
        // passes its WorldDistance.
        float transformDistance = Car.transform.position.z + Car.CarLenght;

        Vector3 playerPosition = Car.transform.position;
        if (transformDistance > livingSegments[0].WorldDistance())
        {

            // Both events fire with the next segment and the one being left, in the same frame
            // that the first segment is retired.
            livingSegments[1].OnCarEnter?.Invoke(livingSegments[1], livingSegments[0]);
            livingSegments[1].OnCarOut?.Invoke(livingSegments[1], livingSegments[0]);
            removedSegments.Add(livingSegments[0]);
            livingSegments.RemoveAt(0);

        }
    }

    private void RemoveExcessSegement()
    {
        // The most recently retired segment stays back; only when a second one arrives does the
        // older one move to the pool, with its obstacles destroyed after 0.1 s.
        if (removedSegments.Count > 1)
        {
            // Pooled segments stay active here; SpawnSegment calls SetActive(true) when it reuses
            // one.
            segment1s.Add(removedSegments[0]);
            while (removedSegments[0].obstacles.Count > 0)
            {
                Object.Destroy(removedSegments[0].obstacles[0].gameObject, 0.1f);
                removedSegments[0].obstacles.RemoveAt(0);
            }
            removedSegments.RemoveAt(0);
        }

    }
    public void InitRoad()
    {

        for (int i = 0; i < LiveSegmentCount; i++)
        {

            // The first segment is placed at this manager's position, and each later one at the
            // previous segment's end marker.
            if (livingSegments.Count == 0)
            {
                SpawnSegment(transform.position, Roads[m_CurrentRoadIndex]);
            }
            else
            {
                SpawnSegment(livingSegments[livingSegments.Count - 1].EndPos.position,Roads[m_CurrentRoadIndex]);
            }
        }
    }
    private Segment SpawnSegment(Vector3 startPos,Road road)
    {

        Segment[] segmentPool = road.Segments;
        // Spawn random segment;
        Segment targetSegment = segmentPool[Random.Range(0, segmentPool.Length)];
        Segment newSegment = null;
        for (int i = 0; i < segment1s.Count; i++)
        {
            // Instantiated copies carry the prefab name plus a suffix, so Contains matches a
            // pooled copy to its prefab.
            if (segment1s[i].gameObject.name.Contains(targetSegment.gameObject.name))
            {
                newSegment = segment1s[i];
                segment1s.RemoveAt(i);
                newSegment.gameObject.SetActive(true);
                break;
            }
        }
        // Listeners are added only to new instances; pooled segments keep the listeners they
        // received when they were first created.
        if(newSegment==null)
        {
            newSegment = Object.Instantiate(targetSegment);
            newSegment.OnCarEnter.AddListener(Car.Instance.OnCarEnterSegment);
            newSegment.OnCarTrasition.AddListener(Car.Instance.OnCarTransitionSegment);
            newSegment.OnCarOut.AddListener(Car.Instance.OnCarOutSegment);
        }
       
        newSegment.StartPos = newSegment.Paths.GetChild(0);
        newSegment.EndPos = newSegment.Paths.GetChild(newSegment.Paths.childCount - 1);
        // Subtracting the start marker's localPosition puts that marker on startPos when Paths
        // sits at the segment root without rotation or scale.
        newSegment.transform.position = startPos - newSegment.StartPos.localPosition;
        int currentSegmentAmount = livingSegments.Count ;
        // The first SaveSegmentAmount segments get no obstacles or coins; with the default of 2,
        // only segments spawned while at least two are already live are filled.
        if(SaveSegmentAmount <= currentSegmentAmount)
        {
            newSegment.SpawnObstacle();
            newSegment.SpawnCoin(Theme);
        }
        livingSegments.Add(newSegment);
        return newSegment;
    }
    public float SaveSegmentAmount = 2f;
    public int LiveSegmentCount = 8;
    /// <summary>
    /// Holds retired segments waiting to be reused, matched by name in SpawnSegment.
    /// </summary>
    public List<Segment> segment1s = new List<Segment>();
   
  
}
