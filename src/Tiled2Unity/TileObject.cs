namespace Tiled2Unity
{
    // This class defines the dimensions of the tile prefab
    public class TileObject : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Plain data. Nothing in this class reads or sets these sizes.
        /// </summary>
        public float TileWidth;
        public float TileHeight;
    }
}
