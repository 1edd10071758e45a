/*
 * Fades the object in from transparent to alpha over 0.3 seconds on a linear curve each time it is
 * enabled. Awake adds SetScale and TweenAlpha when they are missing and configures the tween;
 * OnEnable rewinds and restarts it.
 */
using UnityEngine;
using SOLMEREN.Lib;


namespace SOLMEREN.Common.View
{
	public class ZheZhaoAnim : MonoBehaviour 
	{
		public float alpha = 0.8f;

		void Awake()
		{
			if (this.gameObject.GetComponent<SetScale>() == null)
			{
				this.gameObject.AddComponent<SetScale>();
			}

			TweenAlpha tween = gameObject.GetComponent<TweenAlpha>(); ;


			if (tween == null)
			{
				tween = this.gameObject.AddComponent<TweenAlpha>();
			}
			tween.from = 0f;
			tween.to = alpha;
			tween.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
			tween.duration = 0.3f;
		}



		void OnEnable()
		{
			TweenAlpha tween = gameObject.GetComponent<TweenAlpha>(); ;


			if (tween != null)
			{
				tween.ResetToBeginning();
				tween.enabled = true;
			}
		}


	}
}
