/*
 * Rotates a catapult and two mechanism parts while move is set, in the direction chosen by right,
 * and makes this object glow while they move. The glow uses the same material-slot swap as Glow.
 * Each second the catapult turns 10 degrees, MechD 20 in the same direction and MechU 40 in the
 * opposite one, a fixed 1:2:4 ratio.
 */
using UnityEngine;

public class moveCatapult : MonoBehaviour
{
    public GameObject catapult;
    public GameObject MechD;
    public GameObject MechU;
    public bool right = false;
    public bool move = false;

    public Material glowingMaterial;
    public uint materialIndex;
    
    /// <summary>
    /// Start captures this from the slot so the glow can be undone; switching the glow off before
    /// then does nothing.
    /// </summary>
    private Material defaultMaterial;
    private Renderer _rend;
    
    public bool Glowing
    {
        get => _rend.sharedMaterials[materialIndex] == glowingMaterial;
        set
        {
            if (value)
            {
                Material[] tmp = _rend.sharedMaterials;
                tmp[materialIndex] = glowingMaterial;
                _rend.materials = tmp;
            }
            else
            {
                if (defaultMaterial != null)
                {
                    Material[] tmp = _rend.sharedMaterials;
                    tmp[materialIndex] = defaultMaterial;
                    _rend.materials = tmp;
                }
            }
        }
    }

    
    // Start is called before the first frame update
    void Start()
    {
        _rend = GetComponent<Renderer>();
        if (defaultMaterial == null)
        {
            defaultMaterial = _rend.sharedMaterials[materialIndex];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            if (right)
            {
                catapult.transform.Rotate(Vector3.up * Time.deltaTime * 10);
                MechD.transform.Rotate(Vector3.up * Time.deltaTime * 20);
                MechU.transform.Rotate(Vector3.down * Time.deltaTime * 40);
            }
            else
            {
                catapult.transform.Rotate(Vector3.down * Time.deltaTime * 10);
                MechD.transform.Rotate(Vector3.down * Time.deltaTime * 20);
                MechU.transform.Rotate(Vector3.up * Time.deltaTime * 40);
            }
            
            // Glowing is assigned on every frame, so the renderer's material array is rewritten
            // each frame even when the state has not changed.
            Glowing = true;
        }
        else
        {
            Glowing = false;
        }
    }
}
