/*
 * Sets the render queue of every material on this object's MeshRenderer and SkinnedMeshRenderer to
 * 3000 plus Depth, once at Start and again after Depth changes.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SimpleFramework.Manager
{
    /// <summary>
    /// 特效后台渲染
    /// </summary>
    public class RenderMeshSystem : MonoBehaviour
    {
        public int Depth;
        private int m_nLastDepth = -1;
        private void Update()
        {
            if (m_nLastDepth == Depth)
                return;

            // A changed Depth is only reapplied on frames divisible by 20, so it can lag up to 20
            // frames; Depth 5 gives queue 3005.
            if (Time.frameCount % 20 == 0)
                Start();
        }
        void Start()
        {
            MeshRenderer render = gameObject.GetComponent<MeshRenderer>();
            if (render != null)
            {
                // materials returns per-renderer copies, so other objects that share the material
                // keep their queue.
                foreach (Material item in render.materials)
                {
                    item.renderQueue = 3000 + Depth;
                }

            }
            SkinnedMeshRenderer skMesh = gameObject.GetComponent<SkinnedMeshRenderer>();
            if (skMesh != null)
            {
                foreach (Material item in skMesh.materials)
                {
                    item.renderQueue = 3000 + Depth;
                }
            }

            // Recording the applied value stops Update from reapplying until Depth changes again.
            m_nLastDepth = Depth;
        }
    }
}
