// Stand-ins for two Camera Filter Pack image effects. They are a renderer's effects: nothing is
// drawn, the behaviours only keep what the scripts set (Saturation, enabled).
using UnityEngine;

public class CameraFilterPack_Color_BrightContrastSaturation : MonoBehaviour
{
    public float Saturation = 1;
}

public class CameraFilterPack_Color_GrayScale : MonoBehaviour { }
