// Stand-in for NGUI's UISprite: an image, of which only its alpha is kept.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float alpha = 1f;
}
