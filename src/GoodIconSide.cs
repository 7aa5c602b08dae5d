using System;
using UnityEngine;

namespace TCar
{
	/// <summary>
	/// One face of a good's icon: a sprite for items and a mesh for gems, both under "icon".
	/// </summary>
	[Serializable]
	public class GoodIconSide
	{
		public SpriteRenderer sr;

		public MeshRenderer mr;

		public void init(GoodControl gc, string spriteChild, string meshChild)
		{
			Transform icon = gc.go.transform.Find("icon");
			this.sr = icon.Find(spriteChild).gameObject.GetComponent<SpriteRenderer>();
			this.mr = icon.Find(meshChild).gameObject.GetComponent<MeshRenderer>();
		}

		/// <summary>
		/// Takes the look of the template's side, since pooled goods are reused.
		/// </summary>
		public void copy(GoodIconSide side)
		{
			this.sr.sprite = side.sr.sprite;
			this.mr.material = side.mr.material;
		}

		public void activate(GoodGroup group)
		{
			this.sr.enabled = (group == GoodGroup.Items);
			this.mr.enabled = (group == GoodGroup.Gems);
		}
	}
}
