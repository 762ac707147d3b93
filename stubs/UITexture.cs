// Stand-in for NGUI's UITexture widget, which no registry serves: it holds the texture it would draw.
using UnityEngine;

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}
