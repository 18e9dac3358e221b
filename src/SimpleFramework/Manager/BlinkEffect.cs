/*
 * Drives one shader amount over time. The Fade coroutine steps a curve each frame, and Update
 * pushes the current amount, smoothness and curvature into a material built from curved when
 * curvature is not zero, else standard. Blink chains the two fades: the FadeIn callback calls
 * onClosed and only then starts FadeOut, so onOpened comes last. Two fades running at once both
 * write amount, and the later one in a frame wins.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SimpleFramework.Manager {
    /// <summary>
    /// Closes the view like an eyelid and opens it again. The amount goes along fadeInCurve over
    /// time to close, and along fadeOutCurve after fadeOutDelay to open.
    /// </summary>
    public class BlinkEffect : MonoBehaviour {
        public Shader standard;
        public Shader curved;
        public float smoothness = 0.1f;
        public float curvature = 0f;
        public float time = 0.5f;
        public float fadeOutDelay = 0f;
        public AnimationCurve fadeInCurve = AnimationCurve.Linear(0, 0, 1, 1);
        public AnimationCurve fadeOutCurve = AnimationCurve.Linear(0, 1, 1, 0);

        Material material;
        float amount = 0f;

        public void FadeIn(Action onClosed) {
            StartCoroutine(Fade(fadeInCurve, 0f, onClosed));
        }

        public void FadeOut(Action onOpened) {
            StartCoroutine(Fade(fadeOutCurve, fadeOutDelay, onOpened));
        }

        public void Blink(Action onClosed, Action onOpened) {
            FadeIn(() => {
                if (onClosed != null) onClosed();
                FadeOut(onOpened);
            });
        }

        IEnumerator Fade(AnimationCurve curve, float delay, Action done) {
            // Waits whole frames until the summed frame times reach delay; a delay of 0 does not
            // wait at all.
            for (float t = 0; t < delay; t += Time.deltaTime) yield return null;
            // With time 0.5 at 60 fps this runs about 30 frames, with t/time rising by about 0.033
            // each. If time is 0 or less, the loop is skipped and only the end value is set.
            for (float t = 0; t < time; t += Time.deltaTime) {
                amount = curve.Evaluate(t / time);
                yield return null;
            }
            // The last frame stops short of t == time, so this sets the exact end: 1 for the
            // default fadeInCurve, 0 for the default fadeOutCurve.
            amount = curve.Evaluate(1f);
            if (done != null) done();
        }

        void Update() {
            Shader shader = curvature != 0 ? curved : standard;
            // The material is rebuilt whenever the chosen shader changes, for example when
            // curvature goes from 0 to 0.2.
            if (material == null || material.shader != shader) material = new Material(shader);
            material.SetFloat("_Amount", amount);
            material.SetFloat("_Smoothness", smoothness);
            material.SetFloat("_Curvature", curvature);
        }
    }
}
