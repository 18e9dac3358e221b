/*
 * Each frame, in edit mode too, copies the particle system's playback time into its renderer's
 * material as "_particleTime" while the system isn't stopped, and destroys that material on
 * teardown.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetTimeToShader : MonoBehaviour 
{
    private ParticleSystemRenderer ps_renderer;
    private ParticleSystem ps;
    private Material ps_mat;

    private void Start()
   	{
        ps_renderer = GetComponent<ParticleSystemRenderer>();
        ps = GetComponent<ParticleSystem>();
        // Reading material gives this renderer its own material instance, which is why OnDestroy
        // destroys it.
        ps_mat = ps_renderer.material;
    }

    private void Update()
    {
        if (ps_renderer != null && !ps.isStopped && ps_mat)
        {
            ps_mat.SetFloat("_particleTime", ps.time);
        }
    }

    void OnDestroy()
    {
        if (ps_mat != null)
        {
            DestroyImmediate(ps_mat);
        }
    }
}
