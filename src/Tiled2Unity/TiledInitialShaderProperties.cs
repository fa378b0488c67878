using UnityEngine;

namespace Tiled2Unity
{
    // Attach to a tile prefab to control the initial shader properties
    public class TiledInitialShaderProperties : UnityEngine.MonoBehaviour
    {
        // Opacity of a tile and all of its child tile (not exposed in Tiled)
        [Range(0.0f, 1.0f)]
        public float InitialOpacity = 1.0f;

        void Awake()
        {
            // Needs a MeshRenderer on the same object.
            MeshRenderer meshRenderer = this.gameObject.GetComponent<MeshRenderer>();
            // At full opacity the material is left alone. Reading .material gives this renderer
            // its own material copy.
            if (this.InitialOpacity != 1.0f && meshRenderer.material.HasProperty("_Color"))
            {
                // Sets the tint to white with the chosen alpha, replacing any earlier _Color.
                meshRenderer.material.SetColor("_Color", new UnityEngine.Color(1.0f, 1.0f, 1.0f, this.InitialOpacity));
            }
        }
    }
}
