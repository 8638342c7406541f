/*
 * Hidden score label that appears with the given number when ShowScore is called.
 */
using UnityEngine;
using Broadcast;

public class ScoreCount : MonoBehaviour
{
    public UILabel Number;
    void Start()
    {
        gameObject.SetActive(false);
    }

    public void ShowScore(int num)
    {
        this.gameObject.SetActive(true);
        Number.text = num.ToString();
    }
}
