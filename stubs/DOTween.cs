// Stand-in for the DOTween package (DG.Tweening), not its code: DOScale scales the transform over
// the frames of game time and then runs onComplete once.
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tweener
	{
		public TweenCallback onComplete;
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			var tween = new Tweener();
			var from = target.localScale;
			float elapsed = 0;
			Host.EachFrame(target, () =>
			{
				elapsed += Time.deltaTime;
				target.localScale = Vector3.Lerp(from, endValue, elapsed / duration);
				if (elapsed < duration)
					return true;
				if (tween.onComplete != null)
					tween.onComplete();
				return false;
			});
			return tween;
		}
	}
}
