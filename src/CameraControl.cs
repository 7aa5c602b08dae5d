/*
 * Moves the main camera to follow the target car. Callers must run init, then start(car). Each
 * frame, applyInputs turns the view key into taps (rotate) and holds (jump), and updateTargetSpeed
 * flips to a rear view while reversing and restores the committed view after driving forward.
 * updateFrame then eases the camera toward the offset chosen by watch, turns it toward the car,
 * keeps it above the ground, and copies its rotation to the sky camera.
 */
using UnityEngine;

namespace TCar
{
	public class CameraControl : MonoBehaviour
	{
		public Camera mainCam;

		public Camera skyCam;

		public CamTarget target;

		public bool viewAutoFlip;

		public float moveToSpeed;

		public float rotateToSpeed;

		public CamWatch watch = new CamWatch();

		public CamKey key = new CamKey();

		public DecoController decorator;

		private bool first;

		private float rotSpeed;

		private float rotAngle;

		private float movSpeed;

		private Vector3 movVel;

		private void Awake()
		{
			// Makes the first updateFrame use a zero time step, so the camera does not move on
			// that frame.
			this.first = true;
		}

		public void init()
		{
			this.watch.init(this);
			// A release within 0.3 s of the press counts as a tap; holding for 0.4 s counts as a
			// hold.
			this.key.down.delta = 0.3f;
			this.key.hold.delta = 0.4f;
		}

		public void start(Car car)
		{
			this.setTarget(car, 2f);
			this.watch.view1.set(1, 0);
			this.watch.setView(this.watch.view1, 1, false);
		}

		public void applyInputs(CarActionItem1 keyV)
		{
			float now = Timing.ctime;
			if (keyV.down)
			{
				this.key.down.t0 = now;
				this.key.hold.t0 = now;
			}
			if (keyV.hold)
			{
				// Fires only on the one call that crosses the threshold: the previous call (t1)
				// was under 0.4 s after the press and this one is at or past it. Example: press at
				// 10.0, calls at 10.38 and 10.41 fire once; on the next call t1 - t0 = 0.41, so
				// nothing fires.
				if (this.key.hold.t1 - this.key.hold.t0 < this.key.hold.delta & now - this.key.hold.t0 >= this.key.hold.delta)
				{
					this.watch.jumpView();
					this.watch.setView(this.watch.view1, 1, true);
				}
			}
			else
			{
				// While released, t0 follows the clock so an old press cannot trigger a hold.
				this.key.hold.t0 = now;
			}
			// A press of 0.35 s does nothing, being too long for a tap and too short for a hold; a
			// press past 0.4 s jumps and then does not rotate on release.
			if (keyV.up && now - this.key.down.t0 < this.key.down.delta)
			{
				this.watch.rotateView();
				this.watch.setView(this.watch.view1, 1, true);
			}
			this.key.down.t1 = now;
			this.key.hold.t1 = now;
		}

		public void updateFrame()
		{
			float dt = (!this.first) ? Timing.dtime : 0f;
			this.first = false;
			this.followCarSmooth(dt);
			this.decorator.updateFrame(this.mainCam);
		}

		public void setTarget(Car car, float radius)
		{
			Transform camTf = this.mainCam.transform;
			Transform carTf = car.cc.gob.transform;
			this.target.cc = car.cc;
			this.target.transform = carTf;
			this.target.radius = radius;
			this.watch.setView(this.watch.view1, 1, false);
			this.rotSpeed = 0f;
			// Records the angle between the camera's gaze and the car, which followCarSmooth
			// divides by. rotSpeed restarts at 0 so rotation eases in again.
			this.rotAngle = Vector3.Angle(camTf.forward, carTf.position - camTf.position);
			this.movSpeed = 0f;
		}

		public void updateTargetSpeed(Car myCar)
		{
			float dt = Timing.dtime;
			float speed = myCar.cc.motion.fore.speed;
			// A speed of exactly 0 touches neither timer.
			if (speed > 0f)
			{
				this.target.timeBack = 0f;
				this.target.timeFore += dt;
				if (this.target.timeFore > 0.8f)
				{
					// restoreView only switches when view1 differs from view2.
					this.watch.restoreView();
				}
			}
			// Reverse flipping only happens when viewAutoFlip is set.
			if (this.viewAutoFlip && speed < 0f)
			{
				this.target.timeFore = 0f;
				this.target.timeBack += dt;
				if (this.target.timeBack > 0.4f)
				{
					this.watch.lookBackView();
				}
			}
		}

		private Vector3 getRotateToPoint()
		{
			// Aims 0.6 units above the car's pivot.
			return this.target.transform.position + Vector3.up * 0.6f;
		}

		private Vector3 getMoveToPoint()
		{
			Transform carTf = this.target.transform;
			Vector3 offset = this.watch.offset;
			return carTf.position + carTf.right * offset.x + carTf.up * offset.y + carTf.forward * offset.z;
		}

		private void followCarSmooth(float dt)
		{
			Vector3 pos = this.mainCam.transform.position;
			Vector3 moveToPoint = this.getMoveToPoint();
			Vector3 rotateToPoint = this.getRotateToPoint();
			Vector3 toPoint = moveToPoint - pos;
			Vector3 normalized = toPoint.normalized;
			float magnitude = toPoint.magnitude;
			bool inside = this.watch.viewInside();
			// Moves a fraction of the gap beyond distance: gap 6, distance 0, speed 3.2 and dt
			// 0.02 give 0.384 units. If the camera is closer than distance, the factor is negative
			// and it backs away.
			pos += normalized * (magnitude - this.watch.distance) * dt * this.watch.speed;
			// The height floor is whichever is higher: 1 unit above the car or 0.5 above the
			// ground found below pos.
			float y = Mathf.Max(this.target.transform.position.y + 1f, this.getTerrainHeight(pos) + 0.5f);
			pos.y = Mathf.Max(pos.y, y);
			// Inside views snap to the move point and skip both the easing and the height floor.
			this.mainCam.transform.position = ((!inside) ? pos : moveToPoint);
			float angle = Vector3.Angle(this.mainCam.transform.forward, rotateToPoint - pos);
			// Vector3.Angle is never negative, so with a positive rotAngle this ramps rotSpeed by
			// 0.001 per frame up to 0.05, reached after 50 frames.
			if (angle / this.rotAngle >= 0f)
			{
				this.rotSpeed = Mathf.Clamp(this.rotSpeed + 0.001f, 0f, 0.05f);
			}
			Quaternion look = Quaternion.LookRotation(rotateToPoint - pos);
			if (!inside)
			{
				this.mainCam.transform.rotation = Quaternion.Slerp(this.mainCam.transform.rotation, look, this.rotSpeed);
			}
			else
			{
				// Inside, the camera takes the car's rotation and is then yawed for the rear, left
				// and right views.
				this.mainCam.transform.rotation = this.target.transform.rotation;
				if (this.watch.view1.index == CamView.InBack)
				{
					this.mainCam.transform.Rotate(0f, 180f, 0f);
				}
				if (this.watch.view1.index == CamView.InLeft)
				{
					this.mainCam.transform.Rotate(0f, 270f, 0f);
				}
				if (this.watch.view1.index == CamView.InRight)
				{
					this.mainCam.transform.Rotate(0f, 90f, 0f);
				}
			}
			// Keeps the sky camera turned the same way as the main camera.
			this.skyCam.transform.localRotation = this.mainCam.transform.localRotation;
			this.moveToSpeed = this.movSpeed;
			this.rotateToSpeed = this.rotSpeed;
		}

		private float getTerrainHeight(Vector3 pos)
		{
			Ray ray = new Ray(pos, Vector3.down);
			RaycastHit hit;
			// Casts 4 units down against structure layers; with no hit it returns 0, so only the
			// car-height floor applies.
			if (Physics.Raycast(ray, out hit, 4f, LayerMasks.anyStructure))
			{
				return hit.point.y;
			}
			return 0f;
		}
	}
}
