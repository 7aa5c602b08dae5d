using UnityEngine;
using System;

namespace TCar
{
	/// <summary>
	/// The bus's own parts for the bus trip: it finds the nearest bus stop as the guys do and marks
	/// it busArrived while it stands stopped there; D opens and closes the taken bus's doors; the
	/// door trigger watches the sill; people counts the riders and spaces their leaving.
	/// </summary>
	public class BusControl : MonoBehaviour
	{
		public SceneController	sc;									// for the bus stops
		public CarEngine		engine		= new CarEngine();
		public SceneRouter		router		= new SceneRouter();
		public BusDoors			doors		= new BusDoors();
		public BusPeople		people		= new BusPeople();
		public float			stopRange	= 5f;					// stands at a stop within this distance

		[HideInInspector]
		public CarControl		cc;
		[HideInInspector]
		public BusDoorTrigger	doorTrigger;

		private BusStopControl	atStop;

		public void start(CarControl cc)
		{
			this.cc = cc;
			engine.init(cc, Sound.BusMotorStart10, Sound.BusMotorStop10);
			router.init(sc, gameObject);
			doors.init(transform.Find("Door").gameObject);
			doorTrigger = GetComponentInChildren<BusDoorTrigger>();
		}

		public void update(CarActions ca)
		{
			engine.update(ca);
			if (cc.taken & ca.keyD.down)
			{
				doors.toggle();
			}
			doorTrigger.updateFrame();

			// nearest bus stop, one stop checked per frame
			router.findNextGoal(SceneGoalType.BusStop);
			router.updateFoundGoal(SceneGoalType.BusStop);
			updateArrival();
		}

		private void updateArrival()
		{
			// stopped as the crowd sees it: fore speed under 0.1, turn speed under 1
			BusStopControl stop = router.goal.bstop;
			bool stopped = Mathf.Abs(cc.motion.fore.speed) < 0.1f & Mathf.Abs(cc.motion.turn.speed) < 1f;
			bool near = stop != null && Vector3.Distance(stop.transform.position, transform.position) < stopRange;
			BusStopControl now = (stopped & near) ? stop : null;
			if (now != atStop)
			{
				if (atStop != null) { atStop.busArrived = false; }
				if (now != null) { now.busArrived = true; }
				atStop = now;
			}
		}
	}

	public enum BusDoorsState
	{
		Closed, Open
	}

	/// <summary>
	/// The door leaf is shown while closed and hidden while open.
	/// </summary>
	[Serializable]
	public class BusDoors
	{
		public BusDoorsState	state;
		public GameObject		leaf;

		public void init(GameObject leaf)
		{
			this.leaf = leaf;
			state = BusDoorsState.Closed;
			leaf.SetActive(true);
		}

		public void toggle()
		{
			bool open = state != BusDoorsState.Open;
			state = open ? BusDoorsState.Open : BusDoorsState.Closed;
			leaf.SetActive(!open);
			if (open) { Sounds.play(Sound.BusDoorsOpen10); }
			else { Sounds.play(Sound.BusDoorsClose10); }
			GuiMessager.setText(GTextArea.Header, 1.5f, "Bus Doors " + (open ? "Open" : "Closed"));
		}
	}

	/// <summary>
	/// Riders aboard. Leaving guys ask leaveFlow, which lets one off per spacing seconds.
	/// </summary>
	[Serializable]
	public class BusPeople
	{
		public int				riders;
		public float			spacing		= 1.5f;

		private float			timestamp;

		// a boarding guy is added; null takes one rider off
		public void addSubGuy(GuyControl g)
		{
			if (g != null)
			{
				riders++;
				Sounds.play(Sound.BusGuyEnters10);
			}
			else
			{
				riders--;
				Sounds.play(Sound.BusGuyLeaves10);
			}
		}

		public bool leaveFlow()
		{
			bool next = Timing.ctime - timestamp >= spacing;
			if (next)
			{
				timestamp = Timing.ctime;
			}
			return next;
		}
	}
}
