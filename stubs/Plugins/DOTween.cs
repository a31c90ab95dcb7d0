// A plain stand-in for DOTween (DG.Tweening), written from the app's calls: a tween to a text
// applies its end value at once.
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Types endValue into the text; here it stands at once.
        /// </summary>
        public static void DOText(this Text target, string endValue, float duration)
        {
            target.text = endValue;
        }
    }
}
