using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the player's total and shows it on the Text of this object.
/// </summary>
public class Score : MonoBehaviour
{
    int _total;

    public void AddToScore(int points)
    {
        _total += points;
        GetComponent<Text>().text = _total.ToString();
    }
}
