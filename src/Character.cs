/*
 * Holds a character's type number and its life, full at 100 of 100.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public int type;
    public float life = 100;
    public float lifeMax = 100;
}
