/*
 * Swaps one material slot of this object's renderer to a glowing material while the left mouse
 * button is held, and puts the slot's starting material back when it is released. Start caches the
 * renderer and that starting material, and Update then sets the Glowing property on every frame.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{
    public Material glowingMaterial;
    public uint materialIndex;
    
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
                // Until Start has captured the default material, turning the glow off leaves the
                // slot unchanged.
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
        Glowing = Input.GetMouseButton(0);

        
    }
}
