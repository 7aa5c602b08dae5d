/*
 * Checks the town's rule code by direct calls, mostly on small worlds of bare GameObjects built
 * after Host.Reset, and on a full Game where scene ids are needed. It covers the road map's quad
 * grid and edges, roads ahead and the goal road, the router, and stop light timing. It also covers
 * scene ids, the bus stop search, a guy's bus trip and shell positions.
 */
using UnityEngine;
using Xunit;

namespace TCar.Tests
{
	// The town: road map and goal roads, stop lights, scene ids, bus stops and the bus trip.
	public class WorldRulesTests
	{
		static GameObject road(string name, float x, float z, float rotY)
		{
			GameObject r = new GameObject(name);
			r.transform.position = new Vector3(x, 0, z);
			r.transform.rotation = Quaternion.Euler(0, rotY, 0);
			return r;
		}

		// 24 quads of 12 cover -144..144 on both axes.
		[Fact]
		public void road_map_has_no_quad_outside_its_edges()
		{
			Host.Reset();
			RoadMapper m = new GameObject("Roads").AddComponent<RoadMapper>();
			m.initialize(12, 24);
			// x 143.9 lands in the last quad but x 144 is past the edge, while z -144 is inside
			// and -144.1 is not. So the lower edge is inclusive and the upper one exclusive.
			GameObject inside = road("RoadK00", 143.9f, -144f, 0), outside = road("RoadK01", 144f, 0, 0);
			m.all.roads.Add(inside);
			m.all.roads.Add(outside);
			m.mapRoads();
			Assert.Equal(new[] { inside }, m.findQuadAt(inside.transform.position).roads);
			Assert.Null(m.findQuadAt(outside.transform.position));
			Assert.Null(m.findQuadAt(new Vector3(0, 0, -144.1f)));
		}

		[Fact]
		public void roads_ahead_keep_the_middle_over_an_empty_quad_and_all_off_the_map()
		{
			Host.Reset();
			RoadMapper m = new GameObject("Roads").AddComponent<RoadMapper>();
			m.initialize(12, 24);
			GameObject a = road("RoadK00", 0, 5, 0);
			m.all.roads.Add(a);
			m.mapRoads();
			GameObject car = new GameObject("Car");
			CarGoal goal = new CarGoal();
			goal.init(car);
			// With one road at z 5, a car at the origin fills all three slots with it. At x 500,
			// off the map, all three are kept; at x 30, over a quad without roads, only middle
			// keeps it.
			goal.findRoadsAhead(m);
			Assert.True(goal.roads.left == a && goal.roads.middle == a && goal.roads.right == a);
			car.transform.position = new Vector3(500, 0, 0);
			goal.findRoadsAhead(m);
			Assert.True(goal.roads.left == a && goal.roads.middle == a && goal.roads.right == a);
			car.transform.position = new Vector3(30, 0, 0);
			goal.findRoadsAhead(m);
			Assert.Null(goal.roads.left);
			Assert.Null(goal.roads.right);
			Assert.Equal(a, goal.roads.middle);
		}

		// The arrow sits 0.45 to the road's right as the car sees it, 0.1 up, facing the car's way.
		[Fact]
		public void goal_road_switches_only_to_a_road_on_the_favoured_side()
		{
			Host.Reset();
			GameObject car = new GameObject("Car");
			CarGoal goal = new CarGoal { arrow = new GameObject("Arrow") };
			goal.init(car);
			CarDirection dir = new CarDirection { favored = CarDirections.Ahead };
			// A lies ahead at z 5; B at z 9 faces 180, against the car.
			GameObject a = road("A", 0, 5, 0), b = road("B", 0, 9, 180);
			goal.roads.middle = a;
			goal.updateRoads(dir);
			Assert.Equal(a, goal.roads.now);
			Assert.Equal(new Vector3(0.45f, 0.1f, 5), goal.arrow.transform.position);
			dir.favored = CarDirections.Left;
			goal.roads.middle = b;
			// With Left favoured, B in the middle slot is passed over; back on Ahead, B is taken.
			goal.updateRoads(dir);
			Assert.Equal(a, goal.roads.now);
			dir.favored = CarDirections.Ahead;
			goal.updateRoads(dir);
			Assert.Equal(b, goal.roads.now);
			Assert.Equal(0.45f, goal.arrow.transform.position.x, 3);
			Assert.Equal(1f, Vector3.Dot(goal.arrow.transform.forward, car.transform.forward), 3);
		}

		[Fact]
		public void router_ends_on_the_same_road_and_turns_onto_a_road_facing_against_it()
		{
			Host.Reset();
			GameObject car = new GameObject("Car");
			RoadRouter r = new RoadRouter();
			r.init(new GameObject("Owner"));
			r.start(car);
			GameObject b = road("B", 3, 9, 180);
			// B faces 180, yet the router's vector sits at B and faces +z, the car's way. Giving B
			// a second time ends the route.
			r.updateRoadNow(b);
			Assert.True(r.haveRoad());
			Transform v = r.vector.go.transform;
			Assert.Equal(b.transform.position, v.position);
			Assert.Equal(1f, Vector3.Dot(v.forward, Vector3.forward), 3);
			r.updateRoadNow(b);
			Assert.False(r.haveRoad());
		}

		// Green 6 s, yellow 2 s; an overshoot is taken from the next phase.
		[Fact]
		public void stop_light_carries_the_overshoot()
		{
			Host.Reset();
			StopLightControl sl = new GameObject("StopLight").AddComponent<StopLightControl>();
			string[] names = { "Green", "Yellow", "Red" };
			for (int i = 0; i < 3; i++) {
				GameObject l = new GameObject(names[i]);
				l.transform.parent = sl.transform;
				l.AddComponent<MeshRenderer>();
			}
			// start(0) is green; one 6.5 s step overshoots the 6 s green by 0.5, leaving 1.5 of
			// the 2 s yellow.
			sl.start(0);
			Timing.dtime = 6.5f;
			sl.updateFrame();
			Assert.Equal(1.5f, sl.time, 3);
		}

		[Fact]
		public void scene_ids_follow_child_order_and_odd_lights_start_red()
		{
			Game g = new Game(2);
			SceneController sc = g.gc.sceneCon;
			// After only 2 frames, ids follow child order, and light 1, being odd, starts in phase
			// 2, red.
			Assert.Equal(new[] { 0, 1 }, new[] { sc.stopLights[0].id, sc.stopLights[1].id });
			Assert.Equal(new[] { 0, 2 }, new[] { sc.stopLights[0].phase, sc.stopLights[1].phase });
			Assert.Equal("BusStop1", sc.busStops[1].name);
			Assert.Equal(1, sc.busStops[1].id);
			Assert.Equal(0, sc.gasStations[0].id);
			// findTransform gives null for a missing path.
			Assert.NotNull(ObjectLoader.findTransform("Game/Homes"));
			Assert.Null(ObjectLoader.findTransform("Game/Nowhere"));
		}

		// One stop is checked per call; a nearer one replaces the pick, one beyond 10 never counts.
		[Fact]
		public void bus_stop_search_takes_the_nearest_within_reach_one_stop_a_call()
		{
			Host.Reset();
			SceneController sc = new GameObject("Scene").AddComponent<SceneController>();
			sc.busStops = new BusStopControl[3];
			float[] xs = { 5, 3, 1.5f };
			for (int i = 0; i < 3; i++) {
				sc.busStops[i] = new GameObject("Stop" + i).AddComponent<BusStopControl>();
				sc.busStops[i].transform.position = new Vector3(xs[i], 0, i == 2 ? 11 : 0);
			}
			SceneRouter r = new SceneRouter();
			r.init(sc, new GameObject("Me"));
			// Me sits at the origin, so stop 0 is 5 away and picked first, then stop 1 at 3
			// replaces it. Stop 2 at (1.5, 11) is about 11.1 away, beyond 10, so the calls after
			// it keep stop 1.
			r.findNextGoal(SceneGoalType.BusStop);
			Assert.Equal(sc.busStops[0].gameObject, r.find.bstop);
			r.findNextGoal(SceneGoalType.BusStop);
			r.findNextGoal(SceneGoalType.BusStop);
			r.findNextGoal(SceneGoalType.BusStop);
			Assert.Equal(sc.busStops[1].gameObject, r.find.bstop);
			// updateFoundGoal moves the found stop into goal as its BusStopControl.
			r.updateFoundGoal(SceneGoalType.BusStop);
			Assert.Equal(sc.busStops[1], r.goal.bstop);
		}

		[Fact]
		public void guy_leaves_the_bus_only_at_another_stop_after_its_phase_time()
		{
			Host.Reset();
			BusStopControl s0 = new GameObject("S0").AddComponent<BusStopControl>();
			BusStopControl s1 = new GameObject("S1").AddComponent<BusStopControl>();
			s0.reset(0);
			s1.reset(1);
			GuyBusTrip trip = new GuyBusTrip();
			s0.busArrived = true;
			// S1 needs a first stop set and its bus arrived. S2 fails on the same stop as the
			// first, and on s1 until s1's bus arrives.
			Assert.False(trip.busArrivedS1());
			trip.bstop1 = s0;
			Assert.True(trip.busArrivedS1());
			trip.bstop2 = s0;
			Assert.False(trip.busArrivedS2());
			trip.bstop2 = s1;
			Assert.False(trip.busArrivedS2());
			s1.busArrived = true;
			Assert.True(trip.busArrivedS2());
			Timing.ctime = 4f;
			trip.phaseStart();
			// The phase starts at ctime 4. At once, 0 s hasn't passed, so the test is strict; at
			// 9.01, more than 5 s has passed.
			Assert.False(trip.phaseSince(0));
			Timing.ctime = 9.01f;
			Assert.True(trip.phaseSince(5));
		}

		// A child without a ShellInfo takes no list position.
		[Fact]
		public void shells_take_their_list_position_past_a_plain_child()
		{
			Host.Reset();
			GameObject shells = new GameObject("Shells");
			shells.transform.parent = new GameObject("SceneStatic").transform;
			shells.AddComponent<ShellMaster>();
			// Plain is added before Aim, so Aim is the second child yet gets index 0.
			new GameObject("Plain").transform.parent = shells.transform;
			GameObject aim = new GameObject("Aim");
			aim.transform.parent = shells.transform;
			aim.AddComponent<ShellInfo>();
			ShellMaster.init();
			Assert.Equal(0, ShellMaster.getShell(ShellType.Aim).index);
		}
	}
}
