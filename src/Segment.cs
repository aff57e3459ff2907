using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnitySegmentEvent : UnityEvent<Segment, Segment>
{}

[System.Serializable]
public class UnitySegment : UnityEvent<Vector3>
{}
[System.Serializable]
public class Segment : MonoBehaviour
{
    public UnitySegmentEvent OnCarEnter = new UnitySegmentEvent();
    public UnitySegmentEvent OnCarOut = new UnitySegmentEvent();
    public UnitySegmentEvent OnCarTrasition = new UnitySegmentEvent();
    
    [Header("Obstacles")]
    [SerializeField] public IObstacle[] Obstacles;
    public float[] PossiblePosition;

    public UnitySegment unitySegment;
    public Transform Paths;

    // the position of the start and the end of the segment
    internal Transform StartPos;
    internal Transform EndPos;


    public float Distance=8;
    // the amount of the width of the highway
    public int WidthAmout = 5;
    public int Height;

    public bool IsJump;

    //use for the obstacle
    public List<GameObject> obstacles=new List<GameObject>();
    void Start()
    {
    }
    public float WorldDistance()
    {
        return StartPos.position.z + Distance;
    }

    public void SpawnObstacle()
    {   
        if (Obstacles.Length == 0)
            return;
        for(int i=0;i< PossiblePosition.Length;i++)
        {
            Obstacles[Random.Range(0,Obstacles.Length)].Spawn(this, PossiblePosition[i]);
        }
    }


    // return the start position in world space
    public Vector3 GetStartPosition()
    {
        return Paths.GetChild(0).position;
    }
    // return the end position of the segment
    public Vector3 GetEndPosition()
    {
        return Paths.GetChild(Paths.childCount - 1).position;
    }
    // get the position  by the distance of the start and the end of the veritical line 
    public Vector3 GetPositionByDistance(float distance)
    {
        return (GetEndPosition() - GetStartPosition())*(distance/Distance);
    }
    //find the approite value for spawn obstacle 
     int FindAppropateIndexOFObstacle(Obstacle obstacle)
    {
        //get range of the obstacle 
        //generate the posiiton to spawn them
        //rendomly choose the pos in total road width range  
        // 0   1   2  3  4   5   width=5

        int originIndex= Random.Range(0, WidthAmout);
        int tempIndex= originIndex;
        float obstacleColliderWidth = 1;
        while (true)
        {
            Debug.Log("obs0"+obstacle.GetComponent<Collider>().bounds.size.x);
            Collider collider = obstacle.GetComponent<Collider>();
            bool isOverlap = Physics.CheckBox(collider.bounds.center, collider.bounds.size /2, Quaternion.identity, 1 << obstacle.gameObject.layer);
            if (isOverlap)
            {
                tempIndex++;
                tempIndex=tempIndex% WidthAmout;
                if (tempIndex == originIndex)
                {
                    return -1;
                }
                continue;
            }
            else
            {
                int index = tempIndex - WidthAmout / 2;
                if (Mathf.Abs(index) + 1 <= WidthAmout / 2)
                {
                    Debug.Log("obs0obswidth" + Mathf.Abs(index) + ":" + obstacleColliderWidth + "roadWidth" + WidthAmout / 2);
                    return index;
                   
                }
                tempIndex++;
                tempIndex = tempIndex % WidthAmout;
                if (tempIndex == originIndex)
                {
                    return -1;
                }

            }
           
        }
    }

    

    public void SpawnCoin(Theme theme)
    {
        int index= Random.Range(0, WidthAmout);
        index -= WidthAmout / 2;
        float tempDis = -theme.SpaceOfCoin;
        while (tempDis + theme.SpaceOfCoin < (Distance))
        {
            tempDis += theme.SpaceOfCoin;
            if (!CheckWhetherObstacle(GetStartPosition() + GetPositionByDistance(tempDis) + Vector3.right * index * 2 + Vector3.up * Height))
            {
                var tempPos = GetStartPosition() + GetPositionByDistance(tempDis) + Vector3.right * index * 2 + Vector3.up * Height;
                //generate pos
                obstacles.Add(Instantiate(theme.Coin, tempPos, Quaternion.identity));
            }
        }
    }
    //check where the generated coin position whtere exist the obstable
    public bool CheckWhetherObstacle(Vector3 checkPos)
    {
        return false;
    }
}
