using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
        Debug.Log(GetComponent<Collider>().bounds.size);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
