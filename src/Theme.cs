/*
 * Supplies the coin prefab and coin spacing used when placing coins.
 */
using UnityEngine;

public class Theme : MonoBehaviour
{
    public GameObject Coin;
    public float SpaceOfCoin = 1.5f;
}
