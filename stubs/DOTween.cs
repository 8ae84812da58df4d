// Stand-in for DOTween (DG.Tweening): a float tween run by the frames of the Unity stand-in, only what
// SnapScrollRect calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutExpo }

	public class Tweener
	{
		private readonly Action<float> setter;
		private readonly float from;
		private readonly float to;
		private readonly float duration;
		private float elapsed;
		private Ease ease;
		private bool active = true;

		internal Tweener(Func<float> getter, Action<float> setter, float to, float duration)
		{
			from = getter();
			this.setter = setter;
			this.to = to;
			this.duration = duration;
			Engine.Later(Step);
		}

		public Tweener SetEase(Ease ease)
		{
			this.ease = ease;
			return this;
		}

		/// <summary>True until the tween completes or is killed.</summary>
		public bool IsActive()
		{
			return active;
		}

		/// <summary>Stops the tween where it is.</summary>
		public void Kill()
		{
			active = false;
		}

		private void Step()
		{
			if (!active) return;
			elapsed += Time.deltaTime;
			float t = Math.Min(1f, elapsed / duration);
			float eased = ease == Ease.OutExpo && t < 1 ? 1 - MathF.Pow(2, -10 * t) : t;
			setter(from + (to - from) * eased);
			if (t < 1) Engine.Later(Step);
			else active = false;
		}
	}

	public static class DOTween
	{
		/// <summary>Moves the value from where it is to endValue over duration seconds of frames.</summary>
		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return new Tweener(getter, setter, endValue, duration);
		}
	}
}
