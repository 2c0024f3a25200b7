/*
 * Returns the anchored position that puts to's pivot on from's screen position, by projecting from
 * into screen space and back into to's local space.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    ///	////////////////////////////////////////////////////////////////////////////
    ///	To use, call 	Rtrans1.switchToRectTransform (RectTransform2);
    ///
    ///		FROM:
    /// 	https://answers.unity.com/questions/830266/rect-transform-anchered-position-to-another-rect-t.html
    /// 
    ///	Returns new anchordPosition based on a differing RectTransform
    ///	/////////////////////////////////////////////////////////////////////////////

    public static class RectTransformExtension
    {
        public static Vector2 switchToRectTransform(this RectTransform from, RectTransform to)
        {
            Vector2 localPoint;
            // rect.xMin is minus width times pivot, so a 100-wide rect with pivot 0.5 gives 50 +
            // -50 = 0.
            Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
            Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
            screenP += fromPivotDerivedOffset;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
            Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
            // Shifting to's current anchored position by the local offset moves its pivot onto the
            // projected point.
            return to.anchoredPosition + localPoint - pivotDerivedOffset;
        }
    }
}
