/*
 * Greedy word wrap for a TextMesh: words are rejoined with single spaces.
 */
using System.Text;
using UnityEngine;

namespace Utility
{
    /// <summary>Wraps its TextMesh's text into lines of at most maxWidth characters.</summary>
    [RequireComponent(typeof(TextMesh))]
    public class TextEnter : MonoBehaviour
    {
        public int maxWidth = 30;

        public void FormatString()
        {
            TextMesh mesh = GetComponent<TextMesh>();
            var sb = new StringBuilder();
            int line = 0;
            foreach (string word in mesh.text.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                // With maxWidth 10, "hello big world" gives "hello big" (9), then world would make
                // 15, so it starts a new line; a longer word still stays whole.
                if (line > 0 && line + 1 + word.Length > maxWidth) { sb.Append('\n'); line = 0; }
                else if (line > 0) { sb.Append(' '); line++; }
                sb.Append(word);
                line += word.Length;
            }
            mesh.text = sb.ToString();
        }
    }
}
