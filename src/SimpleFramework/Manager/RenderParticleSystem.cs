/*
 * Applies render queue 3000 plus depth to the renderer material of each ParticleSystem under this
 * transform, at Start and after depth changes, checked every 20th frame.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SimpleFramework.Manager
{
    public class RenderParticleSystem : MonoBehaviour 
    {
        public int depth;

        private ParticleSystem[] m_ParticleSystemArray;
        private int m_nLastDepth = -1;
        private void Update()
        {
            if (m_nLastDepth == depth)
                return;
            if (Time.frameCount % 20 == 0)
                Start();
        }
        void Start()
        {
            // Children are collected again on each pass, so particle systems added later are
            // included.
            m_ParticleSystemArray = transform.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < m_ParticleSystemArray.Length; i++)
            {
                // sharedMaterial is the common material, so this queue also applies to every other
                // renderer using it.
                m_ParticleSystemArray[i].GetComponent<Renderer>().sharedMaterial.renderQueue = 3000 + depth;
            }

            m_nLastDepth = depth;
        }

    }
}
