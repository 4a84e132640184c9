// Stand-in for NGUI's UIPanel (NGUI is not served here): a panel of the interface, drawn by no renderer here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
