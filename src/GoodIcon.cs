/*
 * The icon child of a good, with two sides. The good's group picks which renderers enable toggles:
 * sprite renderers for Items and mesh renderers for Gems. customize copies both sides from a
 * template and activates them for this good's group.
 */
using System;
using UnityEngine;

namespace TCar
{
	[Serializable]
	public class GoodIcon
	{
		public GameObject go;

		public GoodIconSide s1;

		public GoodIconSide s2;

		private GoodControl gc;

		public void init(GoodControl gcon)
		{
			this.gc = gcon;
			this.go = gc.go.transform.Find("icon").gameObject;
			this.s1.init(this.gc, "spr1", "mesh1");
			this.s2.init(this.gc, "spr2", "mesh2");
		}

		public void enable(bool on)
		{
			if (this.gc.group == GoodGroup.Items)
			{
				this.s1.sr.enabled = on;
				this.s2.sr.enabled = on;
			}
			if (this.gc.group == GoodGroup.Gems)
			{
				this.s1.mr.enabled = on;
				this.s2.mr.enabled = on;
			}
		}

		public void customize(GoodIcon icon)
		{
			this.s1.copy(icon.s1);
			this.s2.copy(icon.s2);
			this.s1.activate(gc.group);
			this.s2.activate(gc.group);
		}
	}
}
