/*
 * Builds the game's scene in code, in four stages: world, cameras, HUD and controllers. Before
 * that, build resets the host, sets a 1280 x 720 screen, registers the layer names and seeds the
 * random generator. Static fields (mainCam, guiCam, hud, ring, home0, tree0, bus and others) hand
 * objects from one stage to the next, and later stages also find earlier objects by name with
 * GameObject.Find. That makes the stage order binding: cameras before the GUI, which parents to
 * guiCam; the world before the GUI, whose gismos point at home0, tree0 and the bus; and everything
 * before the GameController, which is added last.
 */
using UnityEngine;

namespace TCar.Example
{
	/// <summary>
	/// Builds in code the smallest scene that the scripts look up and that their inspector fields
	/// point at, as a designer would in the editor: objects, components, then inspector values.
	/// Art is blank placeholders. The GameController comes last, so its Start finds everything.
	/// </summary>
	public static class SceneBuilder
	{
		// User layers start at 8, as in the engine.
		public static readonly string[] layers = { "Gui", "Gismo", "Structure", "Ground", "Street", "Car", "Woods", "Building", "Toy" };
		/// <summary>
		/// Passed to Random.InitState in build, so every build starts the random sequence from the
		/// same point.
		/// </summary>
		public const int seed = 7;
		/// <summary>
		/// Road pieces sit at s = -18, -14, ... 18 along each of the four sides: 10 pieces a side,
		/// 40 in all (RoadK00 to RoadK39).
		/// </summary>
		public const float side = 20f;		// the road loop runs around the origin at +-side

		/// <summary>
		/// Parent of the icons, gismos and panels; set in buildGui before the first icon call,
		/// otherwise obj would make those objects roots.
		/// </summary>
		static GameObject hud;
		/// <summary>
		/// Set by buildCameras, then read by buildGui and buildControllers.
		/// </summary>
		static Camera mainCam, guiCam;

		public static GameController build()
		{
			Host.Reset();
			// With orthographicSize 5 on the gui camera, 720 pixels span 10 units, so one unit is
			// 72 pixels and half the width is 640 / 72, about 8.9 units: the HUD coordinates below
			// follow from this size.
			Screen.width = 1280;
			Screen.height = 720;
			// Must come before any layer(name) call, which only finds names registered here.
			for (int i = 0; i < layers.Length; i++)
				LayerMask.SetName(8 + i, layers[i]);
			Random.InitState(seed);

			// Order matters: buildGui reads the cameras and world objects, and buildControllers
			// finds Roads, SkyCam, Decorators and SceneStatic by name.
			buildWorld();
			buildCameras();
			GuiController gc = buildGui();
			return buildControllers(gc);
		}

		//	Helpers

		static GameObject obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, float rotY = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) {
				// The child copies the parent's layer once, at creation; a parent's layer set
				// later reaches only children made after it, which is why Roads and the cars get
				// their layer before their children are made.
				go.transform.parent = parent.transform;
				go.layer = parent.layer;
			}
			// Position is local to the parent, and rotation is only about the vertical axis.
			go.transform.localPosition = new Vector3(x, y, z);
			go.transform.localRotation = Quaternion.Euler(0, rotY, 0);
			return go;
		}

		// Blank placeholder sound art.
		static AudioClip clip(string name)
		{
			// One sample, one channel, 44100 Hz, not streamed.
			return AudioClip.Create(name, 1, 1, 44100, false);
		}

		static int layer(string name)
		{
			return LayerMask.NameToLayer(name);
		}

		static BoxCollider box(GameObject go, float sx, float sy, float sz, float cy = 0)
		{
			BoxCollider b = go.AddComponent<BoxCollider>();
			// Only the height of the centre is shifted; box(pump, 0.8, 1.5, 0.8, 0.75) spans y 0
			// to 1.5, so it stands on the object's origin.
			b.size = new Vector3(sx, sy, sz);
			b.center = new Vector3(0, cy, 0);
			return b;
		}

		static SphereCollider ball(GameObject go, float r, bool trigger)
		{
			SphereCollider s = go.AddComponent<SphereCollider>();
			s.radius = r;
			s.isTrigger = trigger;
			return s;
		}

		static Material mat(string name)
		{
			// A new Material on each call, named after the object that uses it.
			Material m = new Material(Shader.Find("Standard"));
			m.name = name;
			return m;
		}

		static Sprite blank(string name)
		{
			// A 4 x 4 texture, with the pivot in the middle of the sprite.
			Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}

		static MeshRenderer mesh(GameObject go)
		{
			MeshRenderer r = go.AddComponent<MeshRenderer>();
			r.material = mat(go.name);
			return r;
		}

		static SpriteRenderer spr(GameObject go)
		{
			SpriteRenderer r = go.AddComponent<SpriteRenderer>();
			r.sprite = blank(go.name);
			return r;
		}

		static TextMesh text(GameObject go)
		{
			// The renderer, with its own material, is added before the TextMesh.
			mesh(go);
			return go.AddComponent<TextMesh>();
		}

		static ObjectInfo info(GameObject go, ObjectClass oclass, ObjectType otype, float radius, float height, string label)
		{
			ObjectInfo oi = go.AddComponent<ObjectInfo>();
			oi.oclass = oclass;
			oi.otype = otype;
			oi.radius = radius;
			// The height range starts at the object's base (0) and ends at height.
			oi.heights = new Vector2(0, height);
			oi.label = label;
			return oi;
		}

		// One child per name, each with component T, in the given order.
		static T[] list<T>(GameObject root, string[] names) where T : Component
		{
			// Element i holds the component on the child named names[i], and children keep that
			// order, so child index equals name index; buildGoods relies on this for Game/Items.
			T[] all = new T[names.Length];
			for (int i = 0; i < names.Length; i++)
				all[i] = obj(names[i], root).AddComponent<T>();
			return all;
		}

		//	World: ground, roads, cars, stops, stations, lights, crowd, homes and catalogues

		static GameObject ground, cars, busStop0;
		static ObjectInfo home0, tree0;
		static CarControl bus;

		static void buildWorld()
		{
			GameObject stat = obj("SceneStatic", null);
			ground = obj("Ground", stat, 0, -0.5f, 0);
			ground.layer = layer("Ground");
			box(ground, 300, 1, 300);
			// Made inactive here, so buildControllers reaches Wolken and Berge through
			// transform.Find below the active SceneStatic, because GameObject.Find skips inactive
			// objects.
			obj("Wolken", stat, 0, 60, 0).SetActive(false);
			obj("Berge", stat, 0, 0, 0).SetActive(false);

			// A loop of road pieces around the origin, each facing along the loop.
			GameObject roads = obj("Roads", null);
			roads.layer = layer("Street");
			roads.AddComponent<RoadMapper>();
			int n = 0;
			for (int k = 0; k < 4; k++) {
				// k picks the side: south going +x (rotY 90), east going +z (0), north going -x
				// (-90), west going -z (-180). Each box is 4 long, matching the 4-unit step, so
				// pieces abut.
				for (float s = -side + 2; s < side; s += 4) {
					Vector3 p = k == 0 ? new Vector3(s, 0, -side) : k == 1 ? new Vector3(side, 0, s) : k == 2 ? new Vector3(-s, 0, side) : new Vector3(-side, 0, -s);
					GameObject road = obj("RoadK" + (n++).ToString("00"), roads, p.x, 0, p.z, 90 - k * 90);
					box(road, 3, 0.02f, 4, 0.01f);
				}
			}

			cars = obj("Cars", null);
			// The Mini starts on the south road facing +x and the Bus on the north road facing -x,
			// both along the loop's direction.
			buildCar("Mini", CarType.Mini, -10, -side, 90);
			bus = buildCar("Bus", CarType.Bus, 10, side, 270);

			// Bus stops beside the north and south roads, a guy waiting near each.
			GameObject stops = obj("BusStops", null);
			stops.layer = layer("Structure");
			// Stops stand 3 units outside the north and south roads (z = 23 and -23); the guys at
			// 460 and 461 wait 3 units further out.
			busStop0 = obj("BusStop0", stops, 6, 0, side + 3);
			GameObject busStop1 = obj("BusStop1", stops, -6, 0, -side - 3);
			foreach (GameObject st in new GameObject[] { busStop0, busStop1 }) {
				st.AddComponent<BusStopControl>();
				info(st, ObjectClass.None, ObjectType.BusStop, 0.5f, 2.5f, st.name);
				box(st, 0.8f, 0.5f, 0.2f, 2.25f);		// the sign, above the guys' heads
			}

			// The gas station stands on the east road: driving through connects the tank.
			GameObject gas = obj("GasStation0", obj("GasStations", null), side, 0, 0);
			gas.AddComponent<GasStationControl>();
			// The trigger spans y 0 to 2 and 4 x 4 units around x = side, covering the east road.
			box(gas, 4, 2, 4, 1).isTrigger = true;
			GameObject pump = obj("Pump", gas, 3, 0, 0);
			pump.layer = layer("Structure");
			info(pump, ObjectClass.None, ObjectType.GasStation, 0.5f, 1.5f, "Gas Station");
			box(pump, 0.8f, 1.5f, 0.8f, 0.75f);

			GameObject lights = obj("StopLights", null);
			// Stop lights stand 2 units outside the east and west roads, each with three lamp
			// meshes stacked 0.3 apart.
			foreach (GameObject sl in new GameObject[] { obj("StopLight0", lights, side + 2, 0, -side + 4), obj("StopLight1", lights, -side - 2, 0, side - 4) }) {
				sl.AddComponent<StopLightControl>();
				mesh(obj("Red", sl, 0, 3, 0));
				mesh(obj("Yellow", sl, 0, 2.7f, 0));
				mesh(obj("Green", sl, 0, 2.4f, 0));
			}

			GameObject crowd = obj("Crowd", null);
			GameObject guys = obj("Guys", crowd);
			obj("Goals", crowd);
			buildGuy(guys, "Guy0", 10, side + 6);
			buildGuy(guys, "Guy1", -9, -side - 6);

			obj("CarGoals", null);
			GameObject deco = obj("Decorators", null);
			// Six inactive decorator meshes; buildControllers fetches them by name with
			// transform.Find for the same reason as Wolken.
			for (int i = 0; i < 6; i++)
				mesh(obj("Deco" + i, deco)).gameObject.SetActive(false);

			GameObject game = obj("Game", null);
			GameObject homes = obj("Homes", game);
			homes.layer = layer("Building");
			home0 = buildHome(homes, "Home0", 0, 0);
			buildHome(homes, "Home1", 32, -32);
			GameObject trees = obj("Trees", game);
			trees.layer = layer("Woods");
			trees.AddComponent<TreeMaster>();
			// Trees at x = -8 and 8, z = 8, inside the loop; Tree0's ObjectInfo is kept for the
			// aimer gismos.
			TreeControl[] tcs = list<TreeControl>(trees, new string[] { "Tree0", "Tree1" });
			for (int i = 0; i < tcs.Length; i++) {
				tcs[i].transform.localPosition = new Vector3(-8 + 16 * i, 0, 8);
				ObjectInfo oi = info(tcs[i].gameObject, ObjectClass.None, ObjectType.LeafTree, 1, 4, "Tree " + i);
				box(tcs[i].gameObject, 1, 4, 1, 2);
				if (i == 0)
					tree0 = oi;
			}
			// One child per IconType name, each with a blank sprite.
			foreach (IconControl ic in list<IconControl>(obj("Icons", game), System.Enum.GetNames(typeof(IconType))))
				spr(ic.gameObject);
			list<ItemControl>(obj("Items", game), System.Enum.GetNames(typeof(ItemType)));
			list<MissionControl>(obj("Missions", game), System.Enum.GetNames(typeof(MissionType)));
			list<PersonControl>(obj("Persons", game), new string[] { "Person0", "Person1" });

			GameObject shells = obj("Shells", stat);
			shells.AddComponent<ShellMaster>();
			list<ShellInfo>(shells, System.Enum.GetNames(typeof(ShellType)));
			GameObject spool = obj("ObjectSpool", stat);
			// Three ObjectInfo entries with no mesh or collider, one each for the car, home and
			// tree kinds.
			info(obj("CarMe", spool), ObjectClass.Cars, ObjectType.CarMe, 1, 1, "Me");
			info(obj("Home00", spool), ObjectClass.Houses, ObjectType.Home, 2, 3, "Home");
			info(obj("Tree00", spool), ObjectClass.None, ObjectType.LeafTree, 1, 4, "Tree");
		}

		static ObjectInfo buildHome(GameObject homes, string name, float x, float z)
		{
			GameObject go = obj(name, homes, x, 0, z);
			box(go, 4, 3, 4, 1.5f);
			ObjectInfo oi = info(go, ObjectClass.Houses, ObjectType.Home, 2.5f, 3, name);
			// The home's ObjectInfo points at its own HomeControl.
			oi.ocon = go.AddComponent<HomeControl>();
			return oi;
		}

		// A rigged guy: body, neck with head and eyes, two arms and two legs of two nodes each.
		static void buildGuy(GameObject guys, string name, float x, float z)
		{
			// The body stands at 0.9 with a 1.6-high box centred 0.1 lower, so it spans y 0 to 1.6
			// and the head ends up at 0.9 + 0.45 + 0.15 = 1.5.
			GameObject g = obj(name, guys, x, 0.9f, z);
			mesh(g);
			box(g, 0.4f, 1.6f, 0.3f, -0.1f);
			GameObject head = obj("Head0", obj("Neck0", g, 0, 0.45f, 0), 0, 0.15f, 0);
			mesh(head);
			mesh(obj("Eyes", head, 0, 0.05f, 0.1f));
			for (int i = 1; i <= 2; i++) {
				float sx = i == 1 ? -1 : 1;
				// Each limb is a node with one child node, named Arm1/Arm11, Leg2/Leg22 and so on;
				// i = 1 is the left side.
				obj("Arm" + i + i, obj("Arm" + i, g, sx * 0.25f, 0.35f, 0), 0, -0.3f, 0);
				obj("Leg" + i + i, obj("Leg" + i, g, sx * 0.1f, -0.1f, 0), 0, -0.4f, 0);
			}
			g.AddComponent<GuyControl>();
		}

		// A car as the scripts expect it: body "Complex" with banner rows, wheels, shadows, smoke,
		// windows and lamps; the inspector values give its limits and look points.
		static CarControl buildCar(string name, CarType type, float x, float z, float rotY)
		{
			bool isBus = type == CarType.Bus;
			// Bus 4.4 long and 1.8 high, Mini 2.2 and 0.6; the positions below scale with these
			// two.
			float len = isBus ? 4.4f : 2.2f, hgt = isBus ? 1.8f : 0.6f;
			GameObject go = obj(name, cars, x, 0, z, rotY);
			go.layer = layer("Car");
			go.AddComponent<Rigidbody>();
			go.AddComponent<AudioSource>().clip = clip("Motor");
			// Radius half the length plus 0.2 (Mini 1.3, Bus 2.4); height 0.45 plus the body
			// height (Mini 1.05, Bus 2.25).
			info(go, ObjectClass.Cars, ObjectType.Car, len * 0.5f + 0.2f, 0.45f + hgt, name);
			CarControl cc = go.AddComponent<CarControl>();
			go.AddComponent<DamageControl>();
			cc.store = go.AddComponent<StoreControl>();
			cc.store.payload = isBus ? 60 : 30;
			if (isBus) {
				// The door leaf, and the sill trigger beside it where boarding guys stand.
				obj("Door", go, 0.6f, 0.45f + hgt * 0.5f, len * 0.25f);
				GameObject sill = obj("DoorSill", go, 1.2f, 0.8f, len * 0.25f);
				// Reset to layer 0, since obj gave it the car's layer.
				sill.layer = 0;
				box(sill, 1.4f, 1.6f, 1.4f).isTrigger = true;
				sill.AddComponent<BusDoorTrigger>();
				go.AddComponent<BusControl>();
			}
			else
				go.AddComponent<MiniControl>();

			GameObject body = obj("Complex", go);
			// The box sits on a 0.45 base: for the Mini it spans y 0.45 to 1.05.
			box(body, 1.2f, hgt, len, 0.45f + hgt * 0.5f);
			GameObject banner = obj("Banner", body, 0, 0.5f + hgt, 0);
			for (int i = 1; i <= 3; i++)
				text(obj("Row" + i, banner, 0, 0.3f * (3 - i), 0));
			GameObject[] wheels = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				// Even indices on the left (-0.45), indices 0 and 1 in front (+len * 0.3), so the
				// front pair becomes the turning wheels.
				wheels[i] = obj("Wheel" + i, go, i % 2 == 0 ? -0.45f : 0.45f, 0.25f, i < 2 ? len * 0.3f : -len * 0.3f);
				ball(wheels[i], 0.18f, false);
			}
			cc.wheels.turn = new GameObject[] { wheels[0], wheels[1] };
			cc.wheels.roll = wheels;
			GameObject shadow = obj("Shadow", go);
			spr(obj("S1", shadow, 0, 0, len * 0.25f));
			spr(obj("S2", shadow, 0, 0, -len * 0.25f));
			// Mirrors the local positions of sprites S1 and S2.
			cc.shadows.s1.pos = new Vector3(0, 0, len * 0.25f);
			cc.shadows.s2.pos = new Vector3(0, 0, -len * 0.25f);
			obj("Smoke", go, 0, 0.3f, -len * 0.5f);
			GameObject win = obj("Windows", body);
			MeshRenderer[] w = new MeshRenderer[6];
			string[] wn = { "Left", "Right", "Front", "Back", "Normal", "Bright" };
			// All six window meshes share one spot above the body; Normal and Bright start
			// disabled, Bright white.
			for (int i = 0; i < 6; i++)
				w[i] = mesh(obj(wn[i], win, 0, 0.4f + hgt, 0));
			cc.window.left = w[0]; cc.window.right = w[1]; cc.window.front = w[2]; cc.window.back = w[3];
			cc.window.normal = w[4]; cc.window.bright = w[5];
			w[4].enabled = false;
			w[5].enabled = false;
			w[5].material.color = Color.white;

			obj("HeadLight", go, 0, 0.6f, len * 0.5f).AddComponent<Light>();
			// Each list holds one lamp pair, made by lamp at the front or rear bumper.
			cc.devs.lights.headLights = new CarDeviceLight[] { lamp(go, "Head", len * 0.5f) };
			cc.devs.lights.brakeLights = new CarDeviceLight[] { lamp(go, "Brake", -len * 0.5f) };

			cc.type = type;
			cc.screenName = isBus ? "City Bus" : "Mini";
			cc.about = isBus ? new string[] { "Carries people from stop to stop.", "Doors open with D." }
			                 : new string[] { "Small and quick.", "Collects coins and goods." };
			cc.screenColors = new Color[] { Color.white };
			// Limits as (backward, forward) and (left, right) pairs, the Bus slower and turning
			// less than the Mini.
			cc.motion.fore.limit = isBus ? new Vector2(-2, 4.5f) : new Vector2(-2.5f, 6);
			cc.motion.turn.limit = isBus ? new Vector2(-45, 45) : new Vector2(-60, 60);
			cc.points.wheel = new Vector2(len * 0.3f, -len * 0.3f);
			cc.points.bumper = new Vector2(len * 0.5f, -len * 0.5f);
			cc.points.lookFore1 = new Vector3(0, 0.3f + hgt, len * 0.1f);
			cc.points.lookFore2 = new Vector3(0, 0.5f + hgt, len * 0.4f);
			cc.points.lookBack = new Vector3(0, 0.3f + hgt, -len * 0.1f);
			cc.points.lookLeft = new Vector3(-0.2f, 0.3f + hgt, 0);
			cc.points.lookRight = new Vector3(0.2f, 0.3f + hgt, 0);
			cc.stats.fuelNow = isBus ? 60 : 20;
			cc.stats.fuelCapacity = isBus ? 80 : 30;
			cc.stats.fuelConsumption = isBus ? 0.4f : 0.2f;
			cc.devs.autoCruise = isBus;
			cc.driving.direction.canChange = CarCanChange.IfNotTaken;
			cc.driving.direction.favored = CarDirections.Ahead;
			cc.banner.enabled = isBus;
			cc.banner.isAdvertising = isBus;
			return cc;
		}

		static CarDeviceLight lamp(GameObject car, string name, float z)
		{
			CarDeviceLight l = new CarDeviceLight();
			l.renderLeft = mesh(obj(name + "L", car, -0.4f, 0.6f, z));
			l.renderRight = mesh(obj(name + "R", car, 0.4f, 0.6f, z));
			l.materialOn = mat(name + "On");
			// Off uses the left renderer's material, and the right renderer is given the same one;
			// On is a separate material.
			l.materialOff = l.renderLeft.material;
			l.renderRight.material = l.materialOff;
			return l;
		}

		//	Cameras: the main camera follows the car, the gui camera stands far off and sees the HUD

		static void buildCameras()
		{
			GameObject cams = obj("Cameras", obj("SceneDynamic", null));
			// Near the Mini's start: same x, 3 up and 7 units beyond the south road.
			mainCam = obj("MainCam", cams, -10, 3, -side - 7).AddComponent<Camera>();
			mainCam.fieldOfView = 60;
			obj("SkyCam", cams).AddComponent<Camera>().enabled = false;
			// Far from the world, so it sees only the HUD built below it; its Gui layer, set
			// before buildGui, is copied to every HUD child by obj.
			guiCam = obj("GuiCam", cams, 1000, 0, 1000).AddComponent<Camera>();
			guiCam.orthographic = true;
			guiCam.orthographicSize = 5;
			guiCam.gameObject.layer = layer("Gui");
		}

		//	HUD: a unit is 72 pixels at 1280 x 720; x runs -8.9..8.9 and y -5..5 from the screen centre.

		static SpriteRenderer ring;

		static GameObject icon(string name, string tag, float x, float y)
		{
			GameObject go = obj(name, hud, x, y, 0);
			go.tag = tag;
			box(go, 1, 1, 0.1f);
			spr(go);
			// The shared ring field is replaced on every call, so callers read it right after each
			// icon call, as the sp.ring assignments do.
			ring = spr(obj("Ring", go));
			ring.enabled = false;
			return go;
		}

		static GuiController buildGui()
		{
			GameObject cam = guiCam.gameObject;
			GuiController gc = cam.AddComponent<GuiController>();
			GuiDialogs gd = cam.AddComponent<GuiDialogs>();
			GuiAiming ga = cam.AddComponent<GuiAiming>();
			gc.guiCamera = guiCam;
			gc.mainCamera = mainCam;

			GameObject msg = obj("Messages", cam, 0, 0, 1);
			foreach (string s in new string[] { "Header", "Line1", "Footer1", "Footer2" })
				text(obj(s, msg, 0, s == "Header" ? 4.4f : s == "Line1" ? 3.8f : s == "Footer1" ? -4.0f : -4.6f, 0));

			hud = obj("Hud", cam, 0, 0, 1);
			GuiItems it = gc.items;
			GuiSprites sp = gc.sprites;
			// Three columns (x 6.2, 7.4, 8.4) and three rows 1.2 apart at the right edge; each
			// ring comes from the icon call on its own line.
			it.bonC = icon("BonC", "IconC", 6.2f, 2.6f); sp.ringC = ring;
			it.bonD = icon("BonD", "IconD", 7.4f, 2.6f); sp.ringD = ring;
			it.bonE = icon("BonE", "IconE", 8.4f, 2.6f); sp.ringE = ring;
			it.bonN = icon("BonN", "IconN", 6.2f, 1.4f); sp.ringN = ring;
			it.bonT = icon("BonT", "IconT", 7.4f, 1.4f); sp.ringT = ring;
			it.bonV = icon("BonV", "IconV", 8.4f, 1.4f); sp.ringV = ring;
			it.bonA = icon("BonA", "IconA", 6.2f, 0.2f); sp.ringA = ring;
			it.bonL = icon("BonL", "IconL", 7.4f, 0.2f); sp.ringL = ring;
			it.bonR = icon("BonR", "IconR", 8.4f, 0.2f); sp.ringR = ring;
			it.bonP = icon("BonP", "IconP", 3.8f, 4.4f);
			it.bon1 = icon("Bon1", "Icon1", 5.0f, 4.4f);
			it.bon2 = icon("Bon2", "Icon2", 6.2f, 4.4f);
			it.bon3 = icon("Bon3", "Icon3", 7.4f, 4.4f);
			icon("Top", "IconTop", 8.4f, 4.4f);
			// GetComponent looks only on the icon object itself, so it returns the icon's sprite,
			// not the one on its Ring child.
			sp.arrowUp = icon("ArrowUp", "IconUp", -7.5f, 0.2f).GetComponent<SpriteRenderer>(); sp.ringUp = ring;
			sp.arrowDn = icon("ArrowDown", "IconDown", -7.5f, -1.8f).GetComponent<SpriteRenderer>(); sp.ringDn = ring;
			sp.arrowLt = icon("ArrowLeft", "IconLeft", -8.4f, -0.8f).GetComponent<SpriteRenderer>(); sp.ringLt = ring;
			sp.arrowRt = icon("ArrowRight", "IconRight", -6.6f, -0.8f).GetComponent<SpriteRenderer>(); sp.ringRt = ring;
			it.rose = obj("Rose", hud, 8.2f, -1.4f);
			spr(it.rose);
			it.score = obj("Score", hud, -2, 4.4f);
			text(it.score);
			it.frames = obj("Frames", hud, 0, -3.4f);
			gc.frames.frequency = text(it.frames);

			// Hearts quit (Esc), and beat while the car is damaged.
			it.heart = icon("Heart", "IconHeart", -8.3f, 4.4f);
			gc.health.heartGearR1 = spr(obj("GearR1", it.heart, -0.2f, 0));
			gc.health.heartGearR2 = spr(obj("GearR2", it.heart, -0.2f, 0));
			gc.health.heartBodyR1 = spr(obj("BodyR1", it.heart, 0.2f, 0));
			gc.health.heartBodyR2 = spr(obj("BodyR2", it.heart, 0.2f, 0));

			// The dial opens the dialog about the aim; its rings, symbols and filler.
			it.dialog = icon("Dial", "IconDial", -7.2f, 2.8f);
			GuiIcon2 dial = gc.icons.dial;
			dial.go = it.dialog;
			dial.ring1 = obj("Ring1", dial.go);
			spr(dial.ring1);
			dial.ring2 = obj("Ring2", dial.go);
			dial.sym1 = spr(obj("Sym1", dial.go));
			dial.sym2 = spr(obj("Sym2", dial.go));
			dial.symG1 = obj("SymG1", dial.go);
			dial.symG2 = obj("SymG2", dial.go);
			dial.filler = spr(obj("Filler", dial.go));
			gc.icons.center.go = obj("Center", hud);
			gc.icons.center.sym = spr(gc.icons.center.go);

			// The hand tool: picked on the hand icon, dropped on a gismo of the aimer tablet.
			it.hand = icon("Hand", "IconHand", -8.3f, 1.4f);
			gc.icons.hand.go = it.hand;
			gc.icons.hand.sym = it.hand.GetComponent<SpriteRenderer>();
			gc.icons.ghand.go = obj("GHand", hud, -8.3f, 1.4f, -0.05f);
			gc.icons.ghand.sym = spr(gc.icons.ghand.go);
			gc.icons.ghand.sym.enabled = false;
			// Needs buildWorld to have run, for home0, tree0 and bus.
			ObjectInfo[] aims = { home0, tree0, bus.GetComponent<ObjectInfo>() };
			ga.chooser.gismos = new GuiGismo[aims.Length];
			for (int i = 0; i < aims.Length; i++) {
				// Gismos at x -5.8, -4.6 and -3.4; gismo gives each the Gismo layer and a
				// GismoInfo, whose oi is set next.
				GameObject g = gismo("Gismo" + i, -5.8f + 1.2f * i, 3.2f);
				g.GetComponent<GismoInfo>().oi = aims[i];
				ga.chooser.gismos[i] = new GuiGismo();
				ga.chooser.gismos[i].go = g;
			}
			// Built like the aim gismos, but its GismoInfo gets no oi.
			gc.icons.gclear.go = gismo("GClear", -7.0f, 3.2f);
			gc.icons.gclear.sym = gc.icons.gclear.go.GetComponent<SpriteRenderer>();
			gc.icons.gkeep.go = obj("GKeep", hud, -2.2f, 3.2f);
			gc.icons.gkeep.sym = spr(gc.icons.gkeep.go);
			ga.pointer.go = obj("Pointer", hud, -4, 2.2f);
			spr(ga.pointer.go);

			// Gauges sit by the left border; CarsControl places them for the finger count.
			gc.borders.left = obj("BorderLeft", hud, -8.9f, 0);
			// The borders sit at the HUD edges, x +-8.9 and y +-5.
			gc.borders.right = obj("BorderRight", hud, 8.9f, 0);
			gc.borders.up = obj("BorderUp", hud, 0, 5);
			gc.borders.down = obj("BorderDown", hud, 0, -5);
			gc.adapt.items = new GameObject[] { gc.borders.left, gc.borders.right };
			gc.tachometer.go = obj("Tacho", hud);
			spr(gc.tachometer.go);
			gc.tachometer.needle = obj("Needle", gc.tachometer.go);
			spr(gc.tachometer.needle);
			GuiFuelometer fu = gc.fuelometer;
			fu.go = obj("Fuel", hud);
			fu.needle = obj("Needle", fu.go);
			fu.needleRender = spr(fu.needle);
			fu.pumpGob = obj("Pump", fu.go, 0.4f, 0.3f);
			fu.pumpRender = spr(fu.pumpGob);
			fu.blendRender = spr(obj("Blend", fu.go));

			// Panels slide out along curve1 and in along curve2.
			gc.mover.curve1 = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
			gc.mover.curve2 = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

			// Pause overlay planes behind the HUD.
			gc.canvas.shotPlane = mesh(obj("ShotPlane", cam, 0, 0, 1.9f));
			gc.canvas.fadePlane = mesh(obj("FadePlane", cam, 0, 0, 1.8f));

			// Dialog bubble, with rows that can be tapped.
			gd.browser.go = obj("Bubble", hud, -4, 1, -0.1f);
			gd.browser.rows = new TextMesh[12];
			for (int i = 0; i < 12; i++) {
				// Twelve rows 0.45 apart, from 0 down to -4.95; each box is centred 3 to the
				// right, so rows extend right of the bubble.
				GameObject row = obj("Row" + i, gd.browser.go, 3, -0.45f * i, 0);
				box(row, 6, 0.4f, 0.1f);
				gd.browser.rows[i] = text(row);
			}

			// Navigation areas behind the icons: left half nav1, right half nav2.
			box(obj("Nav1", hud, -4.45f, 0, 0.4f), 8.9f, 10, 0.1f).tag = "IconNav1";
			box(obj("Nav2", hud, 4.45f, 0, 0.4f), 8.9f, 10, 0.1f).tag = "IconNav2";

			// Steering slides (slide 1 turns, or also speeds with one finger; slide 2 speeds)
			// and the steering wheel.
			GameObject slides = obj("SteerSlides", cam, 0, 0, 1);
			// rx and ry are half sizes: Slide1's box is 2.4 x 1.8 and Slide2's 0.4 x 2.4.
			slide(slides, "Slide1", "SteerBoxH", 5.4f, -3.4f, 1.2f, 0.9f);
			slide(slides, "Slide2", "SteerBoxV", -8.2f, -3.4f, 0.2f, 1.2f);
			// SceneDynamic was made by buildCameras and is found by name.
			GameObject wheel = obj("SteerWheel", GameObject.Find("SceneDynamic"));
			foreach (string s in new string[] { "Joy0", "Joy1", "Wheel", "Car0", "Car1", "Car2" })
				spr(obj(s, wheel));
			return gc;
		}

		static GameObject gismo(string name, float x, float y)
		{
			GameObject g = obj(name, hud, x, y, 0);
			g.layer = layer("Gismo");
			box(g, 1, 1, 0.1f);
			spr(g);
			g.AddComponent<GismoInfo>();
			return g;
		}

		static void slide(GameObject slides, string name, string tag, float x, float y, float rx, float ry)
		{
			GameObject go = obj(name, slides, x, y, 0);
			go.tag = tag;
			box(go, rx * 2, ry * 2, 0.1f);
			spr(go);
			spr(obj("Pivo", go));
			spr(obj("Knob", go, 0, 0, -0.02f));
			foreach (string a in new string[] { "Ax", "Ay" }) {
				GameObject ax = obj(a, go);
				for (int i = 0; i < 3; i++)
					spr(obj("Line" + i, ax));
			}
		}

		//	Controllers, coins, goods, sparks, and the GameController last

		static GameController buildControllers(GuiController gc)
		{
			// GuiDialogs sits on the gui camera beside the GuiController.
			GuiDialogs gd = gc.GetComponent<GuiDialogs>();
			RoadMapper mapper = GameObject.Find("Roads").GetComponent<RoadMapper>();
			GameObject ctl = obj("Controllers", null);

			CameraControl cam = mainCam.gameObject.AddComponent<CameraControl>();
			cam.mainCam = mainCam;
			// A path lookup; SkyCam is disabled, but its object is active, so GameObject.Find
			// still reaches it.
			cam.skyCam = GameObject.Find("SceneDynamic/Cameras/SkyCam").GetComponent<Camera>();
			cam.viewAutoFlip = true;
			cam.decorator = GameObject.Find("Decorators").AddComponent<DecoController>();
			// Wolken and Berge are inactive, so they are reached through SceneStatic's transform.
			cam.decorator.wolken = GameObject.Find("SceneStatic").transform.Find("Wolken").gameObject;
			cam.decorator.berge = GameObject.Find("SceneStatic").transform.Find("Berge").gameObject;
			cam.decorator.dGobs = new GameObject[6];
			for (int i = 0; i < 6; i++)
				cam.decorator.dGobs[i] = GameObject.Find("Decorators").transform.Find("Deco" + i).gameObject;

			GameObject carsGo = obj("CarsControl", ctl);
			CarSteering steer = carsGo.AddComponent<CarSteering>();
			steer.device = SteerDevice.Sliders;
			steer.slides.centerBoxes = true;
			steer.slides.dragBoxes = true;
			steer.slides.resetBoxes = true;
			CarsControl cars = carsGo.AddComponent<CarsControl>();
			cars.mainCamera = mainCam;
			cars.guiCamera = guiCam;
			cars.camCon = cam;
			cars.guiCon = gc;
			cars.guiDia = gd;
			cars.mapper = mapper;
			cars.arrowsShow = true;
			// The goal arrow prefab, kept out of sight.
			GameObject arrow = obj("Arrow", obj("Prefabs", null, 0, -50, 0));
			mesh(obj("Head", arrow, 0, 0, 0.3f));
			mesh(obj("Tail", arrow, 0, 0, -0.2f));
			cars.arrowPrefab = arrow;

			SceneController scene = obj("SceneControl", ctl).AddComponent<SceneController>();
			scene.theBus = bus.GetComponent<BusControl>();
			// The scene and the bus controller point at each other.
			scene.theBus.sc = scene;
			CrowdControl crowd = GameObject.Find("Crowd").AddComponent<CrowdControl>();
			crowd.sc = scene;

			GameObject audio = obj("Audio", ctl);
			audio.AddComponent<AudioSource>();
			SoundControl sound = audio.AddComponent<SoundControl>();
			string[] sounds = System.Enum.GetNames(typeof(Sound));
			// One blank clip per Sound name, so clip i matches the i-th Sound name.
			sound.clips = new AudioClip[sounds.Length];
			for (int i = 0; i < sounds.Length; i++)
				sound.clips[i] = clip(sounds[i]);
			ScoringControl score = obj("Scoring", ctl).AddComponent<ScoringControl>();
			score.guiCon = gc;
			SmokesControl smoke = obj("Smokes", ctl).AddComponent<SmokesControl>();
			smoke.carsCon = cars;

			CoinMaster coins = buildCoins(mapper);
			GoodMaster goods = buildGoods(mapper);
			SparkMaster sparks = buildSparks();
			Spawner spawner = obj("Spawner", ctl).AddComponent<Spawner>();

			// Added last and wired as in the inspector; its Start runs in the first frame.
			GameController game = obj("GameController", ctl).AddComponent<GameController>();
			game.carsCon = cars;
			game.audioCon = sound;
			game.guiCon = gc;
			game.guiDial = gd;
			game.crowdCon = crowd;
			game.decoCon = cam.decorator;
			game.camCon = cam;
			game.sceneCon = scene;
			game.scoreCon = score;
			game.smokeCon = smoke;
			game.coinMaster = coins;
			game.goodMaster = goods;
			game.sparkMaster = sparks;
			game.spawner = spawner;
			return game;
		}

		// Lab coins are the templates (copper 2, silver 3, golden 5 points); the pool clones them.
		static CoinMaster buildCoins(RoadMapper mapper)
		{
			GameObject go = obj("Coins", null);
			CoinMaster cm = go.AddComponent<CoinMaster>();
			cm.mapper = mapper;
			cm.pool.startCharge = 10;
			cm.pool.rangeCharge = 15;
			cm.pool.rangeSurvive = 40;
			GameObject lab = obj("Lab", go);
			obj("Pool", go);
			CoinType[] types = { CoinType.Copper, CoinType.Silver, CoinType.Golden };
			// Parallel arrays: index i gives the type, name and value of each lab coin.
			string[] names = { "Coin021", "Coin031", "Coin051" };
			int[] values = { 2, 3, 5 };
			for (int i = 0; i < 3; i++) {
				GameObject c = obj(names[i], lab);
				c.AddComponent<Rigidbody>();
				ball(c, 0.4f, true);
				GameObject item = obj("item", c);
				mesh(obj("fore", item));
				mesh(obj("ring", item));
				mesh(obj("back", item));
				CoinControl cc = c.AddComponent<CoinControl>();
				cc.type = types[i];
				cc.value = values[i];
				cc.aspeed = 180;
			}
			// Deactivating Lab leaves the three templates inactive in the scene.
			lab.SetActive(false);
			return cm;
		}

		// Lab goods: the template and one per GoodType, items pointing at their catalogue entry.
		static GoodMaster buildGoods(RoadMapper mapper)
		{
			GameObject go = obj("Goods", null);
			GoodMaster gm = go.AddComponent<GoodMaster>();
			gm.mainCamera = mainCam;
			gm.mapper = mapper;
			GameObject lab = obj("Lab", go);
			obj("Pool", go);
			Transform items = GameObject.Find("Game/Items").transform;
			string[] names = System.Enum.GetNames(typeof(GoodType));
			for (int i = 0; i < names.Length; i++) {
				// Entry 0 is named Template instead of the first GoodType name.
				GameObject g = obj(i == 0 ? "Template" : names[i], lab);
				g.AddComponent<Rigidbody>();
				ball(g, 0.5f, true);
				spr(obj("spr", obj("ball", g)));
				GameObject ic = obj("icon", g);
				spr(obj("spr1", ic));
				spr(obj("spr2", ic));
				mesh(obj("mesh1", ic));
				mesh(obj("mesh2", ic));
				GoodControl gc = g.AddComponent<GoodControl>();
				gc.type = (GoodType)i;
				// Goods after ItemShield in the enum are gems, the rest items.
				gc.group = i > (int)GoodType.ItemShield ? GoodGroup.Gems : GoodGroup.Items;
				// Puts a space before each capital inside a word: "ItemShield" becomes "Item
				// Shield".
				gc.label = System.Text.RegularExpressions.Regex.Replace(names[i], "\\B[A-Z]", " $0");
				if (gc.group == GoodGroup.Items && i > 0)
					gc.item = items.GetChild(i).GetComponent<ItemControl>();
				gc.arot1 = 60;
				gc.adrag = 80;
			}
			lab.SetActive(false);
			return gm;
		}

		static SparkMaster buildSparks()
		{
			GameObject go = obj("Sparks", null);
			// Sixteen sparks of three sprites each, all made before SparkMaster is added.
			for (int i = 0; i < 16; i++) {
				GameObject s = obj("Spark" + i, go);
				spr(obj("c", s));
				spr(obj("x", s));
				spr(obj("y", s));
			}
			SparkMaster sm = go.AddComponent<SparkMaster>();
			sm.mainCamera = mainCam;
			sm.sparking = true;
			sm.switchable = true;
			return sm;
		}
	}
}
