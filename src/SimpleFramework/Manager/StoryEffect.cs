/*
 * When effectId is 1, four child sprites are hidden at start and then faded in one after another,
 * a step each frame, until the fourth is fully opaque.
 */
using SimpleFramework;
using UnityEngine;

namespace SimpleFramework.Manager
{
    public class StoryEffect : MonoBehaviour
    {
        public int effectId = 1;

        private GUITexture gtexture;
        private bool isAnswer = true;
        private float alphaStep = 0.02f;
        /// <summary>
        /// This float picks the current sprite; 1.0f turns into "1" when joined to a string, giving
        /// names sp_001 to sp_004.
        /// </summary>
        private float countAnswer = 1.0f;

        void Start()
        {
            if (this.effectId == 1)
            {
                SetAnswer();
            }
        }

        void Update()
        {
            if (this.effectId == 1 && isAnswer == true)
            {
                Answer();
            }
        }

        private void SetAnswer()
        {
            // i runs from 1 to 4, so children sp_001 to sp_004 must exist, or Find returns null.
            for (int i = 1; i < 5; i++)
            {
                UISprite sprite = this.gameObject.transform.Find("sp_00" + i).gameObject.transform.GetComponent<UISprite>();
                sprite.alpha = 0.0f;
            }
        }

        private void Answer()
        {
            if (countAnswer < 5.0f && isAnswer == true)
            {
                UISprite sprite = this.gameObject.transform.Find("sp_00" + countAnswer).gameObject.transform.GetComponent<UISprite>();
                // At 0.02 per frame a sprite needs about 50 frames to go from 0 to 1.
                sprite.alpha += alphaStep;

                if (sprite.alpha >= 1.0f)
                {
                    countAnswer++;

                    // After sp_004 is finished, countAnswer reaches 5 and the fade stops for good.
                    if (countAnswer == 5.0f)
                    {
                        isAnswer = false;
                    }
                }
            }
        }
    }
}
