using UnityEngine;

namespace Utility
{
    /// <summary>A sprite with several frames (e.g. the mascot's faces, a tab's on/off look).</summary>
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteEx : MonoBehaviour
    {
        public Sprite[] frames;
        public int currentFrame;

        public void SetFrame(int frame)
        {
            GetComponent<SpriteRenderer>().sprite = frames[frame];
            currentFrame = frame;
        }
    }
}
