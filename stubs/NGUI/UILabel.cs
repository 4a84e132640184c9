// Stand-in for NGUI's UILabel: the text the player reads.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
