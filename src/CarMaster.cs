/*
 * Static hub for the player's car. It holds a CarAim that classifies each frame where the aimed
 * object lies relative to that car, and a CarSelector that tracks which entry of CarsControl is
 * the player's car. init stores the GUI controllers and resets the aim. updateFrame runs only on
 * unpaused frames: it updates the aim states, rotates a dial icon from the car's turning, and
 * rebuilds and spawns goods when the car's store reports a change. selector.init and selector.take
 * must run before updateFrame, since nearly every member reads the selected car through the
 * selector.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace TCar
{
	public class CarMaster 
	{
		

		/// <summary>
		/// Set by init; gaim's gismo chooser drives selectNext and gc's dial icon is rotated by
		/// animateIconDialog.
		/// </summary>
		static GuiController gc;
		static GuiAiming gaim;
		
		public static CarAim caim = new CarAim();
		public static CarSelector selector = new CarSelector();


			
		//	SetUp
		
		public static void
		init(GuiController gc, GuiAiming gaiming)
		{
			CarMaster.gc = gc;
			CarMaster.gaim = gaiming;
			
			caim.init();
		}
		
		
		
		public static void
		updateFrame()
		{
			caim.updateStates();
			
			animateIconDialog();
			checkInventory();
		}
		
		
		static void
		checkInventory()
		{
			StoreControl store = getMyCar().cc.store;
			
			// The list is rebuilt and a wave started only on a reported change, and the wave size
			// is taken from the freshly written list.
			if(store.useChange()) {
				writeSpawnerList( store );
				startSpawnerWave( Spawner.sp.list.items.Count );
			}

		}
		

		static void
		writeSpawnerList(StoreControl store)
		{
			// Reset first so the list holds only the current dump; each slot adds its type once
			// per dumped unit, so slots dumped 3 and 1 give four entries.
			Spawner.sp.list.reset();

			
			// Only the first ibrowse.count store slots are read.
			for(int i=0; i<store.ibrowse.count; i++) {
				
				for(int j=0; j<store.items[i].dumped; j++) {
										
					ItemType type = store.items[i].icon.type;
					Spawner.sp.list.addOne(type);
					
				}
				
			}

		}

		
		static void
		startSpawnerWave(int count)
		{
			Car car = getMyCar();
			GameObject gob = car.cc.gameObject;
			// Spawn height is the car's heights.y raised by 0.3.
			float hsurf = car.oi.heights.y + 0.3f;
			
			Spawner.sp.spawnWave( SpawnMode.CarGoods, SpawnTypes.List, SpawnRun.Atomic, gob, count, 4, hsurf );
		}
		

		
		
		public static void
		selectNext()
		{
			CarControl car = selector.getMyCar().cc;			
			// The modulo keeps a stored gismoID inside the gismo array; with 3 gismos and gismoID
			// 4, gismo 1 is aimed and gismoID becomes 2.
			int igis = car.gismoID % gaim.chooser.gismos.Length;
				
			ObjectMaster.selectAimGi( gaim.chooser.gismos[igis].info );
			ObjectMaster.lockOn(2);
			
			// Stores the following slot, so repeated calls cycle through all gismos and wrap back
			// to 0.
			car.gismoID = (igis + 1) % gaim.chooser.gismos.Length;
		}



		public static CarControl
		getAimCar()
		{
			ObjectInfo oi = ObjectMaster.getMyAimInfo();
			// Null when nothing or a non-car is aimed, so callers must check.
			CarControl cc = oi != null && oi.oclass == ObjectClass.Cars ? (CarControl) oi.ocon : null;
			
			if(cc == null) {
				Debug.LogWarning("CarMaster.getAimCar() Aimed Object has no CarController !");
			}
			return cc;
		}
		

		public static Car
		getMyCar()
		{
			return selector.getMyCar();
		}
		
		
		public static ObjectInfo
		getMyCarInfo()
		{
			return selector.getMyCar().oi;
		}
		
		
		public static bool
		isMyCar(ObjectInfo oi)
		{
			return selector.isMyCar(oi);
		}		
		
		
		
		public static bool
		unloadItem(ItemType type)
		{
			return selector.getMyCar().cc.store.unloadItem(type);
		}
		
		

		public static bool
		collectGood(GoodControl gc)
		{
			
			// Starts true so Gems and any other group count as collected without touching the
			// store; only Items can fail, when loadGood refuses.
			bool collected = true;
			
			if(gc.group == GoodGroup.Items) {
				collected = selector.getMyCar().cc.store.loadGood(gc);
				if(collected) {
					GuiMessager.setText(GTextArea.Header, 1.5f, "You loaded a " + gc.label);
				}
				else {
					GuiMessager.setText(GTextArea.Header, 1.5f, "Cannot load "  + gc.label);
				}
			}
			
			if(gc.group == GoodGroup.Gems) {
				GuiMessager.setText(GTextArea.Header, 1.5f, "You collected a " + gc.label);
			}

			return collected;
		}

				
		

		
		//	Game Mgmt :: Special approach Hack-style Asset sync
		
		static void 
		animateIconDialog()
		{
			// Only runs while ObjectMaster's selector reports the player's car.
			if(ObjectMaster.selector.isMyCar) {
				
				CarControl car = selector.getMyCar().cc;

				// Turn speed plus auto-turn, scaled by turn.limit.y; when the sum is half the
				// limit, f is 0.5 and the dial turns to -45 degrees.
				float f = ( car.motion.turn.speed + car.actions.turnAuto ) / car.motion.turn.limit.y;
				gc.icons.dial.symG1.transform.eulerAngles = new Vector3(0,0, -f * 90);
				
			}
		}
		
	

	
	}

	
	
	
	
	/// <summary>
	/// Classifies the aimed object as the player's car (isMe), near it or far from it, and raises
	/// flags when that class changes.
	/// </summary>
	public class CarAim
	{
		public CarAimLoc location;
		public CarAimLoc location0;
		
		/// <summary>
		/// Only ever set to true by updateStates; init is what clears them.
		/// </summary>
		public bool change;
		public bool enters;
		public bool leaves;


		
		public void
		init()
		{
			location = CarAimLoc.None;
			location0 = CarAimLoc.None;
			
			change  = false;
			enters  = false;
			leaves  = false;
		}

		
		
		
		public void
		updateStates()
		{
			ObjectInfo oiAim = ObjectMaster.getMyAimInfo();
			ObjectInfo oiCar = CarMaster.getMyCarInfo();
	
			
			// When either info is null the frame is skipped and location and the flags keep their
			// previous values.
			if( !bothKnown(oiAim, oiCar) ) {
				return;
			}
							
			bool iAmAimed  = ( oiAim.oclass == oiCar.oclass ) & ( oiAim.index == oiCar.index );
			int newState = 0;
			
			if(iAmAimed) {
				location = CarAimLoc.isMe;
				newState = 2;
			}
			else {
				
				float distance = Vector3.Distance(oiCar.gob.transform.position, oiAim.gob.transform.position);
				// Both radii are subtracted so the gap runs surface to surface: distance 10 with
				// radii 3 and 4 gives gap 3, which is far, because near needs a gap below 2.
				float gap = distance - oiCar.radius - oiAim.radius;
				bool aimNear = gap < 2;
				
				if(aimNear) {	
					location = CarAimLoc.isNear;
					newState = 2;
				}
				else {
					location = CarAimLoc.isFar;
					newState = 1;
				}
			}
			
			
						
			// Flags rise only on a transition: isMe or isNear (newState 2) set enters, isFar
			// (newState 1) sets leaves.
			if(location != location0) {
				
				change = true;
				
				if(newState == 1) {
					leaves = true;
				}
				if(newState == 2) {
					enters = true;
				}
	
			}
			
			
			// Kept for the next frame's comparison.
			location0 = location;
			
		}
		


		

		bool
		bothKnown(ObjectInfo oi1, ObjectInfo oi2)
		{			
			if( oi1 != null  &&  oi2 != null ) {				
				return true;
			}
			
			Debug.LogError("CarMaster.MyCar() Some ObjectInfo is null !");
			return false;
				
		}

	
	}


	
	
	
	
	/// <summary>
	/// Tracks which car in CarsControl the player has taken, and makes it the aimed,
	/// camera-followed car.
	/// </summary>
	public class CarSelector
	{
		/// <summary>
		/// index is the taken car's position in cc.cars; index0 is its value before the last take.
		/// </summary>
		int index;
		int index0;
		
		bool change;
		
		Car myCar;
		CarsControl cc;		
		
		
		
		
		public void
		init(CarsControl cc, int indexStart)
		{
			this.cc = cc;
						
			index  = indexStart;
			index0 = indexStart;
			
			// Set true so the first useChange reports a change even if take never moves the index.
			change = true;
		}
		



		public void
		take(int delta)
		{			
			
			updateIndex(delta);
			
			
			// take(0) re-applies the current car without moving the index.
			myCar = cc.cars[index];
			
			ObjectMaster.updateCurNames(1, myCar.cc.screenName);
			ObjectMaster.selectAimOi( myCar.oi );
			ObjectMaster.lockOff();
			
			
			//	making every other car untaken
			
			for(int i=0; i<cc.cars.Count; i++) {
								
				CarControl car = cc.cars[i].cc;
				// Only the car whose own index equals the selector's index is marked taken, and
				// every car's windows are reset to their normal colour.
				car.taken = (car.index == index);
				
				car.window.left.material.color  = car.window.normal.material.color;
				car.window.right.material.color = car.window.normal.material.color;
				car.window.front.material.color = car.window.normal.material.color;
				car.window.back.material.color  = car.window.normal.material.color;
			}

			
			//	setting up a local CarCam for the taken Car

			cc.camCon.setTarget( myCar, myCar.oi.radius );

			// Restarts selectNext from the first gismo for the newly taken car.
			myCar.cc.gismoID = 0;

		}
		

		
		public Car
		getMyCar()
		{
			return myCar;
		}
		

		
		public bool
		isMyCar(ObjectInfo oi)
		{
			if(oi != null) {		
				// A CarMe object counts as mine whatever its index.
				if(oi.otype == ObjectType.CarMe) {					
					return true;
				}
				if(oi.oclass == ObjectClass.Cars  &  oi.index == index) {
					return true;
				}
			}
			
			return false;
		}
		
		
		
		
		public bool
		useChange()
		{
			// Read-and-clear: a change is reported once.
			bool detected = change;
			change = false;
			
			return detected;
		}
		
		
		
		
		void
		updateIndex(int delta)
		{
			
			index0 = index;
			
			// Wraps forward: with 5 cars, index 4 and delta 1 give 0; change stays false when
			// delta is a multiple of the car count.
			index = ( index + delta ) % cc.cars.Count;
			change = index != index0;
			
		}
				
	
	}
	

	
	
}
