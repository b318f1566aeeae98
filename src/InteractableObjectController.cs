/*
 * Adds highlightMaterial to an object and to every renderer beneath it, and removes it again. _hl
 * stops the material from being added or removed twice. Highlight puts the material first on the
 * object's own renderer and last on each descendant's. Unhighlight removes the first slot from the
 * own renderer and the last slot from each descendant, so each call undoes the other.
 */
using System.Collections.Generic;
using UnityEngine;

public class InteractableObjectController : MonoBehaviour
{

    public Material highlightMaterial;
    private Renderer _rend;
    private Color _color;

    /// <summary>
    /// Whether the extra material is applied; Highlight acts only when it is false and Unhighlight
    /// only when it is true.
    /// </summary>
    public bool _hl;

    /// <summary>
    /// Walks depth-first through all descendants, excluding the object itself. Each renderer found
    /// gets highlightMaterial appended, so 2 materials become 3 with the highlight at index 2.
    /// </summary>
    private void highlight(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Renderer rendr = child.gameObject.GetComponent<Renderer>();
            if (rendr != null)
            {
                Material[] mats = new Material[rendr.materials.Length + 1];
                rendr.materials.CopyTo(mats, 0);
                mats[rendr.materials.Length] = highlightMaterial;
                rendr.materials = mats;
            }
            highlight(child);
        }
    }

    /// <summary>
    /// Mirror of highlight: each descendant renderer keeps all but its last material, so index 2 is
    /// dropped from a 3-material array.
    /// </summary>
    private void unhighlight(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Renderer rendr = child.gameObject.GetComponent<Renderer>();
            if (rendr != null)
            {
                Material[] mats = new Material[rendr.materials.Length - 1];
                for (int j = 0; j < rendr.materials.Length - 1; j++) mats[j] = rendr.materials[j];

                rendr.materials = mats;
            }
            unhighlight(child);
        }
    }

    public bool GetState()
    {
        return _hl;
    }

    public void Highlight()
    {

        if (!_hl)
        {
            Material[] mats = null;
            // Without a renderer on the object itself, only descendants change.
            if (_rend != null)
            {
                mats = new Material[_rend.materials.Length + 1];
                _rend.materials.CopyTo(mats, 1);
                mats[0] = highlightMaterial;
                _rend.materials = mats;
            }

            highlight(transform);
            _hl = true;
        }
    }

    public void Unhighlight()
    {

        if (_hl)
        {
            if (_rend != null)
            {
                // The original materials sit from slot 1 on, because Highlight shifted them there.
                Material[] mats = new Material[_rend.materials.Length - 1];
                System.Array.Copy(_rend.materials, 1, mats, 0, mats.Length);
                _rend.materials = mats;
            }

            unhighlight(transform);

            _hl = false;
        }

    }

    void Awake()
    {
        // May be null; Highlight and Unhighlight both check for that.
        _rend = GetComponent<Renderer>();
        _hl = false;
    }

    void FixedUpdate()
    {
        
    }
}
