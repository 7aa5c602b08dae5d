/*
 * Chooses the camera view and turns it into the follow parameters that CameraControl reads each
 * frame: offset, distance and speed. view1 is the live view and view2 the committed one that
 * restoreView returns to. viewInBack and viewExFront1 are fixed presets used while reversing.
 * lookView writes into view1, derives the parameters from the view index, the target radius and
 * the car's look points, clears the target's forward and reverse timers, and adapts the window
 * materials and sparks. init must run before the other methods, since it builds the views and the
 * name table.
 */
using UnityEngine;

namespace TCar
{
	public class CamWatch
	{
		/// <summary>
		/// setViewOne writes into this object, so setView(view1, ...) re-applies view1 onto itself.
		/// </summary>
		public CamView view1;

		/// <summary>
		/// Copied from view1 by applyView; views set with apply 0 leave it unchanged.
		/// </summary>
		public CamView view2;

		public CamView viewInBack;

		public CamView viewExFront1;

		public Vector3 offset;

		public float distance;

		public float speed;

		private CameraControl camCon;

		public void init(CameraControl camCon)
		{
			this.camCon = camCon;
			CamView.init();
			this.view1 = new CamView(1, 0);
			this.view2 = new CamView(1, 0);
			this.viewInBack = new CamView(0, 2);
			this.viewExFront1 = new CamView(1, 5);
		}

		/// <summary>
		/// lookBackView switches with apply 0, so view2 still holds the committed view and this
		/// switches back to it.
		/// </summary>
		public void restoreView()
		{
			if (this.view1.index != this.view2.index)
			{
				this.setView(this.view2, 1, true);
			}
		}

		public void lookBackView()
		{
			// inside is read once, before any switch, so at most one of the two branches below
			// fires. The index checks stop the view from being reset and announced on every call
			// while reversing continues.
			bool inside = this.viewInside();
			if (inside & this.view1.index != CamView.InBack)
			{
				this.setView(this.viewInBack, 0, true);
			}
			if (!inside & this.view1.index != CamView.ExFront1)
			{
				this.setView(this.viewExFront1, 0, true);
			}
		}

		public void setView(CamView view, int apply, bool show)
		{
			// Passing view fields by value matters here, because setViewOne overwrites view1
			// itself.
			this.lookView(view.sphere, view.angle, show);
			if (apply > 0)
			{
				this.applyView();
			}
		}

		public void lookView(int iSphere, int iAngle, bool show)
		{
			this.setViewOne(iSphere, iAngle);
			this.setViewProfile(this.camCon.target);
			// Clearing both timers makes updateTargetSpeed count afresh, so a new restore or
			// look-back waits the full 0.8 s or 0.4 s again.
			this.camCon.target.timeFore = 0f;
			this.camCon.target.timeBack = 0f;
			// Must come after setViewOne because viewInside reads view1.
			this.lookViewAdaptions();
			if (show)
			{
				// Example header text: "View #13  Drone1 > Right".
				GuiMessager.setText(GTextArea.Header, 3f, "View #" + this.view1.index + "  " + this.viewName());
			}
		}

		private void lookViewAdaptions()
		{
			// Inside views use the bright window material and outside views the normal one.
			Material material = (!this.viewInside()) ? this.camCon.target.cc.window.normal.material : this.camCon.target.cc.window.bright.material;
			this.camCon.target.cc.window.left.material = material;
			this.camCon.target.cc.window.right.material = material;
			this.camCon.target.cc.window.front.material = material;
			this.camCon.target.cc.window.back.material = material;
			SparkMaster.setSparking(!this.viewInside());
		}

		public string viewName()
		{
			return CamView.Names[this.view1.index];
		}

		public bool viewInside()
		{
			return this.view1.sphere == 0;
		}

		/// <summary>
		/// Only changes view1; the caller must still call setView to recompute the follow profile,
		/// as applyInputs does.
		/// </summary>
		public void jumpView()
		{
			Sounds.play(Sound.SwToggle03);
			this.view1.jump();
		}

		public void rotateView()
		{
			Sounds.play(Sound.SwToggle03);
			this.view1.rotate();
		}

		public void applyView()
		{
			this.view2.set(this.view1.sphere, this.view1.angle);
		}

		private void setViewOne(int iSphere, int iAngle)
		{
			this.view1.set(iSphere, iAngle);
		}

		/// <summary>
		/// Offsets are in car-local axes (x right, y up, z forward), as getMoveToPoint applies
		/// them. With the radius of 2 that start uses, the ring 1 corners sit at ±2 and its front
		/// at 2.75, while ring 2 uses ±4 and a front of 5. An index that matches no case leaves the
		/// previous offset, distance and speed in place.
		/// </summary>
		private void setViewProfile(CamTarget target)
		{
			int index = this.view1.index;
			float radius = target.radius;
			float dist = radius + 0.75f;
			float dist2 = target.radius + 2f;
			float dist3 = dist2 + 1f;
			float gap = 0f;
			float centerGap = 2.4f;
			float centerSpeed = 2.4f;
			float followSpeed = 3.2f;
			Vector3 lookFore = target.cc.points.lookFore1;
			Vector3 lookFore2 = target.cc.points.lookFore2;
			Vector3 lookBack = target.cc.points.lookBack;
			Vector3 lookLeft = target.cc.points.lookLeft;
			Vector3 lookRight = target.cc.points.lookRight;
			if (index == CamView.ExCenter1)
			{
				// A zero offset with a distance of 2.4 makes followCarSmooth hold the camera 2.4
				// units from the car's position.
				this.setVP(0f, 0f, 0f, centerGap, centerSpeed);
			}
			if (index == CamView.ExRearLeft1)
			{
				this.setVP(-radius, 0f, -radius, gap, followSpeed);
			}
			if (index == CamView.ExRear1)
			{
				this.setVP(0f, 0f, -radius, gap, followSpeed);
			}
			if (index == CamView.ExRearRight1)
			{
				this.setVP(radius, 0f, -radius, gap, followSpeed);
			}
			if (index == CamView.ExRight1)
			{
				this.setVP(radius, 0f, 0f, gap, followSpeed);
			}
			if (index == CamView.ExFrontRight1)
			{
				this.setVP(radius, 0f, radius, gap, followSpeed);
			}
			if (index == CamView.ExFront1)
			{
				this.setVP(0f, 0f, dist, gap, followSpeed);
			}
			if (index == CamView.ExFrontLeft1)
			{
				this.setVP(-radius, 0f, radius, gap, followSpeed);
			}
			if (index == CamView.ExLeft1)
			{
				this.setVP(-radius, 0f, 0f, gap, followSpeed);
			}
			if (index == CamView.ExCenter2)
			{
				this.setVP(0f, 0f, 0f, centerGap, centerSpeed);
			}
			if (index == CamView.ExRearLeft2)
			{
				this.setVP(-dist2, 0f, -dist2, gap, followSpeed);
			}
			if (index == CamView.ExRear2)
			{
				this.setVP(0f, 0f, -dist2, gap, followSpeed);
			}
			if (index == CamView.ExRearRight2)
			{
				this.setVP(dist2, 0f, -dist2, gap, followSpeed);
			}
			if (index == CamView.ExRight2)
			{
				this.setVP(dist2, 0f, 0f, gap, followSpeed);
			}
			if (index == CamView.ExFrontRight2)
			{
				this.setVP(dist2, 0f, dist2, gap, followSpeed);
			}
			if (index == CamView.ExFront2)
			{
				this.setVP(0f, 0f, dist3, gap, followSpeed);
			}
			if (index == CamView.ExFrontLeft2)
			{
				this.setVP(-dist2, 0f, dist2, gap, followSpeed);
			}
			if (index == CamView.ExLeft2)
			{
				this.setVP(-dist2, 0f, 0f, gap, followSpeed);
			}
			// Inside views place the camera on the car's own look points, with zero distance and
			// speed; followCarSmooth snaps it there instead of easing.
			if (index == CamView.InFore1)
			{
				this.setVP(lookFore.x, lookFore.y, lookFore.z, 0f, 0f);
			}
			if (index == CamView.InFore2)
			{
				this.setVP(lookFore2.x, lookFore2.y, lookFore2.z, 0f, 0f);
			}
			if (index == CamView.InBack)
			{
				this.setVP(lookBack.x, lookBack.y, lookBack.z, 0f, 0f);
			}
			if (index == CamView.InLeft)
			{
				this.setVP(lookLeft.x, lookLeft.y, lookLeft.z, 0f, 0f);
			}
			if (index == CamView.InRight)
			{
				this.setVP(lookRight.x, lookRight.y, lookRight.z, 0f, 0f);
			}
		}

		private void setVP(float ox, float oy, float oz, float dist, float speed)
		{
			this.offset = new Vector3(ox, oy, oz);
			this.distance = dist;
			this.speed = speed;
		}
	}
}
