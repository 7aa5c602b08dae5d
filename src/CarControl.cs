/*
 * Drives one car through a fixed sequence of calls. start(index) runs once, and give supplies the
 * road mapper and banner texts. Each frame, updateStates refreshes ground and bumper contacts,
 * shadows, driving quality, lights, fuel and health. feedActions then rebuilds the action flags
 * from keys, the steering device and auto-cruise, and executeActions turns those flags into
 * forward and turn speeds with damping. Finally moveGameObject applies the speeds to the transform
 * and animates the wheels. CarGoal picks one of three roads ahead and places an arrow; the
 * sideways drift toward that arrow steers auto-cruise and feeds CarDriving's quality rating.
 */
using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// index, assigned in start, is inherited from ObjectControl.
	/// </summary>
	public class CarControl : ObjectControl
	{
		public CarStats			stats     = new CarStats();
		public CarMotion		motion    = new CarMotion();
		public CarDevices		devs      = new CarDevices();
		public CarPoints		points    = new CarPoints();
		public CarContacts		contacts  = new CarContacts();
		public CarWheels		wheels    = new CarWheels();
		public CarActions		actions   = new CarActions();
		public CarGoal			goal      = new CarGoal();
		public CarDriving		driving   = new CarDriving();
		public CarBanner		banner    = new CarBanner();
		public CarTank			tank      = new CarTank();
		public CarHealth		health    = new CarHealth();

		public GameObject		gob;
		public CarType			type;
		/// <summary>
		/// While true the car accepts key and steering input, refuels whenever the tank is
		/// connected, and refreshes its cached stats each frame.
		/// </summary>
		public bool				taken;
		public int				gismoID;

		public string			screenName;
		public Color[]			screenColors;
		public string[]			about;
		public StoreControl		store;
		public CarShadows		shadows;

		private RoadMapper		mapper;			// this is used by autoCruise

		/// <summary>
		/// getAutoEngine reads the engine from whichever of these matches type.
		/// </summary>
		[HideInInspector]
		public MiniControl		mc;
		[HideInInspector]
		public VanControl		vc;
		[HideInInspector]
		public BusControl		bc;

		/// <summary>
		/// Records the last change made by setCenterOfMass, with before and after values as text
		/// for inspection.
		/// </summary>
		public CarWindows		window    = new CarWindows();
		public CarCoMass		cmass     = new CarCoMass();

		void Awake()
		{
			// start and every per-frame method read gob, so it must be set before start is called.
			gob = gameObject;
		}

		/// <summary>
		/// Must run before the per-frame methods. store must already be assigned, and tank.init
		/// reads the stats fuel values before stats.init runs at the end.
		/// </summary>
		public void start(int index)
		{
			this.index = index;
			taken = false;

			banner.initialize(this);

			// get previous position
			points.prev = gob.transform.position;

			// initialize effects
			devs.lights.reset(gob);
			devs.sound.reset(1.0f, 12f);
			devs.smoke.reset(0.0f, 12f);
			devs.engine.reset();
			devs.brakes.reset();
			tank.init(this, stats.fuelNow, stats.fuelCapacity, stats.fuelConsumption);
			health.init(this, 1.0f, 1.0f);

			// stats
			stats.init();
			goal.init(gob);
			store.update();
		}

		/// <summary>
		/// This is for My Gui..
		/// </summary>
		public float getValue(string name)
		{
			// The name is matched by prefix, then by suffix; any other name or suffix returns 0.
			if (name.StartsWith("load"))
			{
				if (name.EndsWith("Now"))
				{
					return Mathf.Round(store.totalWeight());
				}
				if (name.EndsWith("Max"))
				{
					return Mathf.Round(store.payload);
				}
			}
			if (name.StartsWith("range"))
			{
				// Fuel level is a fraction of capacity: capacity 60 at level 0.5 gives 30, so with
				// consumption 0.2 "rangeNow" returns 150 and "rangeMax" returns 300.
				float fuelStock = tank.fuel.capacity * tank.fuel.level;
				float fuelCapac = tank.fuel.capacity;
				float consumption = stats.fuelConsumption;
				if (name.EndsWith("Now"))
				{
					return Mathf.Round(fuelStock / consumption);
				}
				if (name.EndsWith("Max"))
				{
					return Mathf.Round(fuelCapac / consumption);
				}
			}
			// These are percentages written by updateStats, so they only change while the car is
			// taken.
			if (name.StartsWith("health"))
			{
				if (name.EndsWith("Gear"))
				{
					return Mathf.Round(stats.healthGear);
				}
				if (name.EndsWith("Body"))
				{
					return Mathf.Round(stats.healthBody);
				}
			}
			return 0f;
		}

		/// <summary>
		/// Scales the Rigidbody's current center of mass per axis, then adds the shift. Old (0,
		/// 0.5, 1) with scale (1, 0.5, 1) and shift (0, -0.1, 0) gives (0, 0.15, 1). Each call
		/// starts from the value left by the previous one.
		/// </summary>
		public void setCenterOfMass(CarCoMass cm)
		{
			Rigidbody rb = gob.GetComponentInParent<Rigidbody>();
			Vector3 oldCoM = rb.centerOfMass;
			Vector3 scaledCoM = new Vector3(oldCoM.x * cm.scale.x, oldCoM.y * cm.scale.y, oldCoM.z * cm.scale.z);
			Vector3 shiftedCoM = new Vector3(scaledCoM.x + cm.shift.x, scaledCoM.y + cm.shift.y, scaledCoM.z + cm.shift.z);
			rb.centerOfMass = shiftedCoM;
			cmass.shift = cm.shift;
			cmass.scale = cm.scale;
			cmass.myOld = oldCoM.ToString("0.000");
			cmass.myNew = shiftedCoM.ToString("0.000");
		}

		/// <summary>
		/// updateGoalRoads needs the mapper, and the banner needs threels before updateText.
		/// </summary>
		public void give(RoadMapper mapper, ThreeLiners threels)
		{
			this.mapper = mapper;
			banner.handout(threels);
		}

		/// <summary>
		/// qualify runs before consider so that the calmSince counter it advances is current when
		/// consider picks a new direction.
		/// </summary>
		public void updateStates()
		{
			// update States
			updateContacts();
			shadows.updateStates();

			driving.qualify(goal);
			driving.consider(this);
			updateLights();
			updateTank();
			updateHealth();
			updateStats();
		}

		/// <summary>
		/// Casts four short rays and stores 1 for a hit and 0 for a miss; executeActions and
		/// dampFore read the results.
		/// </summary>
		private void updateContacts()
		{
			bool contact;
			Transform t = gob.transform;
			Ray ray;

			ray = new Ray(t.position + t.up * 0.1f + t.forward * points.wheel.x, -t.up);			// offset by radius of Wheel
			// The ray starts 0.1 above the pivot and spans 0.3, so ground counts within 0.2 below
			// the pivot at that forward offset.
			contact = Physics.Raycast(ray, 0.3f, LayerMasks.anyStructure);
			contacts.wheel.x = contact ? 1f : 0f;

			ray = new Ray(t.position + t.up * 0.1f + t.forward * points.wheel.y, -t.up);			// offset by radius of Wheel
			contact = Physics.Raycast(ray, 0.3f, LayerMasks.anyStructure);
			contacts.wheel.y = contact ? 1f : 0f;

			ray = new Ray(t.position + t.up * 0.35f + t.forward * points.bumper.x * 0.5f, t.forward);	// offset by radius of Bumper
			// With bumper.x = 2, the ray starts 1 ahead and spans 1.16, reaching 2.16 ahead of the
			// pivot.
			contact = Physics.Raycast(ray, points.bumper.x * 0.5f + 0.16f, LayerMasks.anyStructure);
			contacts.bumper.x = contact ? 1f : 0f;

			ray = new Ray(t.position + t.up * 0.35f + t.forward * points.bumper.y * 0.5f, -t.forward);	// offset by radius of Bumper
			// With bumper.y = -2, the ray starts 1 behind and spans 1.10, reaching 2.10 behind the
			// pivot.
			contact = Physics.Raycast(ray, -points.bumper.y * 0.5f + 0.10f, LayerMasks.anyStructure);
			contacts.bumper.y = contact ? 1f : 0f;
		}

		/// <summary>
		/// Writes the light's enabled flag only when it differs from the requested state.
		/// </summary>
		private void updateLights()
		{
			if (devs.lights.headLightOn != devs.lights.headLight.enabled)
			{
				devs.lights.headLight.enabled = devs.lights.headLightOn;
			}
		}

		/// <summary>
		/// While taken, fuel is marked dirty every frame so updateStats recomputes fuelNow from the
		/// tank.
		/// </summary>
		private void updateTank()
		{
			if (taken)
			{
				if (tank.connected)
				{
					tank.fillUp = true;
				}
				stats.fuelDirty = true;
			}
			tank.updateFrame();
		}

		private void updateHealth()
		{
			health.updateFrame();
		}

		/// <summary>
		/// Each cached value is recomputed only when its dirty flag is set; applyDamage sets the
		/// health flag.
		/// </summary>
		private void updateStats()
		{
			if (taken)
			{
				CarStats st = stats;
				if (st.fuelDirty)
				{
					st.fuelDirty = false;
					// Rounded to two decimals: 60 × 0.4567 = 27.402 becomes 27.4.
					st.fuelNow = Mathf.Round(tank.fuel.capacity * tank.fuel.level * 100f) / 100f;
				}
				if (st.cargoDirty)
				{
					st.cargoDirty = false;
					st.cargoLoaded = store.ibrowse.count;
				}
				if (st.healthDirty)
				{
					st.healthDirty = false;
					// A gear value of 0.873 becomes 87.
					st.healthGear = Mathf.Round(health.gear.value * 100f);
					st.healthBody = Mathf.Round(health.body.value * 100f);
				}
			}
		}

		public void applyDamage(DamageComponent gear, DamageComponent body)
		{
			// Body damage weighs three times gear damage: volumes of 10 reduce gear by 0.25 and
			// body by 0.75.
			health.reduceBy(gear.volume * 0.025f, body.volume * 0.075f);
			stats.healthDirty = true;
		}

		/// <summary>
		/// Feed Actions
		/// </summary>
		public void feedActions(CarActions ca, CarSteering cs, Camera mainCam, Camera guiCam)
		{
			// clear
			actions.clear();
			// Target speed and pedals are reset every call, so nothing set by the previous frame
			// persists.
			clearMotions(cs);
			goal.updateDrift();

			// feed
			if (taken)
			{
				// Flags are ORed in, so keys and steering devices can each set the same action.
				feedKeyInputActions(ca);

				// Each device adds its own actions, then combineSpeeds copies any speed it aimed
				// for into motion.fore.
				if (cs.device == SteerDevice.Sliders)
				{
					cs.slides.updateState(this, ca);
					cs.slides.addActions(this);
					combineSpeeds(cs);
				}

				if (cs.device == SteerDevice.Wheel)
				{
					cs.wheel.updatePosition(this, ca);
					cs.wheel.addActions(this);
					combineSpeeds(cs);
				}
			}

			// Auto-cruise runs whether or not the car is taken, adding to any player input.
			if (devs.autoCruise)
			{
				feedAutoCruiseActions();
			}
		}

		/// <summary>
		/// PositiveInfinity marks "no target speed"; addTouchForeSpeed skips the car while it stays
		/// infinite.
		/// </summary>
		private void clearMotions(CarSteering cs)
		{
			// agilities
			motion.fore.speedAim = Single.PositiveInfinity;
			motion.fore.agile = false;
			motion.turn.agile = false;
			cs.wheel.speedSet = false;
			cs.slides.ss1.speedSet = false;
			cs.slides.ss2.speedSet = false;
			// state
			devs.engine.pedal = 0f;
			devs.brakes.pedal = 0f;
		}

		/// <summary>
		/// Only the down flags are copied; hold and up are ignored here.
		/// </summary>
		private void feedKeyInputActions(CarActions ca)
		{
			actions.arrowU.down |= ca.arrowU.down;
			actions.arrowD.down |= ca.arrowD.down;
			actions.arrowL.down |= ca.arrowL.down;
			actions.arrowR.down |= ca.arrowR.down;
			actions.keyA.down  |= ca.keyA.down;
			actions.keyL.down  |= ca.keyL.down;
			actions.keyR.down  |= ca.keyR.down;
			actions.keyE.down  |= ca.keyE.down;
		}

		/// <summary>
		/// Does nothing until a goal road exists.
		/// </summary>
		private void feedAutoCruiseActions()
		{
			bool moveFore = true;

			if (goal.roads.now == null)
			{
				return;
			}

			float driftNow = goal.drift.now;
			float driftAbs = Mathf.Abs(goal.drift.now);
			// Throttle is applied only while the arrow lies within |drift| < 0.6, meaning not too
			// far to the side.
			if (driftAbs < 0.6f)
			{
				actions.arrowU.down |= moveFore;
			}
			if (driftAbs > 0f)
			{
				// Drift 0.25 with turn limit.y 90 adds 36 to turnAuto, which moveGameObject
				// applies in degrees per second.
				actions.turnAuto += driftNow * motion.turn.limit.y * 1.6f;
			}
		}

		/// <summary>
		/// When several devices set a speed, the later ones win: ss2 over ss1 over the wheel. agile
		/// makes damp skip its decay this frame.
		/// </summary>
		public void combineSpeeds(CarSteering cs)
		{
			bool agile = true;
			bool speedSetW = cs.wheel.speedSet;
			bool speedSet1 = cs.slides.ss1.speedSet;
			bool speedSet2 = cs.slides.ss2.speedSet;

			if (speedSetW)
			{
				motion.fore.speedAim = cs.wheel.speedAim;
				motion.fore.agile |= agile;
			}
			if (speedSet1)
			{
				motion.fore.speedAim = cs.slides.ss1.speedAim;
				motion.fore.agile |= agile;
			}
			if (speedSet2)
			{
				motion.fore.speedAim = cs.slides.ss2.speedAim;
				motion.fore.agile |= agile;
			}
		}

		/// <summary>
		/// Executes the Actions
		/// </summary>
		public void executeActions()
		{
			// wheelsOnGround
			bool wheelsOnGround = (contacts.wheel.x + contacts.wheel.y) > 0;

			// Steering works while airborne, but throttle and brake need at least one wheel
			// contact.
			if (devs.engine.isOn)
			{
				// accelerate or decelerate
				if (wheelsOnGround)
				{
					if (actions.arrowU.down)
					{
						// The target lies 1% past the limit so accelerate keeps pushing near it:
						// at speed = limit the remaining fraction is still 0.01/1.01. damp then
						// clamps speed to the limit.
						motion.fore.accelerate(motion.fore.limit.y * 1.01f, 0.04f);		// accelerate forward
						devs.engine.pedal = 1f;
					}
					if (actions.arrowD.down)
					{
						// Also sets the brake pedal, which lights the brake lights in
						// updateLightsMaterial.
						motion.fore.accelerate(motion.fore.limit.x * 1.01f, 0.05f);		// accelerate backward
						devs.brakes.pedal = 1f;
					}
				}

				// turn
				if (actions.arrowL.down)
				{
					motion.turn.accelerate(motion.turn.limit.x * 1.05f, 0.07f);			// accelerate left
				}
				if (actions.arrowR.down)
				{
					motion.turn.accelerate(motion.turn.limit.y * 1.05f, 0.07f);			// accelerate right
				}
			}

			// keyA = Autodrive
			if (actions.keyA.down)
			{
				// Toggles once for each frame the key's down flag is set, and shows the new state
				// for 1.5 seconds.
				bool autoCruise = !devs.autoCruise;
				devs.autoCruise = autoCruise;
				if (autoCruise)
				{
					Sounds.play(Sound.BfxGongAShort01, 0.7f, 1f, 3f);
				}
				if (!autoCruise)
				{
					Sounds.play(Sound.SwLightOff11);
				}
				GuiMessager.setText(GTextArea.Header, 1.5f, "AutoDrive " + (autoCruise ? "On" : "Off"));
			}

			// keyL = Lights
			if (actions.keyL.down)
			{
				bool headLight = !(devs.lights.headLightOn);
				devs.lights.headLightOn = headLight;
				if (headLight)
				{
					Sounds.play(Sound.SwLightOn12);
				}
				if (!headLight)
				{
					Sounds.play(Sound.SwLightOff12);
				}
				GuiMessager.setText(GTextArea.Header, 1.5f, "HeadLights Switched " + (headLight ? "On" : "Off"));
			}

			// keyR = Rescue
			if (actions.keyR.down)
			{
				rescueMe();
			}

			// Touch speed runs after the key acceleration and before damping; dampFore comes last
			// so bumper contact cuts the final speed.
			addTouchForeSpeed();
			updateLightsMaterial();

			// damping
			motion.fore.damp(1.00f, 0.25f, 0.02f, 0.05f, 0.010f);
			motion.turn.damp(1.00f, 0.40f, 0.06f, 0.05f, 0.030f);
			motion.dampFore(contacts);
		}

		private void updateLightsMaterial()
		{
			bool hon = devs.lights.headLightOn;
			// Brake lights glow only at exactly 1, set by the down arrow or by a negative speed
			// aim.
			bool bon = devs.brakes.pedal == 1f;

			foreach (CarDeviceLight hl in devs.lights.headLights)
			{
				updateLightMaterial(hl, hon);
			}
			foreach (CarDeviceLight bl in devs.lights.brakeLights)
			{
				updateLightMaterial(bl, bon);
			}
		}

		/// <summary>
		/// Each renderer's material is assigned only when it differs from the wanted one.
		/// </summary>
		private void updateLightMaterial(CarDeviceLight l, bool lon)
		{
			if ((lon) && (l.renderLeft.material != l.materialOn))
			{
				l.renderLeft.material = l.materialOn;
			}
			if ((!lon) && (l.renderLeft.material != l.materialOff))
			{
				l.renderLeft.material = l.materialOff;
			}
			if ((lon) && (l.renderRight.material != l.materialOn))
			{
				l.renderRight.material = l.materialOn;
			}
			if ((!lon) && (l.renderRight.material != l.materialOff))
			{
				l.renderRight.material = l.materialOff;
			}
		}

		private void addTouchForeSpeed()
		{
			// if engine is off or steering device is off, speed will not change
			// note: afterrunning rotors(turning wheels) should still add their dt-dependent speed to the result speed
			if (!devs.engine.isOn)
			{
				return;
			}
			// The step is 0.06 per frame at 60 fps, or 0.15 when reversing. Unity's Mathf.Sign(0)
			// is 1, so moving from standstill toward a negative aim also uses 0.15.
			if (motion.fore.speedAim != Single.PositiveInfinity)
			{
				float fpsSpeed = Timing.dtime * 60;
				bool signsDiffer = Mathf.Sign(motion.fore.speed) != Mathf.Sign(motion.fore.speedAim);
				float delta = signsDiffer ? 0.15f : 0.06f;
				motion.fore.speed = Mathf.MoveTowards(motion.fore.speed, motion.fore.speedAim, (delta * fpsSpeed));
				if (motion.fore.speedAim < 0)
				{
					devs.brakes.pedal = 1;
				}
			}
		}

		/// <summary>
		/// Moves the Car around.
		/// Should be called in FixedUpdate() for Physics
		/// </summary>
		public void moveGameObject()
		{
			// move carGob
			gob.transform.position += gob.transform.forward * motion.fore.speed * Timing.dtime;
			// Yaw adds the player turn speed and the auto-cruise correction, both in degrees per
			// second.
			gob.transform.Rotate(0f, (motion.turn.speed + actions.turnAuto) * Timing.dtime, 0f);
			// animate wheels
			animateWheels();

			// store previous carGob position
			points.prev = gob.transform.position;
		}

		/// <summary>
		/// Must run after the move and before points.prev is overwritten, because spin is measured
		/// from prev.
		/// </summary>
		public void animateWheels()
		{
			Vector3 delta = (gob.transform.position - points.prev);					// movement since last time
			Vector3 xmove = Vector3.Project(delta, gob.transform.forward);				// separating x-movement from diagonal move

			// Moving 0.1 forward spins the wheels 24 degrees; moving backward spins them the other
			// way.
			float spin = Vector3.Dot(xmove, gob.transform.forward) * 2.4f * 100.0f;		// calculating amount of spin
			// Full right turn speed steers the wheels 30 degrees, and half of it steers them 15.
			float ahead = (motion.turn.speed / motion.turn.limit.y) * (90f / 3.0f);		// calculating amount of turn

			for (int i = 0; i < wheels.roll.Length; i++)
			{
				wheels.roll[i].transform.Rotate(0f, spin, 0f);							// applying spin
			}
			for (int i = 0; i < wheels.turn.Length; i++)
			{
				Vector3 angles = wheels.turn[i].transform.localEulerAngles;
				angles.y = ahead;														// changing only y-axis
				wheels.turn[i].transform.localEulerAngles = angles;						// applying turn
			}
		}

		public void updateSoundSmoke(Camera mainCam)
		{
			CarDeviceEffect sound = devs.sound;
			CarDeviceEffect smoke = devs.smoke;
			float camDist = Vector3.Distance(gob.transform.position, mainCam.transform.position);
			// The sound is full within range.x and fades over range.y beyond it: with range (1,
			// 12), a distance of 7 gives level 0.5, and 13 or more gives 0.
			float fadeOut = Mathf.Clamp(camDist - sound.range.x, 0, sound.range.y) / sound.range.y;
			sound.level = 1f - fadeOut;
			smoke.isOn = camDist < smoke.range.y;
			// +1 when the level rises above zero while off, -1 when it drops to zero while on, 0
			// otherwise, so engine sounds are switched only on a change.
			int deviceTransition = ((sound.level > 0f) & !sound.isOn ? +1 : 0) + ((sound.level <= 0f) & sound.isOn ? -1 : 0);
			if (deviceTransition != 0)
			{
				sound.isOn = deviceTransition > 0;
				getAutoEngine().setSounds(sound.isOn);
			}
		}

		private CarEngine getAutoEngine()
		{
			// Any other type, including Truck, returns null.
			if (type == CarType.Mini) { return mc.engine; }
			if (type == CarType.Van) { return vc.engine; }
			if (type == CarType.Bus) { return bc.engine; }
			return null;
		}

		/// <summary>
		/// Needs the mapper from give.
		/// </summary>
		public void updateGoalRoads()
		{
			goal.findRoadsAhead(mapper);
			goal.updateRoads(driving.direction);
		}

		private void rescueMe()
		{
			RaycastHit hit;
			Transform t = gob.transform;
			// Casts from height 500 down 1000, past the cars (the own one is right below), so any
			// structure hit between 500 and -500 counts. LookAt runs before the move so it levels
			// the heading around the old position.
			Ray ray = new Ray(new Vector3(t.position.x, 500, t.position.z), Vector3.down);
			bool gotHit = Physics.Raycast(ray, out hit, 1000f, LayerMasks.anyStructureNotCar);
			// On a miss the car stays where it is.
			if (gotHit)
			{
				Vector3 fore = new Vector3(t.forward.x, 0f, t.forward.z);
				Vector3 foreUnit = fore.normalized;
				gob.transform.LookAt(t.position + foreUnit);
				gob.transform.position = hit.point;
			}
		}
	}
	#region GOAL PLACEHOLDERS

	/// <summary>
	/// Holds the car's current target road and the arrow placed on it.
	/// </summary>
	[Serializable]
	public class CarGoal
	{
		private GameObject		goCar;

		public GameObject		arrow;
		public RoadQuad 		roads	= new RoadQuad();
		public CarGoalDrift		drift	= new CarGoalDrift();

		[HideInInspector]
		public bool				update	= true;

		public void init(GameObject goCar)
		{
			// store car gameObject
			this.goCar = goCar;
		}

		/// <summary>
		/// Needs a scene object named CarGoals and at least two MeshRenderers under the prefab; the
		/// first two are tinted.
		/// </summary>
		public void arrowCreate(GameObject arrowPrefab, Color color)
		{
			// create arrow
			arrow = UnityEngine.Object.Instantiate(arrowPrefab) as GameObject;
			arrow.name = goCar.name + "Goal";
			GameObject carGoals = GameObject.Find("CarGoals");
			arrow.transform.parent = carGoals.transform;
			MeshRenderer[] renders = arrow.GetComponentsInChildren<MeshRenderer>();
			renders[0].material.color = color;
			renders[1].material.color = color;
		}
		public void arrowShow(bool s)
		{
			arrow.SetActive(s);
		}

		/// <summary>
		/// The dot product of the car's right axis and the unit direction to the arrow is +1 when
		/// the arrow is straight right, -1 when straight left and 0 when dead ahead or behind.
		/// qualify averages the sums every half second.
		/// </summary>
		public void updateDrift()
		{
			if (roads.now == null)
			{
				return;
			}

			Vector3 diff = arrow.transform.position - goCar.transform.position;
			float drift = Vector3.Dot(goCar.transform.right, diff.normalized);
			this.drift.now = drift;
			this.drift.sum += drift;
			this.drift.count++;
		}

		/// <summary>
		/// Probes a point 5 ahead, plus points 1.25 to each side, and keeps the nearest road in
		/// that map quad for each probe. No quad leaves roads unchanged, and roads 1000 or farther
		/// are never chosen.
		/// </summary>
		public void findRoadsAhead(RoadMapper mapper)
		{
			Transform car = goCar.transform;
			Vector3 ahead = car.position + car.forward * 5f;

			MapperQuad mq = mapper.findQuadAt(ahead);

			if (mq != null)
			{
				Vector3 left  = ahead - car.right * 1.25f;
				Vector3 middle = ahead;
				Vector3 right = ahead + car.right * 1.25f;
				Vector3 dists = Vector3.zero;
				Vector3 nearest = new Vector3(1000f, 1000f, 1000f);

				roads.left = null;
				roads.right = null;

				for (int i = 0; i < mq.roads.Count; i++)
				{
					GameObject road = mq.roads[i];
					dists.x = Vector3.Distance(left, road.transform.position);
					dists.y = Vector3.Distance(middle, road.transform.position);
					dists.z = Vector3.Distance(right, road.transform.position);

					if (dists.x < nearest.x) { nearest.x = dists.x;  roads.left = road; }
					if (dists.y < nearest.y) { nearest.y = dists.y;  roads.middle = road; }
					if (dists.z < nearest.z) { nearest.z = dists.z;  roads.right = road; }
				}
			}
		}

		/// <summary>
		/// Switches to the road on the favored side if one was found. The arrow moves only when the
		/// road changes or update is set, which starts true and is cleared after the first
		/// placement.
		/// </summary>
		public void updateRoads(CarDirection direction)
		{
			GameObject now = roads.now;
			if ((roads.left != null) & (direction.favored == CarDirections.Left))	{ now = roads.left; }
			if ((roads.middle != null) & (direction.favored == CarDirections.Ahead))	{ now = roads.middle; }
			if ((roads.right != null) & (direction.favored == CarDirections.Right))	{ now = roads.right; }

			if ((now != null) && ((now != roads.now) | update))
			{
				float dotwrt = Vector3.Dot(goCar.transform.forward, now.transform.forward);
				// Sign(0) is 1. A road pointing against the car flips the offset side and the
				// arrow rotation, so the arrow sits right of center relative to the car's travel.
				float axisContraposition = Mathf.Sign(dotwrt);

				arrow.transform.position = now.transform.position + now.transform.right * 0.450f * axisContraposition + Vector3.up * 0.10f;
				arrow.transform.rotation = now.transform.rotation;
				if (axisContraposition < 0)
				{ arrow.transform.Rotate(0f,180f,0f); }

				update = false;
				roads.now = now;
			}
		}
	}

	/// <summary>
	/// time marks the last averaging, avg0 and avg1 hold the previous and latest half-second
	/// averages, and sum and count collect the samples in between.
	/// </summary>
	[Serializable]
	public class CarGoalDrift
	{
		public float		time;
		public float		now;
		public float		sum;
		public float		count;
		public float		avg0;
		public float		avg1;
	}
	#endregion

	/// <summary>
	/// Each entry is 1 for contact and 0 for none, in the same x/y order as CarPoints.
	/// </summary>
	[Serializable]
	public class CarContacts
	{
		public Vector2 wheel;
		public Vector2 bumper;
	}

	[Serializable]
	public class CarCoMass
	{
		public Vector3 shift;
		public Vector3 scale;
		public string myOld;
		public string myNew;
	}

	[Serializable]
	public class CarWheels
	{
		public GameObject[]		turn;
		public GameObject[]		roll;
	}

	/// <summary>
	/// limit.x is the lower bound (reverse or left turn), limit.y the upper; damp clamps speed
	/// between them.
	/// </summary>
	[Serializable]
	public class CarMotionAxis
	{
		public float	speed;
		public Vector2	limit;
		public bool		agile;
		public float	speedAim;
		
		/// <summary>
		/// agile (set by accelerate or a device speed) multiplies by f0. Otherwise, above p1 of the
		/// maximum the speed decays proportionally, above p2 it falls linearly, and below p2 it
		/// stops.
		/// </summary>
		public void damp(float f0, float p1, float f1, float p2, float f2)
		{
			float dtime = Timing.dtime * 60f;
			float mspeed = Mathf.Abs(speed);
			float mbrake = limit.x;
			float mspeedfw = limit.y;
			if (agile)									// damping only non-pedal cases
			{
				speed *= f0;
			}
			else if (mspeed > mspeedfw * p1)
			{
				speed *= (1f - f1 * dtime);
			}
			else if (mspeed > mspeedfw * p2)
			{
				speed -= Mathf.Sign(speed) * mspeedfw * f2 * dtime; 
			}
			else
			{
				speed = 0f;
			}
			speed = Mathf.Clamp(speed, mbrake, mspeedfw);
		}

		public void accelerate(float spmax, float delta)
		{
			bool agility = true;
			float dtime = delta * Timing.dtime * 60f;
			bool signs = (Mathf.Sign(speed) != Mathf.Sign(spmax));
			// Same-sign fractions are capped at 0.4: spmax 20.2, speed 0, delta 0.04 at 60 fps
			// adds 20.2 × 0.04 × 0.4 ≈ 0.32. Opposite signs are uncapped: speed 5 toward -10 gives
			// 1.5.
			float freen = (spmax - speed) / spmax;
			float effic = (signs) ? freen : Mathf.Clamp(freen,0f,0.4f);		// making softer different signs
			float rspmx = spmax * dtime * effic;		// spmax is always in direction +/- y-axis
			speed += rspmx;
			agile |= agility;
		}


	}

	[Serializable]
	public class CarMotion
	{
		public CarMotionAxis	fore;
		public CarMotionAxis	turn;

		/// <summary>
		/// Cuts speed by 25% per call only while moving toward the touching bumper; moving away is
		/// unaffected.
		/// </summary>
		public void dampFore(CarContacts contacts)
		{
			// bumper limiting
			if ((contacts.bumper.x > 0f) & (fore.speed > 0f)) { fore.speed *= 0.75f; }
			if ((contacts.bumper.y > 0f) & (fore.speed < 0f)) { fore.speed *= 0.75f; }
		}
	}

	/// <summary>
	/// wheel and bumper are offsets along the car's forward axis used by updateContacts; prev holds
	/// the position after the last move.
	/// </summary>
	[Serializable]
	public class CarPoints
	{
		[HideInInspector]
		public Vector3 prev = Vector3.zero;
		public Vector2 wheel;
		public Vector2 bumper;
		public Vector3 lookFore1;
		public Vector3 lookFore2;
		public Vector3 lookBack;
		public Vector3 lookLeft;
		public Vector3 lookRight;
	}

	[Serializable]
	public class CarDriving
	{
		public CarDriveQuality	quality;
		public float			calmSince;
		public Vector2 			curving;
		public CarDirection		direction;

		/// <summary>
		/// Runs every half second or more. A change of 0.07 between averages gives curving.y 70, so
		/// Curvy, and resets calmSince because it exceeds 60. A drift above 0.15 (arrow to the
		/// right) overrides the rating with Turning.
		/// </summary>
		public void qualify(CarGoal goal)
		{
			float timectime = Timing.ctime;
			float timedelta = timectime - goal.drift.time;
			if (timedelta >= 0.500f)
			{
				goal.drift.time = timectime;
				goal.drift.avg0 = goal.drift.avg1;
				// With no samples the new average is 0.
				goal.drift.avg1 = (goal.drift.count < 1f) ? 0f : goal.drift.sum / goal.drift.count;
				goal.drift.sum = 0f;
				goal.drift.count = 0f;

				curving.x = Mathf.Round(goal.drift.avg1 * 1000f);
				curving.y = Mathf.Round((goal.drift.avg1 - goal.drift.avg0) * 1000f);
				float absCurv = Mathf.Abs(curving.y);

				if (absCurv > 100f)
				{
					quality = CarDriveQuality.Wildly;
				}
				if (absCurv <= 100f)
				{
					quality = CarDriveQuality.Curvy;
				}
				if (absCurv <= 030f)
				{
					quality = CarDriveQuality.Calm;
				}
				
				if (goal.drift.now > 0.15f)
				{
					quality = CarDriveQuality.Turning;
				}


				// Grows 0.5 per window, so reaching 4 needs eight windows without a change above
				// 60.
				calmSince += 0.5f;
				if (absCurv > 60f) { calmSince = 0; }

				if (direction.favored == CarDirections.Left)
				{
					direction.favoredText = "<<  Turn Left";
				}
				if (direction.favored == CarDirections.Ahead)
				{
					direction.favoredText = "||  Straight Ahead";
				}
				if (direction.favored == CarDirections.Right)
				{
					direction.favoredText = ">>  Turn Right";
				}
			}
		}

		/// <summary>
		/// Only under auto-cruise and when canChange permits; Never blocks every change.
		/// </summary>
		public void consider(CarControl cc)
		{
			if (cc.devs.autoCruise)
			{
				bool changeOkay = (direction.canChange == CarCanChange.Always) | ((direction.canChange == CarCanChange.IfNotTaken) & !cc.taken);
				if (changeOkay & (calmSince >= 4f))
				{
					calmSince = 0;
					// The upper bound is exclusive, so the result is 0 to 3, and Ahead gets two of
					// the four outcomes.
					int randomAxis = UnityEngine.Random.Range(0, 4);

					if (randomAxis == 0)
					{
						direction.favored = CarDirections.Left;
					}
					if (randomAxis == 1)
					{
						direction.favored = CarDirections.Ahead;
					}
					if (randomAxis == 2)
					{
						direction.favored = CarDirections.Ahead;
					}
					if (randomAxis == 3)
					{
						direction.favored = CarDirections.Right;
					}

				}

			}

		}
	}

	[Serializable]
	public class CarDirection
	{
		public CarCanChange		canChange;
		public CarDirections	favored;
		public string			favoredText;
	}

	[Serializable]
	public class CarShadows
	{
		private GameObject	gob;

		public CarShadow	s1		= new CarShadow();
		public CarShadow	s2		= new CarShadow();

		/// <summary>
		/// Must run before updateSprites and updateStates because it sets the car object they read.
		/// </summary>
		public void initSprites(GameObject gob, bool useShadow)
		{
			this.gob = gob;
			s1.initSprite(gob.transform.FindChild("Shadow/S1").gameObject, useShadow);
			s2.initSprite(gob.transform.FindChild("Shadow/S2").gameObject, useShadow);
		}

		public void updateSprites()
		{
			s1.updateSprite(gob);
			s2.updateSprite(gob);
		}

		public void updateStates()
		{
			s1.updateState(gob.transform);
			s2.updateState(gob.transform);
		}
	}

	[Serializable]
	public class CarShadow
	{
		public GameObject			gob;
		public SpriteRenderer		render;
		public bool					enabled;
		public Vector3				pos;		// localPosition
		public bool					grndHit;
		public Vector3				grndPoint;
		public Vector3				grndNormal;

		/// <summary>
		/// A null object leaves render null, and updateSprite then logs an error and returns.
		/// </summary>
		public void initSprite(GameObject gobject, bool use)
		{
			gob = gobject;
			if (gob != null)
			{
				render = gob.GetComponent<SpriteRenderer>();
				render.enabled = use;
				enabled = use;
			}
		}

		public void updateSprite(GameObject carGob)
		{
			if (render == null)
			{
				Debug.LogError("AutoShadow.updateSprite() render was NULL !");
				return;
			}

			// Shown only when enabled and the last ground ray hit; the sprite is lifted 0.01 along
			// the normal to sit just above the ground.
			render.enabled = enabled & grndHit;

			if (render.enabled)
			{
				gob.transform.position = grndPoint + grndNormal * 0.010f;
				gob.transform.rotation = Quaternion.LookRotation(grndNormal, carGob.transform.forward);
			}
		}

		public void updateState(Transform t)
		{
			RaycastHit grndRayInfo;
			Ray ray = new Ray(t.position + Vector3.up * 0.10f + t.forward * pos.z, Vector3.down);			// offset by radius of Wheel
			// Only pos.z is used; ground counts within 3.9 below the pivot, and cars are excluded
			// by the mask.
			grndHit = Physics.Raycast(ray, out grndRayInfo, 4f, LayerMasks.anyStructureNotCar);
			if (grndHit)
			{
				grndPoint = grndRayInfo.point;
				grndNormal = grndRayInfo.normal;
			}
		}
	}

	[Serializable]
	public class CarBanner
	{
		[HideInInspector]
		public CarControl	ac;
		[HideInInspector]
		public ThreeLiners	threels;

		[HideInInspector]
		public CarBannerRow	r1 = new CarBannerRow();
		[HideInInspector]
		public CarBannerRow	r2 = new CarBannerRow();
		[HideInInspector]
		public CarBannerRow	r3 = new CarBannerRow();

		public bool			valid;
		public bool			enabled;
		public bool			isAdvertising;
		public CarBannerType type;
		public float		interval;
		public float		timestamp;

		/// <summary>
		/// valid, enabled and isAdvertising must be set before this call, because customize reads
		/// them once.
		/// </summary>
		public void initialize(CarControl ac)
		{
			this.ac = ac;
			loadRows();
			customize();
		}

		public void handout(ThreeLiners threels)
		{
			this.threels = threels;
		}

		public void updateText()
		{
			if (!enabled)
			{
				return;
			}

			switch (type)
			{
				case CarBannerType.ThreeLiner:
				{
					float ctime = Timing.ctime;
					// Once configured, this pulls a new item from threels every interval, which is
					// 5 seconds.
					if ((ctime - timestamp) >= interval)
					{
						timestamp = ctime;
						ThreeLiner tl = threels.getItem(1);
						setThreeLiner(tl.row1, tl.row2, tl.row3);
					}
					break;
				}

				default:
					break;
			}
		}

		private void setThreeLiner(string t1, string t2, string t3)
		{
			r1.tmesh.text = t1;
			r2.tmesh.text = t2;
			r3.tmesh.text = t3;
		}

		#region SETUP TOOLS

		private void loadRows()
		{
			// reset Logger
			Logger.reset();
			// Logger is reset first so that failures counted before this call do not mark the
			// banner invalid.
			r1.logLoadComponents(ac.gob, "Complex/Banner/Row1");
			r2.logLoadComponents(ac.gob, "Complex/Banner/Row2");
			r3.logLoadComponents(ac.gob, "Complex/Banner/Row3");
			// check results
			if (Logger.failed)
			{
				Debug.Log("WARNING: " + ac.gob.name + " has unexpected Banner structure, failcount: " + Logger.fails);
			}
			valid = !Logger.failed;
		}

		private void customize()
		{
			if (valid & enabled & isAdvertising)
			{
				type = CarBannerType.ThreeLiner;
				interval = 5f;
				timestamp = Timing.ctime;
			}
		}

		#endregion
	}

	[Serializable]
	public class CarBannerRow
	{
		public GameObject		row;
		public MeshRenderer		render;
		public TextMesh			tmesh;

		public void logLoadComponents(GameObject carGob, string pathname)
		{
			Transform	tr	= Logger.assign<Transform>(carGob.transform.FindChild(pathname));
			// The row's components are assigned only if the path was found.
			if (Logger.ok)
			{
				row		= Logger.assign<GameObject>(tr.gameObject);
				render	= Logger.assign<MeshRenderer>(row.GetComponent<MeshRenderer>());
				tmesh	= Logger.assign<TextMesh>(row.GetComponent<TextMesh>());
			}
		}
	}

	[Serializable]
	public class CarWindows
	{
		public Renderer	left;
		public Renderer	right;
		public Renderer	front;
		public Renderer	back;
		public Renderer	normal;
		public Renderer	bright;
	}
}
