// A plain stand-in for DOTween (DG.Tweening), written from the app's calls: a tween to a text
// applies its end value at once.
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum ScrambleMode
    {
        None
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Types endValue into the text; here it stands at once.
        /// </summary>
        public static void DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            target.text = endValue;
        }
    }
}
