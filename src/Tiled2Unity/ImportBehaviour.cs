using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// Left in a scene, it logs an error every frame until the object is removed.
    /// </summary>
    public class ImportBehaviour : MonoBehaviour
    {
        // This path is the path to the XML that was used to create this object
        public string Tiled2UnityXmlPath = string.Empty;

        public string ExporterTiled2UnityVersion = "tiled2unity.version.not.set";

        void Update()
        {
            UnityEngine.Debug.LogError(string.Format("ImportBehaviour based on '{0}' left in scene after importing. Check if import was successful and remove this object from scene {1}", this.Tiled2UnityXmlPath, this.gameObject.name));
        }
    }
}
