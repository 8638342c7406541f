/*
 * Exposes the battle UI's quest info and camera through a static instance set in Awake.
 */
using UnityEngine;

public class BattleUIController : MonoBehaviour
{
    public static BattleUIController Instance;
    public Transform questInfo;
    public Camera uiCamera;

    void Awake()
    {
        Instance = this;
    }
}
