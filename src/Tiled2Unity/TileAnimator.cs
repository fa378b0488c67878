/*
 * Shows a tile's mesh only during one window of a looping timer: each frame adds elapsed time,
 * wraps it by TotalAnimationTime, then enables the renderer from StartTime up to StartTime plus
 * Duration.
 */
using UnityEngine;

namespace Tiled2Unity
{

    public class TileAnimator : MonoBehaviour
    {
        public float StartTime = -1;
        public float Duration = -1;
        public float TotalAnimationTime = -1;

        private float timer;
        private MeshRenderer meshRenderer;

        void Awake()
        {
            this.meshRenderer = this.GetComponent<MeshRenderer>();
        }

        void Start()
        {
            this.timer = 0.0f;
        }

        void Update()
        {
            this.timer += UnityEngine.Time.deltaTime;
            // A TotalAnimationTime of zero or less skips wrapping; with every default of -1 the
            // renderer stays off.
            while (TotalAnimationTime > 0 && timer > TotalAnimationTime)
            {
                timer -= TotalAnimationTime;
            }

            this.meshRenderer.enabled = (this.timer >= this.StartTime && this.timer < this.StartTime + this.Duration);
        }
    }
}
