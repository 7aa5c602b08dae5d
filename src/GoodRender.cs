/*
 * Blinks a good's ball and icon on alternate frames while alpha is below 1. It only calls enable
 * when the on state changes, and on0 tracks the last state. reset sets on0 to false, so the next
 * update enables both parts.
 */
using System;

namespace TCar
{
	[Serializable]
	public class GoodRender
	{
		public float alpha;

		private int frame;

		private bool on;

		private bool on0;

		private GoodControl gc;

		public void init(GoodControl gcon)
		{
			this.gc = gcon;
			this.reset();
		}

		public void reset()
		{
			this.on = true;
			this.on0 = false;
			this.alpha = 1f;
			this.frame = 0;
		}

		public void update()
		{
			// Because of the short-circuit, the frame counter only advances while alpha is below
			// 1.
			this.on = this.alpha >= 1f || (this.frame++ & 1) == 1;
			if (this.on != this.on0)
			{
				this.gc.ball.enable(this.on);
				this.gc.icon.enable(this.on);
			}
			this.on0 = this.on;
		}
	}
}
