/*
 * Removes a coin when anything overlaps it within 0.5 units on LayerMask, or when any trigger
 * enters it, which also spawns a short effect.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject vfx;
    public LayerMask LayerMask;


    private void Update()
    {
        var colliders = Physics.OverlapSphere(transform.position, 0.5f, LayerMask.value);

        if(colliders.Length != 0)
        {
            Destroy(this.gameObject);
        }



    }
    void OnTriggerEnter(Collider other)
    {
        // The effect is destroyed after one second.
        Destroy(Instantiate(this.vfx, transform.position, Quaternion.identity), 1f);

        Destroy(this.gameObject);

        
    }
}
