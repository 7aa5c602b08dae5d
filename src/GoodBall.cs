/*
 * Wraps a good's "ball" child and its "spr" sprite. customize copies the sprite and its local
 * transform from a template ball, so a pooled instance looks like that template.
 */
using System;
using UnityEngine;

namespace TCar
{
	[Serializable]
	public class GoodBall
	{
		public GameObject go;

		public Transform st;

		public SpriteRenderer sr;

		private GoodControl gc;

		public void init(GoodControl gc)
		{
			this.go = gc.go.transform.Find("ball").gameObject;
			this.st = this.go.transform.Find("spr");
			this.sr = this.st.gameObject.GetComponent<SpriteRenderer>();
		}

		public void enable(bool on)
		{
			this.sr.enabled = on;
		}

		public void customize(GoodBall ball)
		{
			this.st.localPosition = ball.st.localPosition;
			this.st.localRotation = ball.st.localRotation;
			this.st.localScale = ball.st.localScale;
			this.sr.sprite = ball.sr.sprite;
		}
	}
}
