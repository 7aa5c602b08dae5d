using UnityEngine;
using System.Collections.Generic;

//------------------------------------------------------------------------------

namespace TCar
{
    /// <summary>
    /// items and goods are parallel lists. spawnCarGood reads entry index from both, so they must
    /// only change together.
    /// </summary>
    [System.Serializable]
    public class SpawnerList
    {
        public List<ItemType> items = new List<ItemType>();
        public List<GoodControl> goods = new List<GoodControl>();

        public SpawnerList() {}

        public void reset()
        {
            items.Clear();
            goods.Clear();
        }

        public void addOne(ItemType type)
        {
            items.Add(type);
            // GoodMaster.gm must already be assigned when this is called.
            goods.Add(GoodMaster.gm.lab.getGood(type));
        }
    }

    /// <summary>
    /// Runs one wave at a time, emitting at most one item per beat until remain reaches zero.
    /// </summary>
    public class Spawner : MonoBehaviour
    {
        public int index;
        public int total;
        public int remain;
        public float rate;
        public float dtime;
        public float ctime;
        public float height;    // end position height dummy

        public bool stopable;

        public GameObject source;
        public SpawnRun run;
        public SpawnMode mode;
        public SpawnTypes types;
        public SpawnerList list;

        private CoinMaster cm;
        private GoodMaster gm;

        public static Spawner sp;

        //------------------------------------------------------------------------------

        public Spawner() {}
        
        //--------------------------------------------------------------

        void Awake()
        {
            // A static reference. If several Spawners exist, the last one to wake wins.
            sp = this;
        }

        //--------------------------------------------------------------

        public void init()
        {
            // Must run after CoinMaster.cm and GoodMaster.gm are assigned, because both are cached
            // here.
            cm = CoinMaster.cm;
            gm = GoodMaster.gm;
            list = new SpawnerList();
            // Starts idle with count 0, so updateFrame spawns nothing until a real wave arrives.
            spawnWave(SpawnMode.None, SpawnTypes.None, SpawnRun.Idle, null, 0, 0, 0);
        }

        //--------------------------------------------------------------

        public void updateFrame()
        {
            // The beat is only tested while items remain, so ctime doesn't advance while idle.
            if (remain > 0)
            if (spawnBeat())
            {
                // At most one item per frame. If a frame spans several beats, spawnBeat resets
                // ctime to now and the missed beats are dropped. With dtime 0.1 and a 0.35 s
                // frame, only one item spawns.
                if (mode == SpawnMode.RoadCoins) spawnRoadCoin();
                if (mode == SpawnMode.CarCoins) spawnCarCoin();
                if (mode == SpawnMode.CarGoods) spawnCarGood();
            }
        }

        //--------------------------------------------------------------

        public bool spawnBeat()
        {
            // A beat is due once dtime seconds have passed since the last one.
            bool beat = Timing.ctime - ctime >= dtime;
            ctime     = (beat) ? Timing.ctime : ctime;
            return beat;
        }

        //--------------------------------------------------------------
        // initial: ctime = Timing.ctime
        public void spawnWave(SpawnMode mode, SpawnTypes types, SpawnRun run, 
                              GameObject source, int count, float rate, float height)
        {
            // run starts if not busy
            if (this.run!=SpawnRun.Atomic) 
            {
                // assign obvious values
                index = 0;
                // Reached only when the current run isn't Atomic. An Atomic wave ignores new
                // requests until it goes Idle, while any other run is replaced mid-wave.
                this.mode = mode;
                this.types = types;
                this.run = run;
                this.source = source; 
                total  = count;
                remain = count;
                // The rate is clamped to 0.01..1000 items per second.
                this.rate = Mathf.Clamp(rate, 0.01f, 1000);
                dtime = 1f/rate;
                // The first item comes one dtime after the call, not at once; rate 4 gives the
                // first coin after 0.25 s.
                ctime = Timing.ctime;
                this.height = height;

                // if coins in road mode
                if (mode == SpawnMode.RoadCoins)
                    cm.router.start(source);    // ref to this vehicle
            }
        }

        //--------------------------------------------------------------
        // police car coin vacuum is going mad !!!!
        private void spawnRoadCoin()
        {
            // Coins spin at 120 degrees per second in road mode.
            float aspeed = 120f; // angular speed degree per second

            Vector3 offs = new Vector3(0.4f, height, 2.5f); // x-right, y-up, z-forward offset

            // Coins come in groups of four along z: -1.875, -0.625, 0.625 and 1.875 units (±0.75
            // and ±0.25 of 2.5), all 0.4 to the right.
            int   cycle = index%4;

            // if first item in cycle
            if (cycle == 0)
            {
                // check if remaining roads are ahead
                cm.router.findRoadsAhead(cm.router.vector.go.transform, cm.mapper);
                // The road is re-evaluated only at the start of each group, so all four coins of a
                // group share one road vector.
                cm.router.updateRoadNow(cm.router.roads.middle);
                // check
                if (!cm.router.haveRoad()) 
                {
                    // The wave ends early without counting an item and goes idle, so the next
                    // wave can start.
                    remain = 0; // stop run !
                    run = SpawnRun.Idle;
                    return;
                }
            }

            // spawn coins
            Transform gtrans = cm.router.vector.go.transform;
            // left 3
            if (cycle == 0) spawnRoadCoin(CoinType.Silver, aspeed, gtrans, new Vector3(offs.x, offs.y, -offs.z*0.75f));
            if (cycle == 1) spawnRoadCoin(CoinType.Copper, aspeed, gtrans, new Vector3(offs.x, offs.y, -offs.z*0.25f));
            // right 3
            if (cycle == 2) spawnRoadCoin(CoinType.Golden, aspeed, gtrans, new Vector3(offs.x, offs.y,  offs.z*0.25f));
            if (cycle == 3) spawnRoadCoin(CoinType.Copper, aspeed, gtrans, new Vector3(offs.x, offs.y,  offs.z*0.75f));
        }

        //--------------------------------------------------------------

        private void spawnRoadCoin(CoinType type, float aspeed, Transform t, Vector3 s)
        {
            // pickOne gives null when the pool is exhausted. The coin is then skipped, but iterate
            // still counts it, so the wave keeps its length.
            CoinControl cc = cm.pool.items.pickOne();
            if (cc != null)
            {
                // instantiate a complete coin reference from the factory
                CoinControl cp = cm.lab.getCoin(type);
                // calculate the world position for dynamic start
                Vector3 pos = t.position + t.right * s.x + t.up * s.y + t.forward * s.z;
                // each instance plays its spawn sound but its audio source doesnt move (dynamic source)
                Sounds.play(Sound.CoinSpawn01, 1f, 1f, 5f);
                // overwrite the angular speed value. if roadmode, the value is enough
                cp.aspeed = aspeed; 
                // start the current item from the reference
                cc.start(cp, pos, Vector3.zero);
            }
            iterate();
        }
        
        //--------------------------------------------------------------

        private void spawnCarCoin()
        {       
            // Same pool rule as road coins: an empty pool skips the coin, but iterate still counts
            // it.
            CoinControl cc = cm.pool.items.pickOne();
            if (cc != null)
            {
                // instantiate a complete coin reference from the factory
                CoinControl cp = cm.lab.getAnyCoin();
                // copy ref u-shift transform from vehicle to offset parent
                Transform t = source.transform;
                // calculate the start position
                Vector3 pos = t.position + t.up*height;
                // Rotary spreads the coins evenly around the vehicle. (0.2, 1, 0) scaled to 3.4
                // gives about (0.67, 3.33, 0), so they fly mostly upward.
                Vector3 xyz = getImpulse(SpawnStyle.Rotary, 0.2f, 3.4f);
                // convert local impulse direction to world impulse direction (dynamic pulse)
                Vector3 imp = t.right * xyz.x + t.up * xyz.y + t.forward * xyz.z;
                // each instance plays its spawn sound but its audio source doesnt move (dynamic source)
                Sounds.play(Sound.CoinSpawn01, 1f, 1f, 5f);
                // overwrite the angular speed value.
                cp.aspeed = 120;
                // start the current item from the reference
                cc.start(cp, pos, imp);
            }
            iterate();
        }

        //--------------------------------------------------------------
        // mode spawn each time a new good from a recipe
        public void spawnCarGood()
        {
            // recipe types are any or pick one from list
            if (types == SpawnTypes.Any)
                spawnCarGood(gm.lab.getAnyGood());
            if (types == SpawnTypes.List)
            {
                // list must hold at least count entries. If unloading fails, index still advances,
                // so the following items stay aligned.
                bool unload = CarMaster.unloadItem(list.items[index]);
                if (unload)
                    spawnCarGood(list.goods[index]);
                else
                {
                    Debug.LogWarning("Spawner.spawnCarGood() An item could not be unloaded!");
                    iterate();
                }
            }                
        }
        //--------------------------------------------------------------

        public void spawnCarGood(GoodControl gct)
        {
            // Same pool rule as coins: with no free good, the spawn is skipped but still counted.
            GoodControl gc = gm.pool.items.pickOne();
            if (gc != null)
            {
                // get a new item from pool, copy ref u-shift transform from vehicle to offset parent
                Transform t = source.transform;
                // calculate the start position
                Vector3 pos = t.position + t.up*height;
                Vector3 xyz = getImpulse(SpawnStyle.Rotary, 0.2f, 3.4f);
                // convert local impulse direction to world impulse direction (dynamic pulse)
                Vector3 imp = t.right * xyz.x + t.up * xyz.y + t.forward * xyz.z;
                // each instance plays its spawn sound but its audio source doesnt move (dynamic source)
                Sounds.play(Sound.FxDropDown12, Sound.FxPickUp10, 1f, 5f);
                // overwrite the angular speed value.
                gct.arot1 = 360;
                gct.adrag = 80;
                // start the current item from the reference
                gc.start(gct, pos, imp);
            }
            iterate();
        }

        //--------------------------------------------------------------
        
        private void iterate()
        {
            // increment and decrement
            ++index;  
            // index drives both the Rotary angle and the list position, so it must advance for
            // every item, spawned or not.
            --remain; 
            // end of wave  
            if (remain <= 0)
                run = SpawnRun.Idle;
        }

        //--------------------------------------------------------------

        private Vector3 getImpulse(SpawnStyle style, float radius, float scale)
        {
            // define angle:
            float ang = 0;
            // Shower picks a random direction in -π..π.
            if (style == SpawnStyle.Shower)
                ang = Random.Range(-Mathf.PI, Mathf.PI);
            // total is at least 1 here, because items only spawn while remain > 0. With total 8,
            // index 2 gives 90 degrees.
            if (style == SpawnStyle.Rotary)
                ang = index*Mathf.PI*2/total;
            // calculate horizontal velocity vector by angle and scale
            return new Vector3(Mathf.Cos(ang)*radius, 1, Mathf.Sin(ang)*radius).normalized * scale;
        }
    }
}
